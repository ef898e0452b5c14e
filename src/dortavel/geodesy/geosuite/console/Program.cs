/*
 * Runs a command-line batch job that sends one or more input files through a single calculation
 * module and writes one output file for each input. Main sets the console title and passes the
 * arguments to ExecuteCommands. ExecuteCommands parses name/value pairs into static fields, builds
 * one transformer, checks the files, builds a parameter array for each format and starts one
 * FileProcessor thread per input. When each thread ends it raises Terminated. The synchronized
 * handler takes the thread off _processings and tallies it in _activeProcSession; when the list
 * empties, it writes the duration, log, result file and final message. ExecuteCommands then joins
 * every thread and turns the handler's flags into the exit code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.geosuite.transformer.formats;
using dortavel.geodesy.parsers.ili;

namespace dortavel.geodesy.geosuite.console
{
    /// <summary>
    /// All state is kept in static fields because argument parsing, set-up and the Terminated
    /// handler running on worker threads all read or write the same values.
    /// </summary>
    class Program
    {
        /// <summary>
        /// When true, -log and -logs clear FileProcessor.WriteFullPaths, TRANSINT dataset
        /// dependencies are moved relative to the dataset file, and the transint library's
        /// WriteFullPaths is cleared.
        /// </summary>
        private static bool _awsOnlineCalculationMode = false;

        /// <summary>
        /// Each message lookup passes _language explicitly, so -lang decides the message text
        /// rather than the thread's UI culture.
        /// </summary>
        private static ResourceManager _langResx = new ResourceManager("dortavel.geodesy.geosuite.console.Localization.Language", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Starts as the UI culture; -lang replaces it. Its two-letter name goes to the
        /// transformers and into the statistics file.
        /// </summary>
        private static CultureInfo _language = CultureInfo.CurrentUICulture;
        /// <summary>
        /// Parallel to _inputformats: index i in both lists describes the same file, and
        /// AddInputFile adds to both lists or to neither.
        /// </summary>
        private static List<string> _inputfiles = new List<string>();
        /// <summary>
        /// Holds the detected format description for each input, or null when detection failed or
        /// threw.
        /// </summary>
        private static List<string> _inputformats = new List<string>();
        /// <summary>
        /// Output paths in argument order; the output at index i belongs to the input at index i,
        /// and both lists must have the same count before processing starts.
        /// </summary>
        private static List<string> _outputfiles = new List<string>();
        /// <summary>
        /// Path from -log; one combined log of all files is written there once the last file ends.
        /// </summary>
        private static string _logfile = null;
        /// <summary>
        /// Set by -logs: each output gets a .log file next to it with the same base name.
        /// </summary>
        private static bool _logfiles = false;
        /// <summary>
        /// Path from -stat; rows are appended, so one file collects rows from many runs.
        /// </summary>
        private static string _statfile = null;
        /// <summary>
        /// Path from -err; the file is rewritten with a status prefix when a run ends cancelled,
        /// with errors or with warnings, and deleted when it ends successfully.
        /// </summary>
        private static string _errfile = null;
        private static List<string> _calcModules = new List<string>();
        /// <summary>
        /// Raw values of -pframes, -aframes and -dataset keyed by argument name; Dictionary.Add
        /// throws on a repeated name, which sends control to the catch in ExecuteCommands.
        /// </summary>
        private static Dictionary<string, string> _calcParameters = new Dictionary<string, string>();

        /// <summary>
        /// Prototype transformers, one per module; every file gets its own Clone of each, built in
        /// the processing loop.
        /// </summary>
        private static List<Transformer> _transformers = new List<Transformer>();
        /// <summary>
        /// Processors that have not ended yet. It is filled before any thread starts; the
        /// Terminated handler removes entries, and an empty list marks the end of the run.
        /// </summary>
        private static List<FileProcessor> _processings = new List<FileProcessor>();
        /// <summary>
        /// Reset just before the processors are built; it is used for the start-up time in the
        /// statistics file and for the total duration printed at the end.
        /// </summary>
        private static DateTime _startTime = DateTime.Now;
        /// <summary>
        /// Set by the Terminated handler from the final tallies and read after all joins to pick
        /// the exit code.
        /// </summary>
        private static bool _internalError = false;
        private static bool _internalCancel = false;
        /// <summary>
        /// Set by -overwrite; without it, any existing output file stops the run before processing
        /// starts.
        /// </summary>
        private static bool _overwrite = false;
        
        // DXF parameters
        private static int _dxfDecimals = 3;
        /// <summary>
        /// DXF read options go into the DXF parameter array. Each -dxf switch treats a value of 1
        /// as true and any other integer as false.
        /// </summary>
        private static bool _dxfIgnoreOutsideTlm = true;
        private static bool _dxfIgnoreOutsideExt = false;
        private static bool _dxfIgnore0 = false;
        private static bool _dxfRemoveUcs = false;

        // ITF/ILI parameters
        private static string _iliModel = null;
        /// <summary>
        /// Set by -iliignoreoutsidetlm (1 means true) and passed in the parameter array for
        /// Interlis 1 inputs.
        /// </summary>
        private static bool _iliIgnoreOutsideTlm = false;

        // IMG parameters
        private static int _imgMode = 0;
        /// <summary>
        /// The two numbers from '-imganchor x,y'; stays null when that argument is absent and is
        /// passed to the raster settings as it is.
        /// </summary>
        private static double[] _imgAnchor = null;
        /// <summary>
        /// True only when the -imgroundpix value is exactly the string "1".
        /// </summary>
        private static bool _imgRoundToPixelSize = false;

        // KML parameters
        private static string _title = "";

        /// <summary>
        /// Holds the tallies and the combined log of the files that have ended. It is a struct held
        /// in a static field, so AddResult and Reset change this field in place; the synchronized
        /// handler is the only code that calls them.
        /// </summary>
        private static ProcessingResults _activeProcSession;

        /// <summary>
        /// Counts how many files ended in each status and builds one log text from the log
        /// summaries of all processors.
        /// </summary>
        private struct ProcessingResults
            {
            private int error;
            private int warning;
            private int cancel;
            private int success;
            /// <summary>
            /// Empty or null until the first result arrives; after that it grows with every file
            /// that ends.
            /// </summary>
            private string log;

            /// <summary>
            /// The status counter is updated before the log is appended, so the number passed to
            /// GetLogSummary already includes this file. For example, after two successes and one
            /// warning it is 3. Cancelled files are not part of that number. A status the switch
            /// does not list changes no counter.
            /// </summary>
            internal void AddResult(FileProcessor.FileProcessingEventArgs procArgs)
                {
                switch (procArgs.Status)
                    {
                    case FileProcessor.FileProcessingStatus.Cancelled: cancel++; break;
                    case FileProcessor.FileProcessingStatus.Error: error++; break;
                    case FileProcessor.FileProcessingStatus.Warning: warning++; break;
                    case FileProcessor.FileProcessingStatus.Success: success++; break;
                    }
                // An empty log means this is the first result since start or since Reset, so the
                // header from this processor is written once, in front of its summary.
                if (log == null || log == "")
                    {
                    log = log + procArgs.FileProcessorObject.GetLogHeader() + procArgs.FileProcessorObject.GetLogSummary((error + warning + success), true);
                    }
                else
                    {
                    log = log + procArgs.FileProcessorObject.GetLogSummary((error + warning + success), true);
                    }
                }

            /// <summary>
            /// A single warning makes this true, whatever the other counts are.
            /// </summary>
            internal bool EndWithWarnings { get { return warning > 0; } }
            internal bool EndWithErrors { get { return error > 0; } }
            internal bool Cancelled { get { return cancel > 0; } }
            /// <summary>
            /// Warnings are ignored here: one warning with no error and no cancel still counts as
            /// successful.
            /// </summary>
            internal bool Successfull { get { return error == 0 && cancel == 0; } }
            internal string LogText { get { return log; } }

            /// <summary>
            /// Clears the tallies and the log after the final summary, so a later batch in the same
            /// process would start from zero.
            /// </summary>
            internal void Reset()
                {
                error = 0;
                warning = 0;
                cancel = 0;
                success = 0;
                log = "";
                }
            }

        /// <summary>
        /// These names are compared with the description returned by format detection; an input
        /// gets the parameter array of the name its description equals, compared with CompareTo.
        /// </summary>
        private const string ITF_FORMAT_NAME = "Interlis 1";
        private const string ONE_FORMAT_NAME = "Adalin One";
        private const string DXF_FORMAT_NAME = "AutoCAD DXF";
        private const string TFW_FORMAT_NAME = "ESRI World file";
        private const string TIF_FORMAT_NAME = "GeoTIFF";
        private const string ECW_FORMAT_NAME = "ECW";

        /// <summary>
        /// Builds the console title from the assembly title attribute, falling back to the assembly
        /// name, and adds the process bitness. It prints the title with the major.minor version and
        /// returns ExecuteCommands' code as the process exit code.
        /// </summary>
        static int Main(string[] args)
            {
            AssemblyName appName = Assembly.GetExecutingAssembly().GetName();
            object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            string programTitle = appName.Name;
            // The title attribute is used only when there is exactly one; with none or several,
            // the assembly name stays.
            if (attrs != null && attrs.Length == 1)
                {
                try
                    {
                    programTitle = ((AssemblyTitleAttribute)attrs[0]).Title;
                    }
                catch (Exception) { }
                }
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one; any other size adds
            // nothing to the title.
            if (IntPtr.Size == 4) { programTitle += " x86"; }
            else if (IntPtr.Size == 8) { programTitle += " x64"; }

            Console.Title = programTitle;
            Console.WriteLine(programTitle + " " + appName.Version.Major + "." + appName.Version.Minor);

            return ExecuteCommands(args);
            }

        /// <summary>
        /// Adds a path only once. A second -in with the same string is ignored, but its -out is
        /// still added, so the count check in ExecuteCommands then stops the run.
        /// </summary>
        private static void AddInputFile(string filename)
            {
            // The comparison is plain string equality on the path after the caller has made it
            // absolute.
            if (!_inputfiles.Contains(filename))
                {
                FileInfo fi = new FileInfo(filename);
                string fformat = GetFileFormatName(filename);
                _inputfiles.Add(filename);
                _inputformats.Add(fformat);
                }
            }

        /// <summary>
        /// Returns the detected format's description, or null when detection returns false or
        /// throws; a null later gives the file no format parameters.
        /// </summary>
        private static string GetFileFormatName(string filename)
            {
            string result = null;
            FileFormatInfo ffi;
            try
                {
                if (FileFormats.DetectFileFormat(filename, _language, out ffi))
                    {
                    result = ffi.Description;
                    }
                }
            catch
                {
                }
            return result;
            }

        /// <summary>
        /// Parses, checks, sets up and starts the run, then returns an exit code. Every failure
        /// before the threads start sets exitcode, throws, and lands in the final catch, which
        /// prints the message. Only after the threads are joined are the cancel and error flags
        /// turned into codes.
        /// </summary>
        private static int ExecuteCommands(string[] args)
            {
            int exitcode = 0; // Default success code
            string argument = "";
            List<string> calcModules = new List<string>();
            // Stays empty unless the threads were started, so after a set-up failure the join loop
            // waits for nothing.
            FileProcessor[] startedProcessings = new FileProcessor[0];
            // Last -in path seen; it is used only to reject an -out that comes before any -in.
            string inputfile = "";
            try
                {
                #region Arguments processing
                // Arguments are read as name/value pairs, so i steps by 2. Flags with no value
                // (-overwrite, -logs, -batch) decrement i first to step by 1 overall. For
                // '-overwrite -in a.txt', i goes from 0 to -1 and then to 1, which reads -in. A
                // name missing its value makes args[i + 1] throw, which ends parsing in the catch.
                for (int i = 0; i < args.Length; i += 2)
                    {
                    // Leading dashes are removed and case is ignored, so -IN, --in and in all name
                    // the same argument.
                    argument = args[i].ToLowerInvariant().TrimStart(new char[] { '-' });
                    switch (argument)
                        {
                        case "in":
                            // A relative path is resolved against the current directory and
                            // written back into args, so inputfile and the input list hold the
                            // absolute path.
                            if (!Path.IsPathRooted(args[i + 1]))
                                {
                                args[i + 1] = Path.Combine(Directory.GetCurrentDirectory(), args[i + 1]);
                                }
                            inputfile = args[i + 1];
                            AddInputFile(args[i + 1]);
                            break;
                        case "out":
                            if (!Path.IsPathRooted(args[i + 1]))
                                {
                                args[i + 1] = Path.Combine(Directory.GetCurrentDirectory(), args[i + 1]);
                                }
                            // Only an earlier -in is required; outputs are matched to inputs by
                            // position, not by which -in stands next to them.
                            if (inputfile != "")
                                {
                                _outputfiles.Add(args[i + 1]);
                                }
                            else
                                {
                                argument = "in";
                                // An -out given before any -in stops the run with code 160.
                                exitcode = 160;
                                throw new Exception("Input file missing ('-in' argument)");
                                }
                            break;
                        case "overwrite":
                            i--;
                            _overwrite = true;
                            break;
                        case "calc":
                            // Module names are upper-cased, so the set-up switch below accepts any
                            // case; a second -calc stops parsing with code 160.
                            calcModules.Add(args[i + 1].ToUpperInvariant());
                            if (calcModules.Count > 1)
                                {
                                exitcode = 160;
                                throw new Exception();
                                }
                            break;
                        case "logs":
                            i--;
                            _logfiles = true;
                            // In the online mode, either log switch also clears
                            // FileProcessor.WriteFullPaths.
                            if (_awsOnlineCalculationMode)
                                {
                                FileProcessor.WriteFullPaths = false;
                                }
                            break;
                        case "log":
                            _logfile = args[i + 1];
                            if (_awsOnlineCalculationMode)
                                {
                                FileProcessor.WriteFullPaths = false;
                                }
                            break;
                        case "err":
                            _errfile = args[i + 1];
                            break;
                        case "lang":
                            // The value is upper-cased before the culture is built; culture names
                            // ignore case, so "de" and "DE" give the same culture.
                            _language = new CultureInfo(args[i + 1].ToUpperInvariant(), true);
                            break;
                        case "decimals":
                            // Int32.Parse throws on text that is not a number, which ends the run
                            // through the catch at the end.
                            _dxfDecimals = Int32.Parse(args[i + 1]);
                            break;
                        case "dxfignoreoutsidetlm":
                            // Only 1 turns the option on; 0, 2 or any other integer turns it off.
                            _dxfIgnoreOutsideTlm = (Int32.Parse(args[i + 1]) == 1);
                            break;
                        case "dxfignoreoutsideext":
                            _dxfIgnoreOutsideExt = (Int32.Parse(args[i + 1]) == 1);
                            break;
                        case "dxfremove0":
                            _dxfIgnore0 = (Int32.Parse(args[i + 1]) == 1);
                            break;
                        case "dxfremoveucs":
                            _dxfRemoveUcs = (Int32.Parse(args[i + 1]) == 1);
                            break;
                        case "ili":
                            _iliModel = args[i + 1];
                            break;
                        case "iliignoreoutsidetlm":
                            _iliIgnoreOutsideTlm = (Int32.Parse(args[i + 1]) == 1);
                            break;
                        case "imgmode":
                            // The argument counts from 1 and is stored counting from 0, so
                            // -imgmode 1 becomes 0, which is later compared with the
                            // RasterTransformationMode values.
                            _imgMode = Int32.Parse(args[i + 1]) - 1;
                            break;
                        case "imganchor":
                            // Expects "x,y". Double.Parse uses the current culture, so the decimal
                            // separator follows that culture. Fewer than two parts throws; any
                            // parts after the second are ignored.
                            string[] imganchorstr = args[i + 1].Split(new char[] { ',' });
                            _imgAnchor = new double[] { Double.Parse(imganchorstr[0].Trim()), Double.Parse(imganchorstr[1].Trim()) };
                            break;
                        case "imgroundpix":
                            _imgRoundToPixelSize = (args[i + 1].CompareTo("1") == 0);
                            break;
                        case "title":
                            // "&nbsp;" is accepted in place of a space, so a title with spaces can
                            // be passed as a single argument.
                            _title = args[i + 1].Replace("&nbsp;", " ");
                            break;
                        case "pframes":
                        case "aframes":
                        case "dataset":
                            // Stored raw and read only after parsing, when the module is known.
                            _calcParameters.Add(argument, args[i + 1]);
                            break;
                        case "batch":
                            // -batch takes no value and changes nothing but the step.
                            i--;
                            break;
                        case "stat":
                            _statfile = args[i + 1];
                            break;
                        default:
                            // Any other name, including a value that ends up in a name position
                            // after a miscounted pair, stops the run with code 160.
                            exitcode = 160;
                            throw new Exception("Invalid argument name: " + argument);
                        }
                    }
                #endregion

                #region Setup transformer(s) (1 per module)
                // Exactly one module must be given; the parsing loop already rejects a second one,
                // so this branch fails only when -calc is missing.
                if (calcModules.Count == 1)
                    {
                    switch (calcModules[0])
                        {
                        case "REFRAME":
                            // Frames without an argument keep the values the ReframeSettings
                            // constructor set.
                            ReframeSettings settings = new ReframeSettings();
                            settings.GenerateDifferencesFile = false;

                            string[] plaframes;
                            string[] altframes;
                            argument = "pframes";
                            // This default string is never turned into frames; only a -pframes
                            // value changes settings.
                            plaframes = new string[] { "lv03,lv03" };
                            if (_calcParameters.ContainsKey("pframes"))
                                {
                                // The value is split on commas into input and output frame names,
                                // which are trimmed and matched without regard to case. A value
                                // with no comma makes plaframes[1] throw.
                                plaframes = _calcParameters["pframes"].ToString().Split(new char[] { ',' });
                                // Several spellings map to one frame; for example "MN95" and
                                // "lv95" both give LV95. Only the input side accepts "auto".
                                switch (plaframes[0].Trim().ToLowerInvariant())
                                    {
                                    case "lv03": case "lv03-mi": case "mn03": case "mn03-mi": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M; break;
                                    case "lv03-zi": case "mn03-ci":settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C; break;
                                    case "lv95": case "mn95": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95; break;
                                    case "utm": case "utm32": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.UTM32; break;
                                    case "utm31": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.UTM31; break;
                                    case "etrf93": case "etrf93-3d": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93; break;
                                    case "etrf93-el": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DMS; break;
                                    case "etrf93-em": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DM; break;
                                    case "etrf93-ed": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D; break;
                                    case "etrf93-en": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_G; break;
                                    case "wgs84": case "wgs84-3d": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84; break;
                                    case "wgs84-ed": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D; break;
                                    case "auto": settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.AutoDetect; break;
                                    default: exitcode = 87; throw new Exception("Invalid reference frame name: " + plaframes[0]);
                                    }
                                // The output side has the same table without "auto", so
                                // "lv95,auto" stops with code 87.
                                switch (plaframes[1].Trim().ToLowerInvariant())
                                    {
                                    case "lv03": case "lv03-mi": case "mn03": case "mn03-mi": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M; break;
                                    case "lv03-zi": case "mn03-ci":settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C; break;
                                    case "lv95": case "mn95": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95; break;
                                    case "utm": case "utm32": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.UTM32; break;
                                    case "utm31": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.UTM31; break;
                                    case "etrf93": case "etrf93-3d": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93; break;
                                    case "etrf93-el": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DMS; break;
                                    case "etrf93-em": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DM; break;
                                    case "etrf93-ed": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D; break;
                                    case "etrf93-en": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_G; break;
                                    case "wgs84": case "wgs84-3d": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84; break;
                                    case "wgs84-ed": settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D; break;
                                    default: exitcode = 87; throw new Exception("Invalid reference frame name: " + plaframes[1]);
                                    }
                                }
                            argument = "aframes";
                            // As with the planimetric default, this string is not applied; only an
                            // -aframes value changes the height frames.
                            altframes = new string[] { "ln02,ln02" };
                            if (_calcParameters.ContainsKey("aframes"))
                                {
                                altframes = _calcParameters["aframes"].ToString().Split(new char[] { ',' });
                                // Here "lv95", "mn95", "bessel" and "grs80" all choose ellipsoidal
                                // heights, not a planimetric frame.
                                switch (altframes[0].Trim().ToLowerInvariant())
                                    {
                                    case "ln02": case "nf02": settings.InputAltFrame = ReframeSettings.AltimetricFrame.LN02; break;
                                    case "lhn95": case "ran95": settings.InputAltFrame = ReframeSettings.AltimetricFrame.LHN95; break;
                                    case "chgeo98": settings.InputAltFrame = ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98; break;
                                    case "ellipsoid": case "bessel": case "grs80": case "lv95": case "mn95":
                                        settings.InputAltFrame = ReframeSettings.AltimetricFrame.Ellipsoidal; break;
                                    default: exitcode = 87; throw new Exception("Invalid reference frame name: " + altframes[0]);
                                    }
                                switch (altframes[1].Trim().ToLowerInvariant())
                                    {
                                    case "ln02": case "nf02": settings.OutputAltFrame = ReframeSettings.AltimetricFrame.LN02; break;
                                    case "lhn95": case "ran95": settings.OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95; break;
                                    case "chgeo98": settings.OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98; break;
                                    case "ellipsoid": case "bessel": case "grs80": case "lv95": case "mn95":
                                        settings.OutputAltFrame = ReframeSettings.AltimetricFrame.Ellipsoidal; break;
                                    default: exitcode = 87; throw new Exception("Invalid reference frame name: " + altframes[1]);
                                   }
                                }
                            // The transformer gets the two-letter language name in lower case, for
                            // example "de" for a German culture.
                            ReframeTransformer reframeTransformer = new ReframeTransformer(settings);
                            reframeTransformer.SetUILanguage(_language.TwoLetterISOLanguageName.ToLower());
                            _transformers.Add(reframeTransformer);
                            break;
                        case "TRANSINT":
                            argument = "dataset";
                            if (_calcParameters.ContainsKey("dataset"))
                                {
                                string datasetFile = _calcParameters["dataset"].ToString();
                                // A relative dataset value keeps only its file name and is looked
                                // for in a "datasets" folder under the current directory, so
                                // "x/zone" becomes <current dir>/datasets/zone.
                                if (!Path.IsPathRooted(datasetFile))
                                    {
                                    datasetFile = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "datasets" + Path.DirectorySeparatorChar + Path.GetFileName(datasetFile);
                                    }
                                // A name with no extension gets ".dat", so "zone" becomes
                                // "zone.dat"; a name that already has an extension is kept as it
                                // is.
                                if (Path.GetExtension(datasetFile) == "" || Path.GetExtension(datasetFile) == null)
                                    {
                                    datasetFile = datasetFile + ".dat";
                                    }

                                TransintSettings transintSettings = null;
                                try
                                    {
                                    // Any failure while loading, including a null result, goes to
                                    // the catch, which turns it into one of two errors.
                                    transintSettings = Serialization.GetSettingFromFile<TransintSettings>(datasetFile);
                                    if (transintSettings == null) { throw new Exception(); }

                                    #region AWS changes to the dependencies paths
                                    if (_awsOnlineCalculationMode)
                                        {
                                        // Dependency paths are rebased on the dataset's folder and
                                        // base name.
                                        transintSettings.ChangeDependenciesPath(Path.GetDirectoryName(datasetFile), Path.GetFileNameWithoutExtension(datasetFile));
                                        }
                                    #endregion
                                    }
                                catch (Exception)
                                    {
                                    // Whether the file exists decides the code: an existing file
                                    // that cannot be read gives 13, a missing file gives 2.
                                    if (File.Exists(datasetFile))
                                        {
                                        exitcode = 13;
                                        throw new Exception("Invalid TRANSINT dataset file: " + datasetFile);
                                        }
                                    else
                                        {
                                        exitcode = 2;
                                        throw new Exception("TRANSINT dataset file not found: " + datasetFile);
                                        }
                                    }

                                // The differences file is turned off for both modules in this
                                // batch mode.
                                transintSettings.GenerateDifferencesFile = false;
                                TransintTransformer transintTransformer = new TransintTransformer(transintSettings);
                                transintTransformer.SetUILanguage(_language.TwoLetterISOLanguageName.ToLower());
                                _transformers.Add(transintTransformer);

                                #region AWS changes
                                if (_awsOnlineCalculationMode)
                                    {
                                    dortavel.geodesy.transint.transintLib.WriteFullPaths = false;
                                    }
                                #endregion
                                }
                            else
                                {
                                exitcode = 160;
                                throw new Exception("TRANSINT dataset file is missing (argument \"-dataset\")");
                                }
                            break;
                        default:
                            argument = "calc";
                            exitcode = 87;
                            throw new Exception("Invalid calculation module name: " + calcModules[0]);
                        }
                    }
                else
                    {
                    exitcode = 160;
                    throw new Exception("Calculation module name missing or invalid");
                    }
                #endregion

                #region Check arguments consistency
                // The checks run in this order, and the first failure decides the code: no input,
                // missing input file, no transformer, count mismatch, existing output.
                if (_inputfiles.Count == 0)
                    {
                    exitcode = 160;
                    throw new Exception(_langResx.GetString("msgExecNoInput", _language));
                    }
                for (int i = 0; i < _inputfiles.Count; i++)
                    {
                    if (!File.Exists(_inputfiles[i]))
                        {
                        exitcode = 2;
                        throw new Exception(_langResx.GetString("msgExecFileNotFound", _language).Replace("{FILE}", _inputfiles[i]));
                        }
                    }
                if (_transformers.Count == 0)
                    {
                    exitcode = 160;
                    throw new Exception(_langResx.GetString("msgExecNoModule", _language));
                    }
                // Every input needs exactly one output; two -in with one -out stop here with code
                // 160.
                if (_inputfiles.Count != _outputfiles.Count)
                    {
                    exitcode = 160;
                    throw new Exception(_langResx.GetString("msgExecNoOutput", _language));
                    }
                // Only when -overwrite is absent; the first output that already exists stops the
                // run before any file is touched.
                if (!_overwrite)
                    {
                    for (int i = 0; i < _outputfiles.Count; i++)
                        {
                        if (File.Exists(_outputfiles[i]))
                            {
                            exitcode = 80; // And to the glory of the French, again (ERROR_FILE_EXISTS) !
                            throw new Exception(_langResx.GetString("msgExecFileExists", _language).Replace("{FILE}", _outputfiles[i]));
                            }
                        }
                    }
                #endregion

                #region Prepare input file format parameters array
                // Raster inputs are gathered first, so the raster compatibility check runs once
                // after all formats are known.
                List<string> rasterInputFiles = new List<string>();
                // One entry per input: null, or an object[] that FileProcessor receives after the
                // cast in the processing loop.
                object[] inputFileFormatsParams = new object[_inputfiles.Count];
                for (int i = 0; i < _inputfiles.Count; i++)
                    {
                    if (_inputformats[i] == null)
                        {
                        // An input whose format was not detected gets no parameters.
                        inputFileFormatsParams[i] = null;
                        }
                    else if (_inputformats[i].CompareTo(ITF_FORMAT_NAME) == 0)
                        {
                        // Interlis 1 inputs require an -ili argument; without it the run stops
                        // with code 160.
                        if (_iliModel == null)
                            {
                            exitcode = 160;
                            throw new Exception(_langResx.GetString("msgExecNoIliFile", _language));
                            }
                        // An .xml path is handed to ILITransformationRule as its rules file, and
                        // the model field is set to empty. Later Interlis 1 inputs then pass the
                        // null check and also get the empty model.
                        if (Path.GetExtension(_iliModel).ToUpperInvariant().CompareTo(".XML") == 0)
                            {
                            ILITransformationRule.SetRulesFilePath(new string[] { _iliModel });
                            _iliModel = "";
                            }
                        // Holds the model path (or empty), the ignore-outside-TLM flag and three
                        // fixed true values.
                        inputFileFormatsParams[i] = new object[] { ITF_FORMAT_NAME, _iliModel, _iliIgnoreOutsideTlm, true, true, true };
                        }
                    else if (_inputformats[i].CompareTo(ONE_FORMAT_NAME) == 0)
                        {
                        // Gets the -ili value as well, which may be null here, and a fixed false.
                        inputFileFormatsParams[i] = new object[] { ONE_FORMAT_NAME, _iliModel, false };
                        }
                    else if (_inputformats[i].CompareTo(DXF_FORMAT_NAME) == 0)
                        {
                        // Order matters to the reader of this array: the four flags come first and
                        // the decimals last.
                        inputFileFormatsParams[i] = new object[] { DXF_FORMAT_NAME, _dxfIgnoreOutsideTlm, _dxfIgnoreOutsideExt, _dxfIgnore0, _dxfRemoveUcs, _dxfDecimals };
                        }
                    else if (_inputformats[i].CompareTo(TFW_FORMAT_NAME) == 0 ||
                             _inputformats[i].CompareTo(TIF_FORMAT_NAME) == 0 ||
                             _inputformats[i].CompareTo(ECW_FORMAT_NAME) == 0)
                        {
                        // The null here is replaced below once raster processing has been allowed.
                        rasterInputFiles.Add(_inputfiles[i]);
                        inputFileFormatsParams[i] = null;
                        }
                    else if (_outputfiles[i].ToUpperInvariant().EndsWith(".KML"))
                        {
                        // Reached only for formats not matched above; the choice is made on the
                        // output file's extension, without regard to case, and the title is the
                        // only parameter.
                        inputFileFormatsParams[i] = new object[] { _title };
                        }
                    else
                        {
                        inputFileFormatsParams[i] = null;
                        }
                    }
                // Raster inputs need exactly one transformer whose settings report
                // CompatibilityWithRasterTransformation of 0 or more; otherwise the run stops with
                // code 50.
                if (rasterInputFiles.Count > 0)
                    {
                    if (_transformers.Count == 1 && _transformers[0].TransformerSettings.CompatibilityWithRasterTransformation > -1)
                        {
                        // Each raster input gets a new parameter array holding
                        // RasterTransformationSettings.
                        for (int i = 0; i < _inputfiles.Count; i++)
                            {
                            if (_inputformats[i].CompareTo(TFW_FORMAT_NAME) == 0 ||
                                _inputformats[i].CompareTo(TIF_FORMAT_NAME) == 0 ||
                                _inputformats[i].CompareTo(ECW_FORMAT_NAME) == 0)
                                {
                                // The start position is (0, 0) unless GlobalMosaic mode is
                                // selected.
                                double[] startPosition = new double[2];
                                // In GlobalMosaic mode the start position depends on the frame
                                // pair. For example, LV03_M to LV95 gives (2000000, 1000000), and
                                // LV95 to LV03_M gives the negated pair. A pair that is not
                                // listed, even when its input frame is, keeps (0, 0).
                                if (_imgMode == (int)RasterTransformationSettings.RasterTransformationMode.GlobalMosaic)
                                    {
                                    // Provides RasterTransformationSettings.StartPosition from current ReframeSettings
                                    ReframeSettings rs = (ReframeSettings)_transformers[0].TransformerSettings;
                                    if (rs.InputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_C)
                                        {
                                        if (rs.OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                                            {
                                            startPosition = new double[] { 600000, 200000 };
                                            }
                                        else if (rs.OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                                            {
                                            startPosition = new double[] { 2600000, 1200000 };
                                            }
                                        }
                                    else if (rs.InputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                                        {
                                        if (rs.OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_C)
                                            {
                                            startPosition = new double[] { -600000, -200000 };
                                            }
                                        else if (rs.OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                                            {
                                            startPosition = new double[] { 2000000, 1000000 };
                                            }
                                        }
                                    else if (rs.InputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                                        {
                                        if (rs.OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                                            {
                                            startPosition = new double[] { -2000000, -1000000 };
                                            }
                                        else if (rs.OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_C)
                                            {
                                            startPosition = new double[] { -2600000, -1200000 };
                                            }
                                        }
                                    else
                                        {
                                        startPosition = new double[2];
                                        }
                                    }
                                // _imgMode is cast straight to the enum, and _imgAnchor may still
                                // be null when -imganchor was not given.
                                RasterTransformationSettings rasterSettings = new RasterTransformationSettings(new RasterImageDefinition(_inputfiles[i], null),
                                                                                                               (RasterTransformationSettings.RasterTransformationMode)_imgMode,
                                                                                                               _imgAnchor, startPosition,
                                                                                                               false,
                                                                                                               _imgRoundToPixelSize);
                                // A raster array holds the detected format description followed by
                                // the settings.
                                inputFileFormatsParams[i] = new object[] { _inputformats[i], rasterSettings };
                                }
                            }
                        }
                    else
                        {
                        exitcode = 50;
                        throw new Exception(_langResx.GetString("msgRasterTransformerImpossible", _language));
                        }
                    }
                #endregion

                #region Processing
                // Joins the transformer names with ", " and cuts off the last separator; with one
                // REFRAME transformer the result is just its ToString. The check above ensures
                // there is at least one name, which Substring needs.
                string modulenames = "";
                for (int i = 0; i < _transformers.Count; i++)
                    {
                    modulenames = modulenames + _transformers[i].ToString() + ", ";
                    }
                modulenames = modulenames.Substring(0, modulenames.Length - 2);

                // Restarted here so the measured time leaves out argument parsing and checks.
                _startTime = DateTime.Now;
                for (int i = 0; i < _inputfiles.Count; i++)
                    {
                    #region Prepare transformers list
                    // Each file gets its own clones, so no transformer instance is shared between
                    // the worker threads.
                    List<Transformer> allTransformers = new List<Transformer>();
                    for (int j = 0; j < _transformers.Count; j++)
                        {
                        allTransformers.Add(_transformers[j].Clone());
                        }
                    #endregion

                    #region Prepare output filename
                    string outputFilename = _outputfiles[i];
                    string logfile = null;
                    if (_logfiles)
                        {
                        // The log goes next to the output, so out/dir/result.dxf gives
                        // out/dir/result.log.
                        logfile = Path.GetDirectoryName(outputFilename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputFilename) + ".log";
                        }
                    #endregion

                    #region Processing
                    // The handler is attached before the thread exists, so each processor's
                    // Terminated event reaches the handler.
                    FileProcessor fp = new FileProcessor("GeoSuite batch", _inputfiles[i], (object[])inputFileFormatsParams[i], outputFilename, false, allTransformers, logfile, null, null, _language, false);
                    fp.Terminated += new FileProcessor.TerminatedEventHandler(FileProcessor_Terminated);
                    Thread processingThread = new Thread(fp.Run);
                    processingThread.Name = _inputfiles[i];
                    // Foreground threads keep the process alive until they finish.
                    processingThread.IsBackground = false;
                    // Stored on the processor so both the start loop and the final joins can reach
                    // the thread.
                    fp.Thread = processingThread;
                    // The threads start once all processors are in _processings: the Terminated
                    // handler removes entries from this list and treats an empty list as "all done".
                    _processings.Add(fp);
                    #endregion

                    #region Message output
                    string inputFormat = "";
                    if (_inputformats[i] != null)
                        {
                        inputFormat = " (" + _inputformats[i] + ")";
                        }
                    // The {FILE} and {MODULE} placeholders in the localized text are replaced by
                    // the file name with its format and the module list.
                    Console.WriteLine(_langResx.GetString("msgExecFile", _language).Replace("{FILE}", Path.GetFileName(_inputfiles[i]) + inputFormat).Replace("{MODULE}", modulenames));
                    #endregion
                    }
                // The list is copied to an array before the threads start, because the handler
                // removes items from _processings while the threads run, and looping over a list
                // that changes throws.
                startedProcessings = _processings.ToArray();
                foreach (FileProcessor fp in startedProcessings)
                    {
                    fp.Thread.Start();
                    }
                // Taken right after the threads start, so it measures set-up and start-up, not the
                // processing itself; the statistics rows record this value.
                TimeSpan ts = DateTime.Now.Subtract(_startTime); // Start processing duration
                #endregion

                #region Statistic file generation
                if (_statfile != null)
                    {
                    StreamWriter statfilestream = null;
                    try
                        {
                        // The header row is written only for a new file, and only once per run.
                        bool newStatFile = !File.Exists(_statfile);
                        // Opened in append mode as UTF-8, so rows from earlier runs stay in place.
                        statfilestream = new StreamWriter(_statfile, true, System.Text.Encoding.UTF8); // Append at end of existing file

                        for (int i = 0; i < _inputfiles.Count; i++)
                            {
                            if (newStatFile) // If the file is created for for the first time
                                {
                                statfilestream.WriteLine("Date\tTime\tProcessing\tParameters\tLanguage\tFile format\tFile name (input)\tFile size (Kb)\tProcess time");
                                newStatFile = false;
                                }

                            FileInfo fi = new FileInfo(_inputfiles[i]);
                            string parameters = "";
                            // The parameter column depends on the module given on the command
                            // line.
                            switch (calcModules[0])
                                {
                                case "REFRAME":
                                        {
                                        // A missing frame argument is logged as "0"; for example,
                                        // only -pframes lv03,lv95 gives "lv03,lv95,0".
                                        string paralts = "0";
                                        if (_calcParameters.ContainsKey("pframes"))
                                            {
                                            paralts = _calcParameters["pframes"];
                                            }
                                        string altalts = "0";
                                        if (_calcParameters.ContainsKey("aframes"))
                                            {
                                            altalts = _calcParameters["aframes"];
                                            }
                                        parameters = paralts + "," + altalts;
                                        }
                                    break;
                                case "TRANSINT":
                                        {
                                        if (_calcParameters.ContainsKey("dataset"))
                                            {
                                            parameters = _calcParameters["dataset"];
                                            }
                                        }
                                    break;
                                }
                            // Each row is tab-separated: date, time, module, parameters, language,
                            // format, file name, size in thousands of bytes truncated (2500 bytes
                            // gives 2), and the start-up time as hh:mm:ss.
                            statfilestream.WriteLine(DateTime.Now.ToString("dd.MM.yyyy\tHH:mm:ss")
                                                     + "\t" + calcModules[0]
                                                     + "\t" + parameters
                                                     + "\t" + _language.TwoLetterISOLanguageName.ToLower()
                                                     + "\t" + _inputformats[i]
                                                     + "\t" + Path.GetFileName(_inputfiles[i])
                                                     + "\t" + ((int)(fi.Length / 1000)).ToString()
                                                     + "\t" + ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00"));
                            }
                        }
                    catch (Exception)
                        {
                        #region No (or unwritable) statistics file
                        #endregion
                        }
                    // The writer is closed even when a row failed, so the rows already written are
                    // flushed.
                    if (statfilestream != null)
                        {
                        statfilestream.Close();
                        }
                    }
                #endregion
                }
            catch (Exception ex)
                {
                #region Argument exception (or unknown from .NET API/BCL)
                // Only the message is printed; exitcode keeps the value set before the throw.
                Console.WriteLine(ex.Message);
                #endregion
                }

            // Argument and setup errors keep their own codes. Cancel and error codes apply only
            // when setup succeeded, and they reflect what the Terminated handler has recorded once
            // all files have ended.
            foreach (FileProcessor fp in startedProcessings)
                {
                // Joining every started thread means the handler has run for all files before the
                // flags below are read.
                fp.Thread.Join();
                }
            if (exitcode == 0)
                {
                // Cancel is checked before error, and both flags change the code only when no
                // set-up code was set.
                if (_internalCancel)
                    { exitcode = 1223; } // In the name of French people... Yes again! (ERROR_CANCELLED)
                else if (_internalError) // A quoi bon aller renouer
                    { exitcode = 1359; } // si l'on est cassé en deux ? (ERROR_INTERNAL_ERROR)
                }
            return exitcode;
            }

        /// <summary>
        /// This runs on each worker thread when its file ends, one thread at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void FileProcessor_Terminated(object sender, FileProcessor.FileProcessingEventArgs fileProc)
            {
            // Removing the processor and tallying it happen under the method's lock, so exactly
            // one thread sees the list reach zero and writes the final output.
            _processings.Remove(fileProc.FileProcessorObject);
            _activeProcSession.AddResult(fileProc);

            // Every thread except the last one only records its result.
            if (_processings.Count == 0) // All files processed
                {
                TimeSpan ts = DateTime.Now.Subtract(_startTime);
                // Minutes are the floored total and seconds the remainder; for example, 125.4 s
                // prints 2 min 5 s.
                Console.WriteLine(_langResx.GetString("msgDuration", _language).Replace("{MIN}", Math.Floor(ts.TotalMinutes).ToString("0")).Replace("{SEC}", ts.Seconds.ToString("0")));

                #region End summary
                string resultMsg = null;
                string fileResult = null;
                // The final status is chosen in this order: any cancel, then any error, then any
                // warning, otherwise success.
                if (_activeProcSession.Cancelled)
                    {
                    resultMsg = _langResx.GetString("msgProcessingEndCancelled", _language);
                    if (_errfile != null) { fileResult = "CANCEL|"; }
                    // These flags are read by ExecuteCommands after the joins to pick the exit
                    // code.
                    _internalCancel = true;
                    }
                else if (_activeProcSession.EndWithErrors)
                    {
                    resultMsg = _langResx.GetString("msgProcessingEndError", _language);
                    // The error text is the first warning message of the processor that ended
                    // last, which is not always the one that failed.
                    if (_errfile != null) { fileResult = "ERROR|" + fileProc.FileProcessorObject.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All)[0].Message; }
                    _internalError = true;
                    }
                else if (_activeProcSession.EndWithWarnings)
                    {
                    resultMsg = _langResx.GetString("msgProcessingEndWarning", _language);
                    if (_errfile != null)
                        {
                        fileResult = "WARNING|";
                        // Warnings are taken from the combined log: after the first heading line
                        // that starts with one of three words, the lines are copied into the
                        // result as HTML paragraphs.
                        string[] log = _activeProcSession.LogText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int l = 0; l < log.Length; l++)
                            {
                            if (log[l].StartsWith("Processing ") || log[l].StartsWith("Bearbeitung ") || log[l].StartsWith("Traitement "))
                                {
                                int i = 0;
                                // Copying starts two lines after the heading and stops two lines
                                // before the end. A line that does not start with a space opens a
                                // new paragraph; indented lines continue the current one.
                                for (int j = l + 2; j < log.Length - 2; j++)
                                    {
                                    if (!log[j].StartsWith(" "))
                                        {
                                        if (fileResult != "") { fileResult += "</p>"; }
                                        fileResult += "<p>";
                                        i++;
                                        }
                                    // When the eleventh paragraph would begin, an ellipsis
                                    // paragraph is added and copying stops.
                                    if (i > 10)
                                        {
                                        fileResult += "</p><p>...";
                                        break;
                                        }
                                    fileResult = fileResult + log[j] + "<br />";
                                    }
                                fileResult += "</p>";
                                // Only the first heading line found is used.
                                break;
                                }
                            }
                        }
                    }
                else
                    {
                    resultMsg = _langResx.GetString("msgProcessingEndSuccess", _language);
                    }
                #endregion

                // Written only at the end, with the combined log of every processor.
                if (_logfile != null)
                    {
                    #region Log file generation
                    FileStream fs = null;
                    StreamWriter sw = null;
                    try
                        {
                        // FileMode.Create replaces an existing log, and FileShare.Read lets other
                        // programs read it while it is written.
                        fs = new FileStream(_logfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                        sw = new StreamWriter(fs, System.Text.Encoding.Default);
                        sw.Write(_activeProcSession.LogText);
                        }
                    catch (Exception)
                        {
                        Console.WriteLine(_langResx.GetString("msgWriteError", _language).Replace("{FILE}", _logfile));
                        }

                    // The writer is closed before the stream, and each only when it was created.
                    if (sw != null) { sw.Close(); }
                    if (fs != null) { fs.Close(); }
                    #endregion
                    }

                #region Result file generation
                if (_errfile != null)
                    {
                    // Success leaves fileResult null, so a result file left by an earlier run is
                    // removed; a failure to delete it is ignored.
                    if (fileResult == null)
                        {
                        if (File.Exists(_errfile))
                            {
                            try
                                {
                                File.Delete(_errfile);
                                }
                            catch (Exception) { }
                            }
                        }
                    else
                        {
                        FileStream fe = null;
                        StreamWriter sre = null;
                        try
                            {
                            fe = new FileStream(_errfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                            // The result text is written as ISO-8859-1.
                            sre = new StreamWriter(fe, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                            sre.Write(fileResult);
                            }
                        catch (Exception)
                            {
                            Console.WriteLine(_langResx.GetString("msgWriteError", _language).Replace("{FILE}", _errfile));
                            }

                        if (sre != null) { sre.Close(); }
                        if (fe != null) { fe.Close(); }
                        }
                    }
                #endregion

                #region End message
                // Printed after the files are written, so a write error message appears before the
                // final status.
                Console.WriteLine(resultMsg);
                #endregion
                // Clears the tallies and the log once the summary is done.
                _activeProcSession.Reset();
                }
            else
                {
                // Nothing to do : Processing in progress...
                }
            }

        delegate void EndOfProcessingCallback(FileProcessor.FileProcessingEventArgs fileProc);
        }
    }
