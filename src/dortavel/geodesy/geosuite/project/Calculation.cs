namespace dortavel.geodesy.geosuite.project {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using dortavel.geodesy.geosuite;
    using dortavel.geodesy.geosuite.transformer;
    using System.Windows.Forms;

    #region Class Calculation
    /// <summary>
    /// Project calculation record.
    /// </summary>
    internal class Calculation {
		#region Private Members

		/// <summary>
		/// Object Id
		/// </summary>
		private string _id;

		/// <summary>
		/// Calculation process name
		/// </summary>
		private string _name;

		/// <summary>
		/// Calculation process type
		/// </summary>
        private string _type;

		/// <summary>
		/// Last execution time
		/// </summary>
		private DateTime _lastExec;
			
		/// <summary>
		/// Calculation object settings folder
		/// </summary>
		private string _settingsFolder;
			
		/// <summary>
		/// Calculation settings
		/// </summary>
		private TransformerSettings _settings;

		/// <summary>
		/// Input dataset file list
		/// </summary>
		private string[] _inputfiles;

		/// <summary>
		/// Output dataset file list
		/// </summary>
		private string[] _outputfiles;

		/// <summary>
		/// Report file list
		/// </summary>
		private string[] _reportfiles;

		/// <summary>
		/// Differences file list
		/// </summary>
		private string[] _differencesfiles;

        /// <summary>
        /// Command file list
        /// </summary>
        private string[] _commandFiles;

        /// <summary>
        /// List of all calculations this calculation depends on
        /// (includes calculation of last level)
        /// </summary>
        private List<KeyValuePair<string, string>> _calcDependencies;

        /// <summary>
        /// Corresponding file processing object id
        /// </summary>
        private string _fileProcessingObjId;
		#endregion
		
		/// <summary>
		/// Gets the calculation object id.
		/// </summary>
        internal string Id {
			get { return _id; }
		}
			
		/// <summary>
		/// Gets the calculation object name.
		/// </summary>
        internal string Name {
			get {return _name;}
		}
			
		/// <summary>
		/// Gets the calculation process type.
		/// </summary>
        internal string Type {
			get { return _type; }
		}
			
		/// <summary>
		/// Gets the calculation dataset name. 
        /// </summary>
        internal string DatasetName {
			get { 
					// Returns null when no settings are set or the settings file could not be
					// loaded.
					if (_settings!=null) return _settings.GetDatasetName();
					return null;
				}
		}

		/// <summary>
		/// Gets the calculation full description.
		/// </summary>
        internal string Description {
			get { 
					if (_settings!=null) return _settings.ToString();
					return null;
				}
		}

		/// <summary>
		/// Gets the time of the last execution.
		/// </summary>
        internal DateTime LastExecution {
			get { return _lastExec; }
		}

		/// <summary>
		/// Gets the calculation object settings folder.
		/// </summary>
        internal string SettingsFolder {
			get { return _settingsFolder; }
		}

		/// <summary>
		/// Gets calculation settings file (.DAT) path.
		/// </summary>
		internal string SettingsPath {
			// The settings, log and drawing paths all come from _settingsFolder. They change when
			// SetSettingsFolder is called, and Path.Combine throws if the folder is null.
			get { return System.IO.Path.Combine(_settingsFolder, "calculation.dat"); }
		}

		/// <summary>
		/// Gets calculation process log file (.LOG) path.
		/// </summary>
        internal string LogPath {
			get { return System.IO.Path.Combine(_settingsFolder, "calculation.log"); }
		}

		/// <summary>
		/// Gets calculation process drawing file (.GSD) path.
		/// </summary>
        internal string DrawingPath {
			get { return System.IO.Path.Combine(_settingsFolder, "calculation.gsd"); }
		}

		/// <summary>
		/// Gets input datasets paths array.
		/// </summary>
		internal string[] InputFiles {
			// Returns the array given to the constructor, which may be null.
			get { return _inputfiles; }
		}

	    /// <summary>
		/// Gets output dataset file paths array.
		/// </summary>
		internal string[] OutputFiles {
			get { return _outputfiles; }
		}
		
		/// <summary>
		/// Gets report file paths array.
		/// </summary>
		internal string[] ReportFiles {
			get { return _reportfiles; } 
		}

		/// <summary>
		/// Gets result differences report paths array.
		/// </summary>
		internal string[] DifferencesFiles {
			get { return _differencesfiles; }
		}

        /// <summary>
        /// Gets command file paths array.
        /// </summary>
        internal string[] CommandFiles
        {
            get { return _commandFiles; }
        }

        /// <summary>
        /// Gets list of dependent calculations
        /// </summary>
        internal List<KeyValuePair<string, string>> CalculationDependencies {
            // Returns the list passed to the constructor, not a copy. Changes made through it
            // change this calculation.
            get { return _calcDependencies; }
        }

		/// <summary>
		/// Sets calculation settings folder.
		/// </summary>
		/// <param name="folder">Folder path</param>
        internal void SetSettingsFolder(string folder) {
			// Only the folder is replaced. Settings already loaded from the old folder are not
			// reloaded.
			_settingsFolder=folder;
		}

        /// <summary>
        /// The corresponding file processor object id
        /// </summary>
        internal string FileProcessingObjectId {
            get { return _fileProcessingObjId; }
        }
		
		#region Constructors

		/// <summary>
        /// Creates a new Calculation object instance.
		/// </summary>
		/// <param name="settings">Calculation settings</param>
		/// <param name="inputFiles">Input files paths</param>
		/// <param name="outputFiles">Output files paths</param>
		/// <param name="reportFiles">Report files paths</param>
        /// <param name="commandFiles">Command files paths</param>
        /// <param name="calcDependencies">List of dependent calculations</param>
        /// <param name="fileProcessingObjId">File processor object id</param>
        internal Calculation(string name, string type, DateTime lastExec, string settingsFolder, 
			TransformerSettings settings, string[] inputFiles, string[] outputFiles, string[] reportFiles, 
            string[] commandFiles, List<KeyValuePair<string, string>> calcDependencies, 
            string fileProcessingObjId) {
            
            // The id is the creation time to hundredths of a second, e.g. 5 March 2014 14:07:09.25
            // gives "0503201414070925". Two calculations created within the same hundredth get the
            // same id. The format is day first, so these ids do not sort by time as strings.
            _id = DateTime.Now.ToString("ddMMyyyyHHmmssff");
			_name=name;
            _type=type;
			_lastExec=lastExec;
			_settingsFolder=settingsFolder;
			_inputfiles=inputFiles;
			_outputfiles=outputFiles;
			// The differences file is derived only from the last output file: same folder and base
			// name, extension ".gsv". Example: outputs {"a\x.txt", "b\y.dat"} give {"b\y.gsv"}.
			// With null or empty output files this array stays null, so DifferencesFiles can
			// return null.
			if (_outputfiles!=null && _outputfiles.Length>0) _differencesfiles=new string[]{System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_outputfiles[_outputfiles.Length-1]), System.IO.Path.GetFileNameWithoutExtension(_outputfiles[_outputfiles.Length-1])+".gsv")};
            _commandFiles=commandFiles;
			_reportfiles=reportFiles;
            _calcDependencies=calcDependencies;
            _fileProcessingObjId=fileProcessingObjId;
			try {
				_settings=settings;
			} catch(Exception) { }
		}
		
		/// <summary>
        /// Creates a new Calculation object instance.
		/// </summary>
        /// <param name="id">Calculation id</param>
		/// <param name="inputFiles">Input files paths</param>
		/// <param name="outputFiles">Output files paths</param>
		/// <param name="reportFiles">Report files paths</param>
        /// <param name="commandFiles">Command files paths</param>
        /// <param name="calcDependencies">List of dependent calculations</param>
        /// <param name="fileProcessingObjId">File processor object id</param>
        internal Calculation(string id, string name, string type, DateTime lastExec, string settingsFolder, 
                string[] inputFiles, string[] outputFiles, string[] reportFiles, string[] commandFiles, 
                List<KeyValuePair<string, string>> calcDependencies, string fileProcessingObjId) {
            
            // This constructor reloads a stored calculation, so it keeps the given id instead of
            // making a new one from the clock.
            _id = id;
			_name=name;
            _type = type;
			_lastExec=lastExec;
			_settingsFolder=settingsFolder;
			_inputfiles=inputFiles;
			_outputfiles=outputFiles;
			_reportfiles=reportFiles;
			// Same derivation as in the other constructor: one ".gsv" path from the last output
			// file, or null when there are no outputs.
			if (_outputfiles!=null && _outputfiles.Length>0) _differencesfiles=new string[]{System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_outputfiles[_outputfiles.Length-1]), System.IO.Path.GetFileNameWithoutExtension(_outputfiles[_outputfiles.Length-1])+".gsv")};
            _commandFiles=commandFiles;
            _calcDependencies=calcDependencies;
            _fileProcessingObjId=fileProcessingObjId;
			try {
				// Settings are read back from "calculation.dat" in the settings folder, so
				// _settingsFolder must be assigned before this line. If reading fails, _settings
				// stays null and DatasetName and Description return null.
				_settings=(TransformerSettings) dortavel.geodesy.geosuite.transformer.Serialization.GetSettingFromFile<TransformerSettings>(SettingsPath);
			} catch(Exception) { }
		}

		#endregion
	}
	#endregion

	#region Class File (Input/Output File)
	/// <summary>
	/// Input/output dataset file.
	/// </summary>
	internal class File {
		#region Private Members

		private string _path;
        
        /// <summary>
        /// Kept apart from _path, so the path in use can be changed through the Path setter while
        /// the original location is kept.
        /// </summary>
        private string _originalPath;

		private dortavel.geodesy.fileeditor.FileType _type;

		private string _formatTemplate;

		#endregion

		/// <summary>
		/// Gets/sets the dataset file path.
		/// </summary>
		internal string Path {
			get { return _path; }
			set {_path=value;}
        }

        /// <summary>
        /// Gets/sets the original dataset file path.
        /// </summary>
        internal string OriginalPath {
            get { return _originalPath; }
            set { _originalPath = value; }
        }
			
		/// <summary>
		/// Gets the dataset file type.
		/// </summary>
		internal dortavel.geodesy.fileeditor.FileType FileType {
			get { return _type; }
		}

		/// <summary>
		/// Gets the dataset file format template path.
		/// </summary>
		internal string FormatTemplate {
			get { return _formatTemplate; }
		}

		#region Constructor
		/// <summary>
		/// Creates a new File object instance.
		/// </summary>
		/// <param name="path">File path</param>
        /// <param name="originalPath">Original file path</param>
		/// <param name="template">File format</param>
		/// <param name="type">File type</param>
        internal File(string path, string originalPath, string template, dortavel.geodesy.fileeditor.FileType type) {
			_path= path;
            _originalPath = originalPath;
			_type=type;
			_formatTemplate=template;
		}
		#endregion
	}
	#endregion


    /// <summary>
    /// File processor backup object
    /// </summary>
    [Serializable]
    internal class FileProcessorBackup
    {
        /// <summary>
        /// These fields are protected, so a derived backup type can read them. The whole object is
        /// serialized, so every element of _formatOptions must be serializable as well.
        /// </summary>
        protected string _id;
        protected string _descr;
        protected string _inputfile;
        protected object[] _formatOptions;
        protected string _outputfile;
        protected string _logfile;
        protected string _drawingfile;

        /// <summary>
        /// Creates a new file processor backup object
        /// </summary>
        /// <param name="id">File processor id</param>
        /// <param name="descr">Description</param>
        /// <param name="inputfile">Input file</param>
        /// <param name="formatOptions">Input format options</param>
        /// <param name="outputfile">Output file</param>
        /// <param name="logfile">Log file</param>
        /// <param name="drawingfile">Drawing file</param>
        public FileProcessorBackup(string id, string descr,
                    string inputfile, object[] formatOptions,
                    string outputfile,
                    string logfile, string drawingfile)
        {
            _id = id;
            _descr = descr;
            _inputfile = inputfile;
            _formatOptions = formatOptions;
            _outputfile = outputfile;
            _logfile = logfile;
            _drawingfile = drawingfile;
        }

        /// <summary>
        /// Converts the backup object to a file processor object
        /// </summary>
        /// <param name="projectId">Project id</param>
        /// <param name="transObj">Connected transformer object</param>
        /// <returns>File processor object</returns>
        public FileProcessor ToFileProcessor(string projectId, ref Transformer transObj)
        {
            try
            {
                // The processor gets its own clone of the transformer in a one-element list, so it
                // does not share the caller's instance. Any exception during construction,
                // including a null transObj, makes this method return null instead of throwing, so
                // callers must check the result.
                FileProcessor fp = new FileProcessor(_descr, _inputfile, _formatOptions, 
                            _outputfile,
                            transObj.DoOpenResultInEditor(),
                            new List<Transformer>() { transObj.Clone() },
                            _logfile, _drawingfile, 
                            projectId, Program.Options.LangCulture, false);

                // The stored id is put back after construction, so the restored processor keeps
                // the identity it had when the backup was made.
                fp.SetId(_id);

                return fp;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }


	/// <summary>
	/// Project reading exception
	/// </summary>
    public class ProjectReadingException: Exception {

        /// <summary>
        /// Creates a new ProjectReadingException class instance
        /// </summary>
        /// <param name="message">Exception message</param>
        public ProjectReadingException(string message)
            : base(message) {
        }

    }

    /// <summary>
    /// Project writing exception
    /// </summary>
    public class ProjectWritingException : Exception {

        /// <summary>
        /// Creates a new ProjectWritingException class instance
        /// </summary>
        /// <param name="message">Exception message</param>
        public ProjectWritingException(string message)
            : base(message) {
        }

    }


}
