/*
 * Holds every setting of one leveling adjustment run and moves it between a fixed-column text
 * option file, grid windows and helper files. ParseOptionFile rebuilds the adjustment, file and
 * stochastic objects from keyword lines whose values start at column 20. WriteOptionFile emits the
 * same layout, so the two must agree on keys, positions and number formats. CheckMandatoryOptions,
 * UpdateOptionFileWindow, UpdateTopologyFileWindow and the path helpers then work on that parsed
 * state, either rebasing file paths into a project folder or pushing values into open SourceGrid
 * windows. CompareTo acts as an equality test over most fields. Nested classes carry the data
 * together with its defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using SourceGrid;
using dortavel.geodesy.geosuite.transformer.lnaus.Properties;
using dortavel.geodesy.fileeditor;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Settings object for the Lnaus transformer, serving both TransformerSettings and
    /// TransSettingsAbstract. Each instance owns exactly one adjustment, file, result and
    /// stochastic object. Several properties below only forward into those objects, so replacing
    /// one of them, as ParseOptionFile does, changes what the forwarding properties return.
    /// </summary>
    [Serializable]
    public class LnausSettings : TransformerSettings, TransSettingsAbstract
    {
        #region Data members

        /// <summary>
        /// Back reference to the owning transformer. It is null after the parameterless constructor
        /// until TransformerLnaus or SetTransformer assigns it.
        /// </summary>
        private LnausTransformer _transformerLnaus;
        /// <summary>
        /// Starts as Undefined. ParseOptionFile recomputes it from the adjustment type through
        /// GetSurveyType, other code may set it through SurveyApplication, and CompareTo checks it
        /// before any other field.
        /// </summary>
        private LnausAdjustment.SurveyType _surveyType = LnausAdjustment.SurveyType.Undefined;
        /// <summary>
        /// ParseOptionFile replaces this object as a whole. References taken earlier through
        /// AdjustmentConfiguration or AdjustmentSettings then no longer reflect this instance.
        /// </summary>
        private LnausAdjustment _adjustmentConfig = new LnausAdjustment();
        /// <summary>
        /// Starts with the bare default names from the LnausFiles constructor. ParseOptionFile
        /// swaps in a new instance before reading, so any key missing from the file keeps those
        /// defaults.
        /// </summary>
        private LnausFiles _files = new LnausFiles();
        /// <summary>
        /// ParseOptionFile does not reset this object. SetOutputFlags rewrites its ProtFile,
        /// FascFile, ResFile, LtopFile and PlotFile flags each time a BEROP line is read.
        /// </summary>
        private LnausResults _results = new LnausResults();
        /// <summary>
        /// Holds the standard deviation and sinking parameters. They keep the defaults from their
        /// parameterless constructors until MFAPRI, MFLTOP, MSIUP or MSIAUP lines overwrite them.
        /// </summary>
        private LnausStochastic _stochModel = new LnausStochastic();
        private string _datasetName;
        private string _calcDescription;
        /// <summary>
        /// False by default, which makes the Update…Window methods leave open grids untouched.
        /// Those methods test the flag on the settings object passed to them, not on this instance.
        /// </summary>
        private bool _autoRefreshOpenFiles = false;

        #endregion Data members

        #region Construction

        /// <summary>
        /// Leaves the transformer reference null. The field initializers still create all nested
        /// objects, so the instance can already parse, write and compare.
        /// </summary>
        public LnausSettings()
        {
        }
        /// <summary>
        /// Same initial state as the parameterless constructor, with the owning transformer set as
        /// well.
        /// </summary>
        public LnausSettings(LnausTransformer transformer)
        {
            _transformerLnaus = transformer;
        }

        #endregion construction

        #region Properties

        internal LnausTransformer TransformerLnaus
        {
            get { return _transformerLnaus; }
            set { _transformerLnaus = value; }
        }
        /// <summary>
        /// Shares its field with GetDatasetName and SetDatasetName. CompareTo does not include it,
        /// so two settings that differ only in name compare as equal.
        /// </summary>
        internal string DatasetName
        {
            get { return _datasetName; }
            set { _datasetName = value; }
        }
        internal string CalcDescription
        {
            get { return _calcDescription; }
            set { _calcDescription = value; }
        }
        internal bool AutoRefreshOpenFiles
        {
            get { return _autoRefreshOpenFiles; }
            set { _autoRefreshOpenFiles = value; }
        }

        /// <summary>
        /// Gets or sets the processing file setting.
        /// </summary>
        /// <value>The processing file setting.</value>
        public LnausFiles Files
        {
            get { return this._files; }
            set { this._files = value; }
        }
        /// <summary>
        /// Gets or sets the transformation settings.
        /// </summary>
        /// <value>The transformation settings.</value>
        public LnausResults Results
        {
            get { return this._results; }
            set { this._results = value; }
        }
        /// <summary>
        /// Gets or sets the stochastic modle setting.
        /// </summary>
        /// <value>The stochastic modle setting.</value>
        internal LnausStochastic StochModel
        {
            get { return this._stochModel; }
            set { this._stochModel = value; }
        }
        /// <summary>
        /// Gets or sets the standard deviation parameter setting.
        /// </summary>
        /// <value>The standard deviation parameter setting.</value>
        internal LnausStochastic.StdDevParameters StdDevParameters
        {
            // Reads and writes through the current stochastic model. After ParseOptionFile has
            // replaced that model, the values come from the newly parsed object.
            get { return this._stochModel.StdDevParam; }
            set { this._stochModel.StdDevParam = value; }
        }
        /// <summary>
        /// Gets or sets the sinking parameters setting.
        /// </summary>
        /// <value>The sinking parameters setting.</value>
        internal LnausStochastic.SinkingParameters SinkingParameters
        {
            get { return this._stochModel.SinkingParam; }
            set { this._stochModel.SinkingParam = value; }
        }
        /// <summary>
        /// Gets or sets the adjustment configuration setting.
        /// </summary>
        /// <value>The adjustment configuration setting.</value>
        public LnausAdjustment AdjustmentConfiguration
        {
            get { return this._adjustmentConfig; }
            set { this._adjustmentConfig = value; }
        }
        /// <summary>
        /// Gets or sets the adjustment configuration setting.
        /// </summary>
        /// <value>The adjustment configuration setting.</value>
        public LnausAdjustment.AdjSettings AdjustmentSettings
        {
            // Forwards to the settings inside the current adjustment configuration. Most methods
            // below read their option codes through this property, so it always follows whatever
            // object _adjustmentConfig holds at the time.
            get { return this._adjustmentConfig.AdjustmentSettings; }
            set { this._adjustmentConfig.AdjustmentSettings = value; }
        }
        internal LnausAdjustment.SurveyType SurveyApplication
        {
            get { return this._surveyType; }
            set { this._surveyType = value; }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Gets the name of the dataset.
        /// </summary>
        /// <returns></returns>
        public override string GetDatasetName()
        {
            return this._datasetName;
        }
        /// <summary>
        /// Sets the name of the dataset.
        /// </summary>
        /// <returns></returns>
        public override void SetDatasetName(string datasetName)
        {
            this._datasetName = datasetName;
        }

        /// <summary>
        /// Gets the positioning transformer.
        /// </summary>
        /// <returns></returns>
        public LnausTransformer GetTransformer()
        {
            return this._transformerLnaus;
        }
        /// <summary>
        /// Sets the default transformation settings.
        /// </summary>
        /// <returns></returns>
        public void SetTransformer(LnausTransformer transformer)
        {
            this._transformerLnaus = transformer;
        }

        /// <summary>
        /// Compares this instance to another LnAusSettings instance.
        /// </summary>
        public override int CompareTo(Object obj)
        {
            // Works as an equality test, not an ordering: it returns 0 only when every compared
            // group matches, and -1 in every other case, never a positive value. The groups are
            // checked in this order: option codes; topology file and control points; stochastic
            // values; rounding, instrument, pole and selection data; and last the output flags and
            // file paths. Any exception is logged and also gives -1, whether it comes from casting
            // a non-LnausSettings argument, from a null argument or from a null list.
            try
            {
            LnausSettings settings1 = this;
            // A cast of any other type throws InvalidCastException, which the catch at the end
            // turns into -1.
            LnausSettings settings2 = (LnausSettings)obj;

            if(settings1.SurveyApplication == settings2.SurveyApplication &&
                settings1.AdjustmentSettings.AdjustmentType == settings2.AdjustmentSettings.AdjustmentType &&
                settings1.AdjustmentSettings.SelectionType == settings2.AdjustmentSettings.SelectionType &&
                settings1.AdjustmentSettings.CorrInstrType == settings2.AdjustmentSettings.CorrInstrType &&
                settings1.AdjustmentSettings.CorrLevelPoleType == settings2.AdjustmentSettings.CorrLevelPoleType &&
                settings1.AdjustmentSettings.InterpolAltType == settings2.AdjustmentSettings.InterpolAltType &&
                settings1.AdjustmentSettings.SinkingType == settings2.AdjustmentSettings.SinkingType)
            {
                // The counts are compared before the element loops, so indexing settings2's lists
                // with settings1's indices stays in range.
                if (settings1.Files.TopologyFile == settings2.Files.TopologyFile &&
                    settings1.AdjustmentSettings.ControlPoints.Count == settings2.AdjustmentSettings.ControlPoints.Count &&
                    settings1.AdjustmentSettings.NumberOfFixedPoints == settings2.AdjustmentSettings.NumberOfFixedPoints)
                {
                    // Elements are matched by position, so two lists holding the same points in a
                    // different order count as different. Strings compare by value and Altitude by
                    // exact double equality.
                    for (int i = 0; i < settings1.AdjustmentSettings.ControlPoints.Count; i++)
                    {
                        if (settings1.AdjustmentSettings.ControlPoints[i].Nbident != settings2.AdjustmentSettings.ControlPoints[i].Nbident ||
                            settings1.AdjustmentSettings.ControlPoints[i].Number != settings2.AdjustmentSettings.ControlPoints[i].Number ||
                            settings1.AdjustmentSettings.ControlPoints[i].NbidentZ != settings2.AdjustmentSettings.ControlPoints[i].NbidentZ ||
                            settings1.AdjustmentSettings.ControlPoints[i].NumberZ != settings2.AdjustmentSettings.ControlPoints[i].NumberZ ||
                            settings1.AdjustmentSettings.ControlPoints[i].Altitude != settings2.AdjustmentSettings.ControlPoints[i].Altitude ||
                            settings1.AdjustmentSettings.ControlPoints[i].FixedPoint != settings2.AdjustmentSettings.ControlPoints[i].FixedPoint ||
                            settings1.AdjustmentSettings.ControlPoints[i].LineId != settings2.AdjustmentSettings.ControlPoints[i].LineId)
                        {
                            return -1;
                        }
                    }
                    // The doubles are compared exactly. A value parsed from text and one computed
                    // elsewhere match only if they produce the very same double.
                    if (settings1.StdDevParameters.StdDevLeveling == settings2.StdDevParameters.StdDevLeveling &&
                        settings1.StdDevParameters.StdDevLtop == settings2.StdDevParameters.StdDevLtop &&
                        settings1.SinkingParameters.SinkingPerSolidPos == settings2.SinkingParameters.SinkingPerSolidPos &&
                        settings1.SinkingParameters.SinkingPerAsphaltPos == settings2.SinkingParameters.SinkingPerAsphaltPos)
                    {
                        if (settings1.AdjustmentSettings.LimitPointIdent == settings2.AdjustmentSettings.LimitPointIdent &&
                            settings1.AdjustmentSettings.RoundingAlt == settings2.AdjustmentSettings.RoundingAlt &&
                            settings1.Files.LevelTestsFile == settings2.Files.LevelTestsFile &&
                            settings1.AdjustmentSettings.CorrInstruments.Count == settings2.AdjustmentSettings.CorrInstruments.Count &&
                            settings1.Files.CalibrLevelPoleFile == settings2.Files.CalibrLevelPoleFile &&
                            settings1.AdjustmentSettings.CalibrLevelPoles.Count == settings2.AdjustmentSettings.CalibrLevelPoles.Count &&
                            settings1.Files.MeasSelFile == settings2.Files.MeasSelFile &&
                            settings1.AdjustmentSettings.AcceptedMeas.Count == settings2.AdjustmentSettings.AcceptedMeas.Count)
                        {
                            // Instruments and level poles are also compared by position.
                            // Instrument names, pole names and the level-test time are not part of
                            // the check.
                            for (int i = 0; i < settings1.AdjustmentSettings.CorrInstruments.Count; i++)
                            {
                                if (settings1.AdjustmentSettings.CorrInstruments[i].InstrId != settings2.AdjustmentSettings.CorrInstruments[i].InstrId ||
                                    settings1.AdjustmentSettings.CorrInstruments[i].DateTimeOfStart != settings2.AdjustmentSettings.CorrInstruments[i].DateTimeOfStart ||
                                    settings1.AdjustmentSettings.CorrInstruments[i].DateTimeOfEnd != settings2.AdjustmentSettings.CorrInstruments[i].DateTimeOfEnd ||
                                    settings1.AdjustmentSettings.CorrInstruments[i].InstrTilt != settings2.AdjustmentSettings.CorrInstruments[i].InstrTilt)
                                {
                                    return -1;
                                }
                            }
                            for (int i = 0; i < settings1.AdjustmentSettings.CalibrLevelPoles.Count; i++)
                            {
                                if (settings1.AdjustmentSettings.CalibrLevelPoles[i].LevelPoleId != settings2.AdjustmentSettings.CalibrLevelPoles[i].LevelPoleId ||
                                    settings1.AdjustmentSettings.CalibrLevelPoles[i].Epoch != settings2.AdjustmentSettings.CalibrLevelPoles[i].Epoch ||
                                    settings1.AdjustmentSettings.CalibrLevelPoles[i].Scale != settings2.AdjustmentSettings.CalibrLevelPoles[i].Scale ||
                                    settings1.AdjustmentSettings.CalibrLevelPoles[i].Dilatation != settings2.AdjustmentSettings.CalibrLevelPoles[i].Dilatation ||
                                    settings1.AdjustmentSettings.CalibrLevelPoles[i].Offset != settings2.AdjustmentSettings.CalibrLevelPoles[i].Offset)
                                {
                                    return -1;
                                }
                            }
                            // Measures are compared on number, observation and both flags. Start
                            // and end points, kilometrage, direction, PosN and limit do not affect
                            // the result.
                            for (int i = 0; i < settings1.AdjustmentSettings.AcceptedMeas.Count; i++)
                            {
                                if (settings1.AdjustmentSettings.AcceptedMeas[i].Number != settings2.AdjustmentSettings.AcceptedMeas[i].Number ||
                                    settings1.AdjustmentSettings.AcceptedMeas[i].Observation != settings2.AdjustmentSettings.AcceptedMeas[i].Observation ||
                                    settings1.AdjustmentSettings.AcceptedMeas[i].Rejected != settings2.AdjustmentSettings.AcceptedMeas[i].Rejected ||
                                    settings1.AdjustmentSettings.AcceptedMeas[i].Accepted != settings2.AdjustmentSettings.AcceptedMeas[i].Accepted)
                                {
                                    return -1;
                                }
                            }
                            // The last group covers the report and plot choices, the auto-refresh
                            // flag, the language, the printing type and the remaining file paths.
                            // The interpolation file path, the dataset name and the calculation
                            // description are not compared.
                            if (settings1.Results.PlotInstrumentsAnalysis == settings2.Results.PlotInstrumentsAnalysis &&
                                settings1.Results.PlotLevelingAnalysis == settings2.Results.PlotLevelingAnalysis &&
                                settings1.Results.ReportFascicleFile == settings2.Results.ReportFascicleFile &&
                                settings1.Results.ReportProcessFile == settings2.Results.ReportProcessFile &&
                                settings1.Results.ReportProtocolFile == settings2.Results.ReportProtocolFile &&
                                settings1.AutoRefreshOpenFiles == settings2.AutoRefreshOpenFiles &&
                                settings1.AdjustmentSettings.Language == settings2.AdjustmentSettings.Language &&
                                settings1.AdjustmentSettings.PrintingType == settings2.AdjustmentSettings.PrintingType &&
                                settings1.Files.MeasSelFileLnaus == settings2.Files.MeasSelFileLnaus &&
                                settings1.Files.PlotFile == settings2.Files.PlotFile &&
                                settings1.Files.ProcessFile == settings2.Files.ProcessFile &&
                                settings1.Files.OptionFile == settings2.Files.OptionFile &&
                                settings1.Files.ResultFile == settings2.Files.ResultFile &&
                                settings1.Files.InputFile == settings2.Files.InputFile &&
                                settings1.Files.FascicleFile == settings2.Files.FascicleFile &&
                                settings1.Files.MeasureProtFile == settings2.Files.MeasureProtFile &&
                                settings1.Files.LtopMeasFile == settings2.Files.LtopMeasFile)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
            }
            catch (Exception e) {
                // The exception is logged with its stack trace instead of being rethrown, so
                // callers only ever see 0 or -1.
                Output.WriteError(true, e.Message, e.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // Yields the BEROP option text for the current adjustment type through
            // LnausAdjustment.ToString. That call throws when the type lies outside the option
            // list.
            return ("" + AdjustmentConfiguration.ToString()); 
        }

        /// <summary>
        /// Gets the type of the transformer.
        /// </summary>
        /// <returns></returns>
        public override Type GetTransformerType()
        {
            return typeof(LnausTransformer);
        }

        /// <summary>
        /// Parses the option file.
        /// </summary>
        /// <param name="optFile">The opt file.</param>
        public bool ParseOptionFile(string optFile, bool showErrorMsg)
        {
            // Reads a keyword option file line by line into fresh adjustment, file and stochastic
            // objects, and returns false only when an exception was caught. With showErrorMsg
            // false, bad values are logged as warnings and parsing goes on. With it true, the
            // first bad or missing value throws from WriteMessage and lands in the catch below,
            // which shows a message box and stops the parse. The objects are then left partly
            // filled.
            FileStream fs = null;
            StreamReader sr = null;		
            bool errorOccurred = false;

            // A missing file returns false at once, before any field is replaced, so the current
            // state stays as it was.
            if (!File.Exists(optFile))
                return false;

            try
            {
                // The file is opened read-only with FileShare.ReadWrite, so the parse also
                // succeeds while another handle has it open. Encoding.Default matches the writer
                // methods below, so text they write reads back with the same code page.
                fs = new FileStream(optFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs, System.Text.Encoding.Default);
                // All three objects are replaced before reading. A key absent from the file
                // therefore falls back to the constructor default rather than keeping the previous
                // value.
                _adjustmentConfig = new LnausAdjustment();
                _files = new LnausFiles();
                _stochModel = new LnausStochastic();
                // Local alias: assignments through settings go straight into the new adjustment
                // configuration created just above.
                LnausAdjustment.AdjSettings settings = _adjustmentConfig.AdjustmentSettings;
                // The path is stored as given, relative or absolute. UpdateProjPath and
                // CheckPathOfInputFiles later rebase it from this value.
                _files.OptionFile = optFile;

                // Peek returns -1 only at the end of the stream, so ReadLine inside the loop
                // always has a line to return.
                while (sr.Peek() > -1)
                {
                    // Padding to 30 characters keeps the fixed Substring calls below in range for
                    // short or blank lines; a blank line becomes 30 spaces and matches no key.
                    // Keys are matched as fixed-length prefixes, so a line starting with LOGX is
                    // taken as LOG. A new key that begins with an existing one must therefore be
                    // tested before it.
                    string line = sr.ReadLine().PadRight(30);
                    //   LANGUAGE
                    if (line.Substring(0, 8).CompareTo("LANGUAGE") == 0)
                    {
                        // Only GER is recognised by its text. Any other value goes through
                        // GetOptionNumber, which reads the single character at column 20.
                        if (line.Substring(20, 3).CompareTo("GER") == 0)
                            settings.Language = (int)LnausAdjustment.AdjustmentLanguage.GER;
                        else if (GetOptionNumber(line, 20, showErrorMsg, "LANGUAGE") > 0)
                            settings.Language = (int)LnausAdjustment.AdjustmentLanguage.Undefined;
                    }
                    //   BEROP
                    else if (line.Substring(0, 5).CompareTo("BEROP") == 0)
                    {
                        // The option number is the single character at column 20, so a two-digit
                        // value such as 12 reads as 1. SetOutputFlags must run after the
                        // assignment, because it looks up the XML option entry for the new
                        // adjustment type.
                        settings.AdjustmentType = GetOptionNumber(line, 20, showErrorMsg, "BEROP");
                        SetOutputFlags();
                    }
                    //   PRIOP
                    else if (line.Substring(0, 5).CompareTo("PRIOP") == 0)
                        settings.PrintingType = GetOptionNumber(line, 20, showErrorMsg, "PRIOP");
                    //   HOEOP
                    else if (line.Substring(0, 5).CompareTo("HOEOP") == 0)
                        settings.InterpolAltType = GetOptionNumber(line, 20, showErrorMsg, "HOEOP");
                    //   INFILE
                    else if (line.Substring(0, 6).CompareTo("INFILE") == 0)
                        _files.InputFile = GetFile(line, 20, optFile);
                    //   MPROT
                    else if (line.Substring(0, 5).CompareTo("MPROT") == 0)
                    {
                        // MPROT, FASZ, LOG, PLOTF, LTOPM, RESF and DATF replace the default name
                        // only when a value is present. INFILE, EKONST, STF, IKONST and ISEL take
                        // an empty string when their value is blank.
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.MeasureProtFile = GetFile(line, 20, optFile);
                    }
                    //   EKONST
                    else if (line.Substring(0, 6).CompareTo("EKONST") == 0)
                        _files.CalibrLevelPoleFile = GetFile(line, 20, optFile);
                    //   STF
                    else if (line.Substring(0, 3).CompareTo("STF") == 0)
                        _files.TopologyFile = GetFile(line, 20, optFile);
                    //   FASZ
                    else if (line.Substring(0, 4).CompareTo("FASZ") == 0)
                    {
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.FascicleFile = GetFile(line, 20, optFile);
                    }
                    //   LOG
                    else if (line.Substring(0, 3).CompareTo("LOG") == 0)
                    {
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.ProcessFile = GetFile(line, 20, optFile);
                    }
                    //   PLOTF
                    else if (line.Substring(0, 5).CompareTo("PLOTF") == 0)
                    {
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.PlotFile = GetFile(line, 20, optFile);
                    }
                    //   LTOPM
                    else if (line.Substring(0, 5).CompareTo("LTOPM") == 0)
                    {
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.LtopMeasFile = GetFile(line, 20, optFile);
                    }
                    //   RESF
                    else if (line.Substring(0, 4).CompareTo("RESF") == 0)
                    {
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.ResultFile = GetFile(line, 20, optFile);
                    }
                    //   DATF
                    else if (line.Substring(0, 4).CompareTo("DATF") == 0)
                    {
                        if (GetFile(line, 20, optFile).Length > 0)
                            _files.InterpolFile = GetFile(line, 20, optFile);
                    }
                    //   IKONST
                    else if (line.Substring(0, 6).CompareTo("IKONST") == 0)
                        _files.LevelTestsFile = GetFile(line, 20, optFile);
                    //   ISEL
                    else if (line.Substring(0, 4).CompareTo("ISEL") == 0)
                    {
                        // MeasSelFile takes the FASZ path when Output.FileIsNotEmpty accepts
                        // FascicleFile, and the ISEL path otherwise. At this point FascicleFile
                        // holds what an earlier FASZ line set, or the constructor default
                        // lnaus.fas if FASZ comes later or is missing, so the order of lines in
                        // the file matters.
                        _files.MeasSelFileLnaus = GetFile(line, 20, optFile);
                        if (Output.FileIsNotEmpty(this._files.FascicleFile))
                            this._files.MeasSelFile = this._files.FascicleFile;
                        else this._files.MeasSelFile = this._files.MeasSelFileLnaus;
                    }
                    //   KMGRZ
                    else if (line.Substring(0, 5).CompareTo("KMGRZ") == 0)
                    {
                        double val;
                        // double.TryParse takes the rest of the line, padding included. Its
                        // default number styles allow trailing white space, and it uses the
                        // current culture, as WriteOptionFile does. A failed parse keeps the
                        // default of 10.0 and reports the key as missing input.
                        if (double.TryParse(line.Substring(20), out val))
                            settings.LimitPointIdent = val;
                        else WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, "KMGRZ");
                    }
                    //   IRUND
                    else if (line.Substring(0, 5).CompareTo("IRUND") == 0)
                    {
                        int val;
                        // When the value does not parse as an integer, IRUND keeps the
                        // constructor's rounding: 3 or 4, depending on the last stored survey
                        // type.
                        if (int.TryParse(line.Substring(20), out val))
                            settings.RoundingAlt = val;
                        else WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, "IRUND");
                    }
                    //   LATK
                    else if (line.Substring(0, 4).CompareTo("LATK") == 0)
                        settings.CorrLevelPoleType = GetOptionNumber(line, 20, showErrorMsg, "LATK");
                    //   OPTZ
                    else if (line.Substring(0, 4).CompareTo("OPTZ") == 0)
                        settings.CorrInstrType = GetOptionNumber(line, 20, showErrorMsg, "OPTZ");
                    //   MFAPRI
                    else if (line.Substring(0, 6).CompareTo("MFAPRI") == 0)
                    {
                        // MFAPRI, MFLTOP, MSIUP and MSIAUP write into the new stochastic model.
                        // When a value fails to parse, the default 0.0045, 0.1, -9.0 or -12.0
                        // remains.
                        double val;
                        if (double.TryParse(line.Substring(20), out val))
                            _stochModel.StdDevParam.StdDevLeveling = val;
                        else WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, "MFAPRI");
                    }
                    //   SINK
                    else if (line.Substring(0, 4).CompareTo("SINK") == 0)
                        settings.SinkingType = GetOptionNumber(line, 20, showErrorMsg, "SINK");
                    //   IOPSEL
                    else if (line.Substring(0, 6).CompareTo("IOPSEL") == 0)
                        settings.SelectionType = GetOptionNumber(line, 20, showErrorMsg, "IOPSEL");
                    //   MFLTOP
                    else if (line.Substring(0, 6).CompareTo("MFLTOP") == 0)
                    {
                        double val;
                        if (double.TryParse(line.Substring(20), out val))
                            _stochModel.StdDevParam.StdDevLtop = val;
                        else WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, "MFLTOP");
                    }
                    //   MSIUP
                    else if (line.Substring(0, 5).CompareTo("MSIUP") == 0)
                    {
                        double val;
                        if (double.TryParse(line.Substring(20), out val))
                            _stochModel.SinkingParam.SinkingPerSolidPos = val;
                        else WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, "MSIUP");
                    }
                    //   MSIAUP
                    else if (line.Substring(0, 6).CompareTo("MSIAUP") == 0)
                    {
                        double val;
                        if (double.TryParse(line.Substring(20), out val))
                            _stochModel.SinkingParam.SinkingPerAsphaltPos = val;
                        else WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, "MSIAUP");
                    }		
                }
                // Derived after the loop, so it uses the final adjustment type; when BEROP appears
                // more than once, the last line wins.
                _surveyType = GetSurveyType(settings);
            }
            catch (Exception e)
            {
                // Reached both by I/O errors and by the exceptions WriteMessage throws when
                // showErrorMsg is true. The message is logged, then shown in a warning box
                // together with the main_msgError resource entry.
                Output.WriteError(true, e.Message, e.StackTrace);
                Output.ShowMessageBox(null,
                    new string[] { e.Message, "main_msgError" },
                    new ResourceManager[] { MainWindowBase.LangWinResx },
                    new CultureInfo[] { null, new CultureInfo(MainForm.LangId, true) },
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errorOccurred = true;
            }
            finally
            {
                // The reader and then the stream are closed on every path, including after an
                // exception.
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }

            return !errorOccurred;
        }
        /// <summary>
        /// Parses the option file.
        /// </summary>
        /// <param name="optFile">The opt file.</param>
        public bool ParseOptionFile(string optFile)
        {
            // Parses without interactive errors: bad values are only logged as warnings and
            // parsing continues.
            return ParseOptionFile(optFile, false);
        }
        /// <summary>
        /// Check mandatory options defined in 'lnaus.OPT'.
        /// </summary>
        /// <returns></returns>
        public bool CheckMandatoryOptions()
        {
            // Checks that the input files the current options need actually exist, and returns
            // false at the first one that is missing. Each failed check calls the one-argument
            // WriteMessageInputMissingError, which throws. Later checks are therefore skipped, and
            // only one message box appears, naming the missing key.
            bool errorOccurred = false;
            LnausSettings settings = this;
            try
            {
                // File.Exists returns false for null or empty paths, so an unset input file fails
                // this check too.
                if (!File.Exists(settings.Files.InputFile))    // error
                    WriteMessageInputMissingError("INFILE");

                // The calibration file is required only when pole correction is on and neither it
                // nor the file from ParametersWindow.GetInstrumentsFilePath exists. Either file
                // alone satisfies the check.
                if ((settings.AdjustmentSettings.CorrLevelPoleType > 0) &&
                    (!File.Exists(settings.Files.CalibrLevelPoleFile)) &&
                    (!File.Exists(ParametersWindow.GetInstrumentsFilePath())))
                    WriteMessageInputMissingError("EKONST");

                if (!File.Exists(settings.Files.TopologyFile))    // error
                    WriteMessageInputMissingError("STF");

                // The log only needs a non-blank name; it does not have to exist. A null
                // ProcessFile throws from Trim and reaches the same catch.
                if (settings.Files.ProcessFile.Trim().Length == 0)
                    WriteMessageInputMissingError("LOG");

                // Value 3 is AdjustmentInterpolAlt.Def_ImpInterFile. No other height mode requires
                // an interpolation file here.
                if ((settings.AdjustmentSettings.InterpolAltType == 3) &&
                    (!File.Exists(settings.Files.InterpolFile)))        // error
                    WriteMessageInputMissingError("DATF");

                if ((settings.AdjustmentSettings.CorrInstrType > 0) &&
                    (!File.Exists(settings.Files.LevelTestsFile)))      // error
                    WriteMessageInputMissingError("IKONST");

                // This checks MeasSelFile, which ParseOptionFile may have pointed at the FASZ
                // file, not the raw ISEL path.
                if ((settings.AdjustmentSettings.SelectionType > 0) &&
                    (!File.Exists(settings.Files.MeasSelFile)))         // error
                    WriteMessageInputMissingError("ISEL");
            }
            catch (Exception e)
            {
                Output.WriteError(true, e.Message, e.StackTrace);
                Output.ShowMessageBox(null,
                    new string[] { e.Message, "main_msgError" },
                    new ResourceManager[] { MainWindowBase.LangWinResx },
                    new CultureInfo[] { null, new CultureInfo(MainForm.LangId, true) },
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errorOccurred = true;
            }
            return !errorOccurred;
        }

        /// <summary>
        /// Write option file.
        /// </summary>
        /// <param name="optFile">The option file.</param>
        /// <param name="files">The files.</param>
        public bool WriteOptionFile(string optFile, LnausFiles files, bool absolutePaths)
        {
            // Writes the settings in the layout ParseOptionFile reads: each key is padded to 20
            // characters, so its value starts at column 20. File paths come from the files
            // argument; option codes and numbers come from this instance. If anything throws, the
            // error is logged and false is returned. FileMode.Create has already truncated the
            // file by then, so the lines written before the failure remain and the rest are
            // missing.
            FileStream fs = null;
            StreamWriter sw = null;
            bool errorOccurred = false;

            try
            {
                fs = new FileStream(optFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                sw = new StreamWriter(fs, System.Text.Encoding.Default);

                int berOp = AdjustmentSettings.AdjustmentType;
                int priOp = AdjustmentSettings.PrintingType;
                int holOp = AdjustmentSettings.InterpolAltType;
                string infile = files.InputFile;
                string mProt = files.MeasureProtFile;
                string ekonst = files.CalibrLevelPoleFile;
                string stf = files.TopologyFile;
                string fasz = files.FascicleFile;
                string log = files.ProcessFile;
                string plotf = files.PlotFile;
                string ltopm = files.LtopMeasFile;
                string resf = files.ResultFile;
                string datf = files.InterpolFile;
                string ikonst = files.LevelTestsFile;
                string isel = files.MeasSelFileLnaus;
                double kmGrz = AdjustmentSettings.LimitPointIdent;
                int iRund = AdjustmentSettings.RoundingAlt;
                int latk = AdjustmentSettings.CorrLevelPoleType;
                int optZ = AdjustmentSettings.CorrInstrType;
                double mfaPri = StdDevParameters.StdDevLeveling;
                int sink = AdjustmentSettings.SinkingType;
                int iOpSel = AdjustmentSettings.SelectionType;
                double mfLtop = StdDevParameters.StdDevLtop;
                double mSiUp = SinkingParameters.SinkingPerSolidPos;
                double mSiaUp = SinkingParameters.SinkingPerAsphaltPos;
                string tmpStr = null;

                // LANGUAGE is always written as GER, whatever the Language setting holds.
                sw.WriteLine("LANGUAGE".PadRight(20) + "GER");
                // Coded options are written as the text found at their index in the LnausOptions
                // lists. An index outside a list throws ArgumentOutOfRangeException and ends the
                // write.
                tmpStr = LnausOptions.BEROP.ElementAt<string>(berOp);
                sw.WriteLine("BEROP".PadRight(20) + tmpStr);
                // AdjustmentPrint starts at 1 (Endless), so PrintingType 3 selects element 2 of
                // the PRIOP list.
                tmpStr = LnausOptions.PRIOP.ElementAt<string>(priOp - 1);
                sw.WriteLine("PRIOP".PadRight(20) + tmpStr);
                tmpStr = LnausOptions.HOEOP.ElementAt<string>(holOp);
                sw.WriteLine("HOEOP".PadRight(20) + tmpStr);
                // With absolutePaths false, only the file name is written, and ParseOptionFile
                // later resolves it against the option file's own folder through GetFile. For
                // example, C:\proj\lnaus.inp is written as lnaus.inp.
                if (absolutePaths)
                    sw.WriteLine("INFILE".PadRight(20) + infile);
                else sw.WriteLine("INFILE".PadRight(20) + Path.GetFileName(infile));
                if (absolutePaths)
                    sw.WriteLine("MPROT".PadRight(20) + mProt);
                else sw.WriteLine("MPROT".PadRight(20) + Path.GetFileName(mProt));
                if (absolutePaths)
                    sw.WriteLine("EKONST".PadRight(20) + ekonst);
                else sw.WriteLine("EKONST".PadRight(20) + Path.GetFileName(ekonst));
                if (absolutePaths)
                    sw.WriteLine("STF".PadRight(20) + stf);
                else sw.WriteLine("STF".PadRight(20) + Path.GetFileName(stf));
                if (absolutePaths)
                    sw.WriteLine("FASZ".PadRight(20) + fasz);
                else sw.WriteLine("FASZ".PadRight(20) + Path.GetFileName(fasz));
                if (absolutePaths)
                    sw.WriteLine("LOG".PadRight(20) + log);
                else sw.WriteLine("LOG".PadRight(20) + Path.GetFileName(log));
                if (absolutePaths)
                    sw.WriteLine("PLOTF".PadRight(20) + plotf);
                else sw.WriteLine("PLOTF".PadRight(20) + Path.GetFileName(plotf));
                if (absolutePaths)
                    sw.WriteLine("LTOPM".PadRight(20) + ltopm);
                else sw.WriteLine("LTOPM".PadRight(20) + Path.GetFileName(ltopm));
                if (absolutePaths)
                    sw.WriteLine("RESF".PadRight(20) + resf);
                else sw.WriteLine("RESF".PadRight(20) + Path.GetFileName(resf));
                if (absolutePaths)
                sw.WriteLine("DATF".PadRight(20) + datf);
                else sw.WriteLine("DATF".PadRight(20) + Path.GetFileName(datf));
                if (absolutePaths)
                    sw.WriteLine("IKONST".PadRight(20) + ikonst);
                else sw.WriteLine("IKONST".PadRight(20) + Path.GetFileName(ikonst));
                // ISEL is written from MeasSelFileLnaus, not from MeasSelFile, so a selection
                // redirected to the FASZ file is not written back as ISEL.
                if (absolutePaths)
                    sw.WriteLine("ISEL".PadRight(20) + isel);
                else sw.WriteLine("ISEL".PadRight(20) + Path.GetFileName(isel));
                // The format 0. writes no decimals and rounds the value: 10.0 becomes 10 and 10.6
                // becomes 11. Formatting uses the current culture, as the parser does.
                sw.WriteLine("KMGRZ".PadRight(20) + kmGrz.ToString("0."));
                sw.WriteLine("IRUND".PadRight(20) + iRund.ToString());
                tmpStr = LnausOptions.LATK.ElementAt<string>(latk);
                sw.WriteLine("LATK".PadRight(20) + tmpStr);
                tmpStr = LnausOptions.OPTZ.ElementAt<string>(optZ);
                sw.WriteLine("OPTZ".PadRight(20) + tmpStr);
                // MFAPRI gets four decimals, MFLTOP one and the sinking values none, so the
                // defaults appear as 0.0045, 0.1, -9 and -12.
                sw.WriteLine("MFAPRI".PadRight(20) + mfaPri.ToString("0.0000"));
                tmpStr = LnausOptions.SINK.ElementAt<string>(sink);
                sw.WriteLine("SINK".PadRight(20) + tmpStr);
                tmpStr = LnausOptions.IOPSEL.ElementAt<string>(iOpSel);
                sw.WriteLine("IOPSEL".PadRight(20) + tmpStr);
                sw.WriteLine("MFLTOP".PadRight(20) + mfLtop.ToString("0.0"));
                sw.WriteLine("MSIUP".PadRight(20) + mSiUp.ToString("0."));
                sw.WriteLine("MSIAUP".PadRight(20) + mSiaUp.ToString("0."));
            }
            catch (Exception e)
            {
                Output.WriteError(true, e.Message, e.StackTrace);
                errorOccurred = true;
            }
            finally
            {
                // The writer is closed first, so its buffered text is flushed into the stream
                // while the stream is still open.
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }
            return !errorOccurred;
        }

        /// <summary>
        /// Returns the trimmed value of a cell inside a grid.
        /// </summary>
        internal string GetValueFromGrid(SourceGrid.Grid grid, string paramName, int colParam, int colValue)
        {
            // Returns the value cell of the first row whose parameter cell equals paramName
            // exactly, scanning from the first non-fixed row. Null arguments give null. An
            // out-of-range column, or no matching row, gives the text <No definition found>. A
            // matching row whose value is null also gives null, so callers must handle both null
            // and that text.
            string foundStr = "<No definition found>";

            if (null == grid || null == paramName)
                return null;
            if (colParam >= grid.Columns.Count || colValue >= grid.Columns.Count)
                return foundStr;

            for (int i = grid.FixedRows; i < grid.Rows.Count; i++)
            {
                if (grid[i, colParam].Value.ToString() == paramName)
                {
                    if (null != grid[i, colValue].Value)
                    {
                        foundStr = grid[i, colValue].Value.ToString();
                        break;
                    }
                    else
                    {
                        foundStr = null;
                        break;
                    }
                }
            }
            return foundStr;
        }
        /// <summary>
        /// Returns the survey type regarding the current adjustment setting.
        /// </summary>
        internal static LnausAdjustment.SurveyType GetSurveyType(LnausAdjustment.AdjSettings settings)
        {
            // Maps the adjustment type to a survey kind. The values 5 and 6, which are
            // AdjustmentOutput.INGV_DH and INGV_DHM, give EngineeringSurvey; 0 gives Undefined;
            // any other value gives NationalSurvey. For example, the national default LN_Default
            // (2) yields NationalSurvey.
            LnausAdjustment.SurveyType surveyType;

            if (settings.AdjustmentType == 5 || settings.AdjustmentType == 6)
                surveyType = LnausAdjustment.SurveyType.EngineeringSurvey;
            else if (settings.AdjustmentType != 0)
                surveyType = LnausAdjustment.SurveyType.NationalSurvey;
            else surveyType = LnausAdjustment.SurveyType.Undefined;

            return surveyType;
        }
        /// <summary>
        /// Updates the open option file window regarding the current calculation settings.
        /// </summary>
        internal void UpdateOptionFileWindow(MainForm window, LnausSettings settings)
        {
            // Writes the current option values into column 2 of the open option grid, matching
            // each row by the key in its column 1. The values come from this instance; the
            // settings argument only supplies the auto-refresh switch. Keys without a case below,
            // such as INFILE, LOG or RESF, leave tmpStr null, so their rows stay untouched.
            if (null != window.GridOptionFileWindow && settings.AutoRefreshOpenFiles)
            {
                SourceGrid.Grid grid = window.GridOptionFileWindow.Grid;

                int berOp = AdjustmentSettings.AdjustmentType;
                int priOp = AdjustmentSettings.PrintingType;
                int holOp = AdjustmentSettings.InterpolAltType;
                string infile = Files.InputFile;
                string mProt = Files.MeasureProtFile;
                string ekonst = Files.CalibrLevelPoleFile;
                string stf = Files.TopologyFile;
                string fasz = Files.FascicleFile;
                string log = Files.ProcessFile;
                string plotf = Files.PlotFile;
                string ltopm = Files.LtopMeasFile;
                string resf = Files.ResultFile;
                string datf = Files.InterpolFile;
                string ikonst = Files.LevelTestsFile;
                string isel = Files.MeasSelFile;
                double kmGrz = AdjustmentSettings.LimitPointIdent;
                int iRund = AdjustmentSettings.RoundingAlt;
                int latk = AdjustmentSettings.CorrLevelPoleType;
                int optZ = AdjustmentSettings.CorrInstrType;
                double mfaPri = StdDevParameters.StdDevLeveling;
                int sink = AdjustmentSettings.SinkingType;
                int iOpSel = AdjustmentSettings.SelectionType;
                double mfLtop = StdDevParameters.StdDevLtop;
                double mSiUp = SinkingParameters.SinkingPerSolidPos;
                double mSiaUp = SinkingParameters.SinkingPerAsphaltPos;
                string tmpStr = null;

                // Rows start after the fixed header rows. tmpStr is reset to null at the end of
                // each pass, so a value from one row never carries into the next.
                for (int i = grid.FixedRows; i < grid.Rows.Count; i++)
                {
                    switch ((grid[i, 1].Value).ToString())
                    {
                        case "GER":
                            // continue skips straight to the next row, past the write and the
                            // reset; tmpStr is still null at this point.
                            continue;
                        case "BEROP":
                            tmpStr = LnausOptions.BEROP.ElementAt<string>(berOp);
                            break;
                        case "PRIOP":
                            // Same offset of one as in WriteOptionFile, because printing types
                            // start at 1.
                            tmpStr = LnausOptions.PRIOP.ElementAt<string>(priOp - 1);
                            break;
                        case "HOEOP":
                            tmpStr = LnausOptions.HOEOP.ElementAt<string>(holOp);
                            break;
                        case "EKONST":
                            tmpStr = Path.GetFileName(ekonst);
                            break;
                        case "STF":
                            tmpStr = Path.GetFileName(stf);
                            break;
                        case "DATF":
                            // The interpolation file row is updated only for height modes 1 and 3
                            // (Prov_ExpInterFile and Def_ImpInterFile). The text after the last
                            // backslash is the file name, so C:\proj\lnaus.int gives lnaus.int.
                            if (holOp != 1 && holOp != 3) continue;
                            tmpStr = datf.Substring(datf.LastIndexOf('\\') + 1);
                            break;
                        case "IKONST":
                            tmpStr = Path.GetFileName(ikonst);
                            break;
                        case "ISEL":
                            // Only a selection path ending exactly in .sel, with the case as
                            // written, is shown. A path redirected to lnaus.fas, for example,
                            // leaves the row as it is.
                            if (!isel.EndsWith(".sel")) continue;
                            tmpStr = Path.GetFileName(isel);
                            break;
                        case "KMGRZ":
                            // Numbers use the default ToString here, unlike the fixed formats in
                            // WriteOptionFile. A KMGRZ of 10.6 appears as 10.6 in the grid but is
                            // written to the file as 11.
                            tmpStr = kmGrz.ToString();
                            break;
                        case "IRUND":
                            tmpStr = iRund.ToString();
                            break;
                        case "LATK":
                            tmpStr = LnausOptions.LATK.ElementAt<string>(latk);
                            break;
                        case "OPTZ":
                            tmpStr = LnausOptions.OPTZ.ElementAt<string>(optZ);
                            break;
                        case "MFAPRI":
                            tmpStr = mfaPri.ToString();
                            break;
                        case "SINK":
                            tmpStr = LnausOptions.SINK.ElementAt<string>(sink);
                            break;
                        case "IOPSEL":
                            tmpStr = LnausOptions.IOPSEL.ElementAt<string>(iOpSel);
                            break;
                        case "MFLTOP":
                            tmpStr = mfLtop.ToString();
                            break;
                        case "MSIUP":
                            tmpStr = mSiUp.ToString();
                            break;
                        case "MSIAUP":
                            tmpStr = mSiaUp.ToString();
                            break;
                    }
                    if (null != tmpStr)
                    {
                        // The cell is assigned only when its text differs, so rows that already
                        // match are not rewritten.
                        if ((grid[i, 2].Value).ToString() != tmpStr)
                            grid[i, 2].Value = tmpStr;
                    }
                    tmpStr = null;
                }
            }
        }
        /// <summary>
        /// Updates the open topology file window regarding the current calculation settings.
        /// </summary>
        internal void UpdateTopologyFileWindow(MainForm window, LnausSettings settings)
        {
            // Copies each control point's altitude into column 4 of the open topology grid. Only
            // rows whose column 2 text starts with one of the listed three-character codes are
            // considered. The identifier in their column 1 is compared with the point's
            // Identifier.
            if (null != window.GridTopologyFileWindow && settings.AutoRefreshOpenFiles)
            {
                SourceGrid.Grid grid = window.GridTopologyFileWindow.Grid;
                string[] keys = new string[] { 
                "T0V", "T0H", "T1V", "T2V", "T3V", "T3H", "T4V", "T4H", "T5V", "T5H", "H1H", "H1V", "H2V", "H2H", "H3H", "H4V", "H4H", "H5V", "D1V", "D1H", "D2V", "D2H", "D3V", "D3H" };
                // Searching resumes after the last matched row, so the points must appear in the
                // grid in the same order as in ControlPoints. A point that is not found leaves the
                // start row unchanged; a point whose row lies above the current start row is not
                // found at all.
                int startRowForSearch = grid.FixedRows;

                for (int i = 0; i < this.AdjustmentSettings.ControlPoints.Count; i++)
                {
                    string computedPointId = this.AdjustmentSettings.ControlPoints[i].Identifier;
                    double computedPointAlt = this.AdjustmentSettings.ControlPoints[i].Altitude;
                    for (int j = startRowForSearch; j < grid.Rows.Count; j++)
                    {
                        // Texts shorter than three characters are skipped, which keeps
                        // Substring(0, 3) in range.
                        if (((grid[j, 2].Value).ToString()).Length >= 3)
                        {
                            if (keys.Contains((grid[j, 2].Value).ToString().Substring(0, 3)))
                            {
                                // When the identifier cell holds several space-separated parts,
                                // the first and last are joined: AB 12 becomes AB12, and A X 7
                                // becomes A7. Extra spaces only add empty middle parts, so AB  12
                                // still gives AB12, the same form as Identifier.
                                string[] onewayPlusDeflPointId = ((grid[j, 1].Value).ToString()).Split(new char[] { ' ' });
                                //  decides if deflection point shall be requested:
                                string onewayPointId = onewayPlusDeflPointId.Length > 1 ?
                                    onewayPlusDeflPointId[0] + onewayPlusDeflPointId[onewayPlusDeflPointId.Length - 1] : onewayPlusDeflPointId[0];
                                // The cell value is unboxed as double, so column 4 must hold a
                                // boxed double or the cast throws.
                                double tmpAlt = (double)grid[j, 4].Value;
                                if (onewayPointId == computedPointId)
                                {
                                    if (computedPointAlt != tmpAlt)
                                        grid[j, 4].Value = computedPointAlt;
                                    // Each point updates at most one row: the first match found
                                    // from the start row onward.
                                    startRowForSearch = j + 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        internal void UpdateLevelTestsFileWindow(MainForm window, LnausSettings settings)
        {
            if (null != window.GridLevelTestsFileWindow && settings.AutoRefreshOpenFiles)
            {
            }
        }
        /// <summary>
        /// Updates the selection file regarding the current selected measures.
        /// </summary>
        internal bool UpdateMeasSelFile(string projPathInp, ref string measSelFile)
        {
            // Overwrites the file named by measSelFile with the number of each accepted measure,
            // one per line, in list order; the Rejected flag is not consulted here. A null
            // AcceptedMeas list throws in the loop; the error is logged and false is returned.
            FileStream fs = null;
            StreamWriter sw = null;
            bool errorOccurred = false;

            try
            {
                fs = new FileStream(measSelFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                sw = new StreamWriter(fs, System.Text.Encoding.Default);

                foreach (LnausAdjustment.AdjSettings.AcceptedMeasures measure in AdjustmentSettings.AcceptedMeas)
                {
                    if (measure.Accepted)
                        sw.WriteLine(measure.Number);
                }
            }
            catch (Exception e)
            {
                Output.WriteError(true, e.Message, e.StackTrace);
                errorOccurred = true;
            }
            finally
            {
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }

            return !errorOccurred;
        }
        /// <summary>
        /// Updates the calibration file of level poles regarding the defined values.
        /// </summary>
        /// <param name="files">The option file object.</param>
        internal bool UpdateCalibrFileLevelPoles(LnausFiles files)
        {
            // Writes a header holding the epoch of the first pole, or 0 when there are no poles.
            // It then writes one line per pole: the pole id followed by scale, dilatation and
            // offset. Errors are logged and give false.
            FileStream fs = null;
            StreamWriter sw = null;
            bool errorOccurred = false;
            string path = files.CalibrLevelPoleFile;

            if (Output.FileIsNotEmpty(path))
                return false;

            try
            {
                fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                sw = new StreamWriter(fs, System.Text.Encoding.Default);
                double epoch = AdjustmentSettings.CalibrLevelPoles.Count > 0 ? AdjustmentSettings.CalibrLevelPoles[0].Epoch : 0;
                sw.WriteLine("LN: MIREN-EICHWERTE FUER EPOCHE: " + epoch.ToString());

                foreach (LnausAdjustment.AdjSettings.CalibrLevelPole Lt in AdjustmentSettings.CalibrLevelPoles)
                {
                    // Each value is first turned into a string with two decimals. Because a string
                    // ignores the #####.00 format, only the width of 8 applies, padding on the
                    // left: a scale of 1.5 gives "    1.50" and an offset of -0.3 gives "
                    // -0.30".
                    string scale = String.Format("{0,8:#####.00}", Lt.Scale.ToString("0.00"));
                    string dilat = String.Format("{0,8:#####.00}", Lt.Dilatation.ToString("0.00"));
                    string offset = String.Format("{0,8:#####.00}", Lt.Offset.ToString("0.00"));
                    // The id is not padded, so an id of 12 with a scale of 1.5 starts the line as
                    // "12    1.50", the fields following the id directly.
                    string line = Lt.LevelPoleId.ToString() + scale + dilat + offset;
                    sw.WriteLine(line);
                }
            }
            catch (Exception e)
            {
                Output.WriteError(true, e.Message, e.StackTrace);
                errorOccurred = true;
            }
            finally
            {
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }

            return !errorOccurred;
        }
        /// <summary>
        /// (Re)defines file path of the temporary input files.
        /// </summary>
        internal void UpdateProjPath(string projPath)
        {
            // Moves six file paths into projPath while keeping their file names: option, topology,
            // calibration, level-test, selection and interpolation. Null or empty paths stay as
            // they are, and a null projPath changes nothing. For example, D:\old\lnaus.stf with
            // projPath E:\new becomes E:\new\lnaus.stf. The ISEL path, input and output paths are
            // left alone.
            if (projPath == null)
                return;
            if (Files.OptionFile != null && Files.OptionFile.Length > 0)
                Files.OptionFile = Path.Combine(projPath, Path.GetFileName(Files.OptionFile));
            if (Files.TopologyFile != null && Files.TopologyFile.Length > 0)
                Files.TopologyFile = Path.Combine(projPath, Path.GetFileName(Files.TopologyFile));
            if (Files.CalibrLevelPoleFile != null && Files.CalibrLevelPoleFile.Length > 0)
                Files.CalibrLevelPoleFile = Path.Combine(projPath, Path.GetFileName(Files.CalibrLevelPoleFile));
            if (Files.LevelTestsFile != null && Files.LevelTestsFile.Length > 0)
                Files.LevelTestsFile = Path.Combine(projPath, Path.GetFileName(Files.LevelTestsFile));
            if (Files.MeasSelFile != null && Files.MeasSelFile.Length > 0)
                Files.MeasSelFile = Path.Combine(projPath, Path.GetFileName(Files.MeasSelFile));
            if (Files.InterpolFile != null && Files.InterpolFile.Length > 0)
                Files.InterpolFile = Path.Combine(projPath, Path.GetFileName(Files.InterpolFile));
        }
        /// <summary>
        /// returns the project path
        /// </summary>
        internal void UpdateProjPath(MainForm window)
        {
            // Uses the folder of the file shown in the option grid window; with no such window the
            // path is null and nothing is rebased.
            this.UpdateProjPath(GetProjectPath(window));
        }
        /// <summary>
        /// returns the project path
        /// </summary>
        internal void UpdateProjPath(List<GridEdit> gridEditsFileWindow)
        {
            // Uses the folder of the first open grid that shows the current option or topology
            // file; if none matches, nothing is rebased.
            string projPath = GetProjectPath(gridEditsFileWindow);
            this.UpdateProjPath(projPath);
        }

        /// <summary>
        /// Gets the project path.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns></returns>
        internal string GetProjectPath(MainForm window)
        {
            // Returns the folder of the file shown in the option grid window, or null when either
            // the window or the main form is missing.
            if (null == window)
                return null;
            if (null == window.GridOptionFileWindow)
                return null;
            else return Path.GetDirectoryName(window.GridOptionFileWindow.FileManager.Path);
        }
        /// <summary>
        /// Gets the project path.
        /// </summary>
        /// <param name="availableFiles">The available files.</param>
        /// <returns></returns>
        public string GetProjectPath(string[] availableFiles)
        {
            // Returns the folder of the first entry whose extension is exactly .stf, case
            // included, or null if no entry has it; for example, C:\proj\a.stf gives C:\proj.
            string projPath = null;

            foreach (string file in availableFiles)
            {
                if (Path.GetExtension(file) == ".stf")
                {
                    projPath = Path.GetDirectoryName(file);
                    break;
                }
            }
            return projPath;
        }
        /// <summary>
        /// Gets the project path.
        /// </summary>
        /// <param name="gridEditsFileWindow">The grid edits file window.</param>
        /// <returns></returns>
        internal string GetProjectPath(List<GridEdit> gridEditsFileWindow)
        {
            // Matches open grids by their file format and by file name only, so an option or
            // topology file of the same name in another folder also counts. The first match
            // decides, and an empty list returns null.
            string projPath = null;

            if (gridEditsFileWindow.Count == 0)
                return projPath;
            
            foreach (GridEdit owner in gridEditsFileWindow)
            {
                // Formats other than LNAUS_OPT and LNAUS_STF are ignored.
                switch (owner.FileManager.Format.Name)
                {
                    case "LNAUS_OPT":
                        if (Path.GetFileName(owner.FileManager.Path) == Path.GetFileName(Files.OptionFile)) {
                            projPath = Path.GetDirectoryName(owner.FileManager.Path);
                        }
                        break;
                    case "LNAUS_STF":
                        if (Path.GetFileName(owner.FileManager.Path) == Path.GetFileName(Files.TopologyFile)) {
                            projPath = Path.GetDirectoryName(owner.FileManager.Path);
                        }
                        break;
                }
                if (projPath != null)
                    break;
            }
            return projPath;
        }
        /// <summary>
        /// Sets the flags regarding the diffterent outputs of pocessing results.
        /// </summary>
        internal void SetOutputFlags()
        {
            // Looks up, in the embedded XML resource, the option element whose Id equals the
            // adjustment type, and copies five of its attributes into the result flags. An
            // attribute counts as set only when its text is exactly True. The resource is parsed
            // again on every call.
            int berOp = AdjustmentSettings.AdjustmentType;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(Resources.XML_LnausOptions);
            
            // If no element has that Id, node is null and the first attribute access throws. The
            // catch logs it and the flags keep their previous values. A missing attribute likewise
            // stops the copying, leaving set only the flags assigned before it.
            XmlNode node = xmlDoc.SelectSingleNode("/lnaus/settings/adjustment/option[@Id=" + berOp.ToString() + "]");
            try
            {
                this.Results.ProtFile = node.Attributes["Messprot"].Value == "True";
                this.Results.FascFile = node.Attributes["Faszikel"].Value == "True";
                this.Results.ResFile = node.Attributes["ResFile"].Value == "True";
                this.Results.LtopFile = node.Attributes["LtopFile"].Value == "True";
                this.Results.PlotFile = node.Attributes["Plot"].Value == "True";
            }
            catch (Exception e)
            {
                Output.WriteError(true, e.Message, e.StackTrace);
            }
        }
        /// <summary>
        /// Checks the path of input files for del windo treatment.
        /// </summary>
        /// <param name="path">The path.</param>
        public void CheckPathOfInputFiles(string path, ref LnausSettings settings, bool updateAll)
        {
            // Upcasts so the general overload can be reused. That overload only changes the Files
            // object, so its changes show through the original settings reference.
            TransformerSettings ts = (TransformerSettings)settings;
            CheckPathOfInputFiles(path, ref ts, updateAll);
        }
        /// <summary>
        /// Checks the path of input files for del windo treatment.
        /// </summary>
        /// <param name="path">The path.</param>
        public void CheckPathOfInputFiles(string path, ref TransformerSettings settings, bool updateAll)
        {
            // Moves rooted paths that do not start with path into that folder, keeping their
            // names. Input, ISEL and protocol paths move without conditions. The option file moves
            // only if the file exists in the new folder. Topology, selection, fascicle,
            // level-test, calibration and interpolation paths move only when updateAll is true and
            // the file exists there. Relative paths never change. Example: with path C:\proj, an
            // InputFile of D:\data\lnaus.inp becomes C:\proj\lnaus.inp.
            LnausFiles files = ((LnausSettings)settings).Files;
            string tmpFile = null;
            
            // The prefix test is a plain string comparison, so C:\proj2\x.OPT counts as already
            // inside C:\proj, while the same path spelled with different case does not.
            if (!files.OptionFile.StartsWith(path) && Path.IsPathRooted(files.OptionFile))
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.OptionFile));
                if (File.Exists(tmpFile))
                    files.OptionFile = tmpFile;
            }
            if (!files.InputFile.StartsWith(path) && Path.IsPathRooted(files.InputFile))
                files.InputFile = Path.Combine(path, Path.GetFileName(files.InputFile));
            if (!files.TopologyFile.StartsWith(path) && Path.IsPathRooted(files.TopologyFile) && updateAll)
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.TopologyFile));
                if (File.Exists(tmpFile))
                    files.TopologyFile = tmpFile;
            }
            if (!files.MeasSelFile.StartsWith(path) && Path.IsPathRooted(files.MeasSelFile) && updateAll)
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.MeasSelFile));
                if (File.Exists(tmpFile))
                    files.MeasSelFile = tmpFile;
            }
            if (!files.MeasSelFileLnaus.StartsWith(path) && Path.IsPathRooted(files.MeasSelFileLnaus))
                files.MeasSelFileLnaus = Path.Combine(path, Path.GetFileName(files.MeasSelFileLnaus));
            if (!files.FascicleFile.StartsWith(path) && Path.IsPathRooted(files.FascicleFile) && updateAll)
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.FascicleFile));
                if (File.Exists(tmpFile))
                    files.FascicleFile = tmpFile;
            }
            if (!files.LevelTestsFile.StartsWith(path) && Path.IsPathRooted(files.LevelTestsFile) && updateAll)
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.LevelTestsFile));
                if (File.Exists(tmpFile))
                    files.LevelTestsFile = tmpFile;
            }
            if (!files.CalibrLevelPoleFile.StartsWith(path) && Path.IsPathRooted(files.CalibrLevelPoleFile) && updateAll)
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.CalibrLevelPoleFile));
                if (File.Exists(tmpFile))
                    files.CalibrLevelPoleFile = tmpFile;
            }
            if (!files.InterpolFile.StartsWith(path) && Path.IsPathRooted(files.InterpolFile) && updateAll)
            {
                tmpFile = Path.Combine(path, Path.GetFileName(files.InterpolFile));
                if (File.Exists(tmpFile))
                    files.InterpolFile = tmpFile;
            }
            if (!files.MeasureProtFile.StartsWith(path) && Path.IsPathRooted(files.MeasureProtFile))
                files.MeasureProtFile = Path.Combine(path, Path.GetFileName(files.MeasureProtFile));
        }

        #region Private static methods
        private static int GetOptionNumber(string line, int startPos, bool showErrorMsg, string lnausParam)
        {
            // A blank character short-circuits the test and -1 is returned. A non-digit such as X
            // reaches int.TryParse, which sets optionNbr to 0 when it fails, so 0 is returned.
            // Both cases report the key as missing input; with showErrorMsg true that report
            // throws, and nothing is returned.
            int optionNbr = -1;
            if (line.Substring(startPos, 1).Trim().Length == 0 || !int.TryParse(line.Substring(startPos, 1), out optionNbr))
                WriteMessageInputMissingError(showErrorMsg, Output.MessageType.WARNING, lnausParam);

            return optionNbr;
        }
        private static void WriteMessageInputMissingError(bool showErrorMsg, Output.MessageType type, string lnausParam)
        {
            // para_msgInputMissingError is looked up through MainForm.TranslateString. {NAME} is
            // replaced with the key, and each literal backslash-n pair becomes a real line break.
            string message = MainForm.TranslateString("para_msgInputMissingError", true).Replace("{NAME}", lnausParam).Replace("\\n", "\n");
            WriteMessage(showErrorMsg, message, type);
        }
        /// <summary>
        /// This overload never throws: it always logs, according to the message type.
        /// </summary>
        private static void WriteMessageInputMissingError(Output.MessageType type, string lnausParam)
        {
            string message = MainForm.TranslateString("para_msgInputMissingError", true).Replace("{NAME}", lnausParam).Replace("\\n", "\n");
            LnausSettings.WriteMessage(false, message, type);
        }
        /// <summary>
        /// This overload always throws through WriteMessage(string). That is how
        /// CheckMandatoryOptions stops at the first missing file.
        /// </summary>
        private static void WriteMessageInputMissingError(string lnausParam)
        {
            LnausSettings.WriteMessage(MainForm.TranslateString("para_msgInputMissingError", true).Replace("{NAME}", lnausParam).Replace("\\n", "\n"));
        }
        private static void WriteMessage(bool showErrorMsg, string message, Output.MessageType type)
        {
            // showErrorMsg chooses between throwing, so a caller's catch can display the text, and
            // logging. Only WARNING and ERROR are logged; any other type is dropped.
            if (showErrorMsg)
                WriteMessage(message);
            else
            {
                switch(type)
                {
                    case Output.MessageType.WARNING:
                        Output.WriteWarning(true, message);
                        break;
                    case Output.MessageType.ERROR:
                        Output.WriteError(true, message);
                        break;
                }
            }
        }
        private static void WriteMessage(string message)
        {
            // Throws a plain Exception carrying the message; the callers' own catch blocks display
            // it.
            throw new Exception(message);
        }
        private static string GetFile(string line, int startPos, string optFile)
        {
            // Returns the value from startPos onward, trimmed, or an empty string when it is
            // blank. A relative value is combined with the option file's folder: lnaus.inp in
            // C:\proj\lnaus.OPT gives C:\proj\lnaus.inp. A rooted path is returned as written.
            string tmpDir = line.Substring(startPos).Trim();
            if (tmpDir.Trim().Length == 0)
                return "";
            if (!Path.IsPathRooted(tmpDir))
                tmpDir = Path.Combine(Path.GetDirectoryName(optFile), tmpDir);
            return tmpDir;
        }
        #endregion Private static methods

        #endregion Methods

        #region Enumerators

        /// <summary>
        /// Defines the adjustment configuration.
        /// </summary>
        [Serializable]
        public class LnausAdjustment
        {
            #region Data members
            /// <summary>
            /// A new configuration builds its settings through the AdjSettings parameterless
            /// constructor, which reads the last stored survey type.
            /// </summary>
            private LnausAdjustment.AdjSettings _adjustmentSettings = new LnausAdjustment.AdjSettings();
            #endregion Data members

            #region Properties
            /// <summary>
            /// Gets or sets the adjustment settings.
            /// </summary>
            /// <value>The adjustment settings.</value>
            public LnausAdjustment.AdjSettings AdjustmentSettings
            {
                get { return this._adjustmentSettings; }
                set { this._adjustmentSettings = value; }
            }
            #endregion Properties

            #region Methods
            /// <summary>
            /// Returns a string representation of the object.
            /// </summary>
            public override string ToString()
            {
                // Returns the BEROP option text at the index given by the adjustment type; a type
                // outside the list, such as -1, throws.
                return LnausOptions.BEROP.ElementAt<string>(this._adjustmentSettings.AdjustmentType);
            }
            #endregion Methods

            #region Enumerations
            /// <summary>
            /// Option for print default or binary output. 
            /// </summary>
            public enum AdjustmentPrint : int
            {
                /// <summary>
                /// Numbering starts at 1, which is why WriteOptionFile and UpdateOptionFileWindow
                /// subtract one before indexing the PRIOP list.
                /// </summary>
                Endless = 1,
                A4Landscape = 2,
                A4Portrait = 3
            }
            /// <summary>
            /// Option for level pole correction handling.
            /// </summary>
            public enum AdjustmentCorrLevelPole : int
            {
                /// <summary>
                /// CheckMandatoryOptions treats any value above None as needing a calibration
                /// source. OffsetScaleDilat is the AdjSettings default.
                /// </summary>
                None = 0,
                TransferToPC = 1,
                Offset = 2,
                OffsetScale = 3,
                OffsetScaleDilat = 4,
                OffsetScaleDilatLine = 5
            }
            /// <summary>
            /// Option for level instrument correction handling.
            /// </summary>
            public enum AdjustmentCorrInstr : int
            {
                /// <summary>
                /// Any value above None makes CheckMandatoryOptions require the level-test file.
                /// </summary>
                None = 0,
                General = 1,
                File = 2
            }
            /// <summary>
            /// Option for vertical polynomial acceptance or rejection and thier handling.
            /// </summary>
            public enum AdjustmentSinking : int
            {
                None = 0,
                PosSolid = 1,
                PosAsphalt = 2,
                PosGeneral = 3,
                PosTimeBased = 4,
                PosTempBased = 5,
                PosTimeAndTempBased = 6
            }
            /// <summary>
            /// Option for vertical observation and temperature observation selection handling.
            /// </summary>
            public enum AdjustmentMeasSelect : int
            {
                /// <summary>
                /// Any value above None makes CheckMandatoryOptions require the selection file.
                /// </summary>
                None = 0,
                Interactive = 1,
                File = 2
            }
            /// <summary>
            /// Option for type of heights provisionally or definitively.
            /// </summary>
            public enum AdjustmentInterpolAlt : int
            {
                /// <summary>
                /// UpdateOptionFileWindow shows the interpolation file only for values 1 and 3, and
                /// CheckMandatoryOptions requires that file to exist only for 3.
                /// </summary>
                Prov = 0,
                Prov_ExpInterFile = 1,
                Def = 2,
                Def_ImpInterFile = 3,
                Def_INT = 4
            }
            /// <summary>
            /// Option for language of output (only german is defined).
            /// </summary>
            public enum AdjustmentLanguage : int
            {
                /// <summary>
                /// Undefined is -1, outside the range of written values; WriteOptionFile always
                /// writes GER.
                /// </summary>
                Undefined  = -1,
                GER = 0,
                FRE = 1,
                ITA = 2,
                ENG = 3
            }
            /// <summary>
            /// Option for type of rounding heights.
            /// </summary>
            public enum AdjustmentRoundingAlt : int
            {
                /// <summary>
                /// The AdjSettings constructor uses Default for national and unset survey types,
                /// and INGV for engineering surveys.
                /// </summary>
                Default = 3,
                INGV = 4
            }
            /// <summary>
            /// Output definition.
            /// </summary>
            public enum AdjustmentOutput : int
            {
                /// <summary>
                /// GetSurveyType maps INGV_DH and INGV_DHM to engineering surveys, LevelTests to
                /// Undefined, and every other member to national surveys.
                /// </summary>
                LevelTests = 0,
                LN_MeasureProt = 1,
                LN_Default = 2,
                LN_Altitude = 3,
                LN_DH = 4,
                INGV_DH = 5,
                INGV_DHM = 6,
                LevelPlot = 7,
                LevelPrep = 8,
                LN_NF = 9
            }
            /// <summary>
            /// Option for adjustment offsets.
            /// </summary>
            public enum AdjustmentOffset : int
            {
                Calc = 0,
                Print = 1,
                InterpolAlt = 0,
                CorrLevelPole = 0,
                CorrInstr = 0,
                Sinking = 0,
                MeasSelect = 0,
                Language = 0,
                Survey = 0
            }
            /// <summary>
            /// Type of leveling survey.
            /// </summary>
            public enum SurveyType : int
            {
                /// <summary>
                /// Stored as an int in Settings.Default.LastSurveyType and cast back in the
                /// AdjSettings constructor, where any unknown stored value falls to the default
                /// branch.
                /// </summary>
                Undefined = -1,
                NationalSurvey = 0,
                EngineeringSurvey = 1
            }
            #endregion Enumerations

            /// <summary>
            /// Encapsulate adjustments settings for actual Lnaus.exe version definition.
            /// </summary>
            [Serializable]
            public class AdjSettings
            {
                #region Data members
                /// <summary>
                /// The option codes are plain ints matching the enum values above and the indices
                /// of the LnausOptions lists; nothing in this class checks their range.
                /// </summary>
                private int _language;
                private int _adjustmentType;
                private int _printingType;
                private int _interpolAltType;
                private double _limitPointIdent;
                private int _roundingAlt;
                private int _corrLevelPoleType;
                private int _corrInstrType;
                private int _sinkingType;
                private int _selectionType;
                private int _numberOfFixedPoints;
                /// <summary>
                /// The four lists and the rejected-ID array are null after either constructor.
                /// Until they are assigned, CompareTo returns -1 through its catch,
                /// UpdateMeasSelFile returns false and GetRejectedMeasId returns null.
                /// </summary>
                private List<LnausAdjustment.AdjSettings.VerticalControlPoints> _controlPoints;
                private List<LnausAdjustment.AdjSettings.AcceptedMeasures> _acceptedMeasures;
                private List<LnausAdjustment.AdjSettings.CorrInstrument> _corrInstruments;
                private List<LnausAdjustment.AdjSettings.CalibrLevelPole> _calibrLevelPoles;
                private int[] _rejectedMeasId;
                #endregion Data members
                #region Construction

                public AdjSettings()
                {
                    // Language 0 is GER and printing 3 is A4Portrait. Adjustment type and rounding
                    // follow the last stored survey type: national gives LN_Default (2) with
                    // rounding 3, engineering gives INGV_DH (5) with rounding 4, and anything else
                    // gives LevelTests (0) with rounding 3. Following GetSurveyType, these map
                    // back to national, engineering and undefined surveys.
                    this._language = 0;
                    this._printingType = 3;
                    this._interpolAltType = (int)AdjustmentInterpolAlt.Prov;
                    this._limitPointIdent = GetDefaultLimitPointIdent();
                    this._corrLevelPoleType = (int)AdjustmentCorrLevelPole.OffsetScaleDilat;
                    this._corrInstrType = (int)AdjustmentCorrInstr.None;
                    this._sinkingType = (int)AdjustmentSinking.None;
                    this._selectionType = (int)AdjustmentMeasSelect.None;                    
                    switch((LnausAdjustment.SurveyType)Settings.Default.LastSurveyType)
                    {
                        case LnausAdjustment.SurveyType.NationalSurvey:
                            this._adjustmentType = (int)AdjustmentOutput.LN_Default;
                            this._roundingAlt = (int)AdjustmentRoundingAlt.Default;
                            break;
                        case LnausAdjustment.SurveyType.EngineeringSurvey:
                            this._adjustmentType = (int)AdjustmentOutput.INGV_DH;
                            this._roundingAlt = (int)AdjustmentRoundingAlt.INGV;
                            break;
                        default:
                            this._adjustmentType = (int)AdjustmentOutput.LevelTests;
                            this._roundingAlt = (int)AdjustmentRoundingAlt.Default;
                            break;
                    }
                }
                /// <summary>
                /// Initializes a new instance of the <see cref="AdjSettings"/> class.
                /// </summary>
                /// <param name="adjustmentType">Type of the adjustment.</param>
                /// <param name="printingType">Type of the printing.</param>
                /// <param name="interpolAltType">Type of the interpol alt.</param>
                /// <param name="limitPointIdent">The limit point ident.</param>
                /// <param name="roundingAlt">The rounding alt.</param>
                /// <param name="corrLevelPoleType">Type of the correct level pole.</param>
                /// <param name="corrInstrType">Type of the correct instr.</param>
                /// <param name="sinkingType">Type of the sinking.</param>
                /// <param name="selectionType">Type of the selection.</param>
                public AdjSettings(int adjustmentType, int printingType, int interpolAltType, double limitPointIdent, int roundingAlt,
                        int corrLevelPoleType, int corrInstrType, int sinkingType, int selectionType)
                {
                    // Language and the number of fixed points keep their field default of 0, so
                    // the language is GER.
                    this._adjustmentType = adjustmentType;
                    this._printingType = printingType;
                    this._interpolAltType = interpolAltType;
                    this._limitPointIdent = limitPointIdent;
                    this._roundingAlt = roundingAlt;
                    this._corrLevelPoleType = corrLevelPoleType;
                    this._corrInstrType = corrInstrType;
                    this._sinkingType = sinkingType;
                    this._selectionType = selectionType;
                }
                #endregion Construction

                #region Properties
                /// <summary>
                /// Gets or sets the language of Lnaus.exe output.
                /// </summary>
                internal int Language
                {
                    get { return this._language; }
                    set { this._language = value; }
                }
                /// <summary>
                /// Gets or sets the type of the adjustment (orig name: BEROP).
                /// </summary>
                internal int AdjustmentType
                {
                    get { return this._adjustmentType; }
                    set { this._adjustmentType = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether the prepared file shall be printed.
                /// </summary>
                internal int PrintingType
                {
                    get { return this._printingType; }
                    set { this._printingType = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether height of new (computed) points are defined as provisional or definitive. In case of provisional it can be imported from file regarding the point identifier.
                /// </summary>
                public int InterpolAltType
                {
                    get { return this._interpolAltType; }
                    set { this._interpolAltType = value; }
                }
                /// <summary>
                /// Gets or sets the limit of distinct change of point identifier.
                /// </summary>
                internal double LimitPointIdent
                {
                    get { return this._limitPointIdent; }
                    set { this._limitPointIdent = value; }
                }
                /// <summary>
                /// Gets or sets the rounding of heights (orig name: IRUND).
                /// </summary>
                internal int RoundingAlt
                {
                    get { return this._roundingAlt; }
                    set { this._roundingAlt = value; }
                }
                /// <summary>
                /// Gets or sets the correction level pole type (orig name: LATK).
                /// </summary>
                public int CorrLevelPoleType
                {
                    get { return this._corrLevelPoleType; }
                    set { this._corrLevelPoleType = value; }
                }
                /// <summary>
                /// Gets or sets the correction instrument type (orig name: OPTZ).
                /// </summary>
                public int CorrInstrType
                {
                    get { return this._corrInstrType; }
                    set { this._corrInstrType = value; }
                }
                /// <summary>
                /// Gets or sets the sinking type (orig name: SINK).
                /// </summary>
                internal int SinkingType
                {
                    get { return this._sinkingType; }
                    set { this._sinkingType = value; }
                }
                /// <summary>
                /// Gets or sets the selection type (orig name: IOPSEL).
                /// </summary>
                public int SelectionType
                {
                    get { return this._selectionType; }
                    set { this._selectionType = value; }
                }
                /// <summary>
                /// Gets or sets the number of fixed points.
                /// </summary>
                internal int NumberOfFixedPoints
                {
                    get { return this._numberOfFixedPoints; }
                    set { this._numberOfFixedPoints = value; }
                }
                /// <summary>
                /// Gets or sets the level network control points.
                /// </summary>
                public List<LnausAdjustment.AdjSettings.VerticalControlPoints> ControlPoints
                {
                    get { return this._controlPoints; }
                    set { this._controlPoints = value; }
                }
                /// <summary>
                /// Gets or sets the accepted measures.
                /// </summary>
                public List<LnausAdjustment.AdjSettings.AcceptedMeasures> AcceptedMeas
                {
                    get { return this._acceptedMeasures; }
                    set { this._acceptedMeasures = value; }
                }
                public List<LnausAdjustment.AdjSettings.CorrInstrument> CorrInstruments
                {
                    get { return this._corrInstruments; }
                    set { this._corrInstruments = value; }
                }
                public List<LnausAdjustment.AdjSettings.CalibrLevelPole> CalibrLevelPoles
                {
                    get { return this._calibrLevelPoles; }
                    set { this._calibrLevelPoles = value; }
                }
                /// <summary>
                /// Gets or sets the rejected measures regarding the measurement IDs.
                /// </summary>
                internal int[] RejectedMeasId
                {
                    get { return _rejectedMeasId; }
                    set { _rejectedMeasId = value; }
                }
                #endregion Properties

                #region Methods
                /// <summary>
                /// Gets the default limit point ident.
                /// </summary>
                /// <returns></returns>
                public static double GetDefaultLimitPointIdent()
                {
                    return 10.0;
                }
                /// <summary>
                /// Gets the measurement IDs of rejected measures.
                /// </summary>
                /// <returns></returns>
                internal int[] GetRejectedMeasId()
                {
                    // Collects, in list order, the numbers of measures flagged as rejected and not
                    // accepted. A null or empty list gives null, not an empty array. Example: with
                    // measure 1 rejected and accepted, measure 2 rejected only and measure 3
                    // neither, the result is [2].
                    if (this._acceptedMeasures != null && this._acceptedMeasures.Count > 0)
                    {
                        List<int> reject = new List<int>();
                        foreach (LnausAdjustment.AdjSettings.AcceptedMeasures measure in this._acceptedMeasures)
                        {
                            if (measure.Rejected && !measure.Accepted)
                                reject.Add(measure.Number);
                        }
                        return reject.ToArray();
                    }
                    else return null;
                }
                /// <summary>
                /// Sets rejected measures as read-only field regarding LnausSettings.CompareTo no deeper compare is needed then.
                /// </summary>
                internal void SetRejectedMeasId()
                {
                    // Stores a snapshot: later changes to AcceptedMeas are not reflected until
                    // this method is called again.
                    this._rejectedMeasId = GetRejectedMeasId();
                }
                #endregion Methods

                /// <summary>
                /// Defines a vertical network control point.
                /// </summary>
                [Serializable]
                public class VerticalControlPoints
                {
                    #region Data members
                    /// <summary>
                    /// The Z fields stay null unless the second constructor is used; IsZweig tells
                    /// the two cases apart.
                    /// </summary>
                    private string _nbident;
                    private string _nbidentZ;
                    private string _number;
                    private string _numberZ;
                    private string _identifier;
                    private string _sign;
                    private string _signZ;
                    private string _description;
                    private string _descriptionZ;
                    private double _altitude;
                    private bool _fixedPoint;
                    private int _lineId;
                    private bool _isZweig;
                    #endregion Data members

                    #region Properties
                    internal string Nbident
                    {
                        get { return this._nbident; }
                        set { this._nbident = value; }
                    }
                    internal string Number
                    {
                        get { return this._number; }
                        set { this._number = value; }
                    }
                    internal string Identifier
                    {
                        get { return this._identifier; }
                        set { this._identifier = value; }
                    }
                    internal string Sign
                    {
                        get { return this._sign; }
                        set { this._sign = value; }
                    }
                    internal string Description
                    {
                        get { return this._description; }
                        set { this._description = value; }
                    }
                    internal double Altitude
                    {
                        get { return this._altitude; }
                        set { this._altitude = value; }
                    }
                    internal bool FixedPoint
                    {
                        get { return this._fixedPoint; }
                        set { this._fixedPoint = value; }

                    }
                    internal int LineId
                    {
                        get { return this._lineId; }
                    }
                    internal bool IsZweig
                    {
                        get { return this._isZweig; }
                    }
                    #region Properties: Destination of Zweig
                    internal string NbidentZ
                    {
                        get { return this._nbidentZ; }
                        set { this._nbidentZ = value; }
                    }
                    internal string NumberZ
                    {
                        get { return this._numberZ; }
                        set { this._numberZ = value; }
                    }
                    internal string SignZ
                    {
                        get { return this._signZ; }
                        set { this._signZ = value; }
                    }
                    internal string DescriptionZ
                    {
                        get { return this._descriptionZ; }
                        set { this._descriptionZ = value; }
                    }
                    #endregion Properties: Destination of Zweig
                    #endregion Properties

                    #region Constructor
                    /// <summary>
                    /// Initializes a new instance of the <see cref="VerticalControlPoints"/> class.
                    /// </summary>
                    /// <param name="nbident">The NBIDENT.</param>
                    /// <param name="number">Number of NBIDENT.</param>
                    /// <param name="sign">The sign.</param>
                    /// <param name="description">The description.</param>
                    /// <param name="altitude">The  altitude.</param>
                    public VerticalControlPoints(string nbident, string number, string sign, string description, double altitude, int lineId)
                    {
                        this._nbident = nbident;
                        this._number = number;
                        // Identifier is fixed here as nbident followed by number, so AB and 12
                        // give AB12. The Nbident and Number setters do not update it.
                        // UpdateTopologyFileWindow matches grid rows against this value.
                        this._identifier = nbident + number;
                        this._sign = sign;
                        this._description = description;
                        this._altitude = altitude;
                        this._nbidentZ = null;
                        this._numberZ = null;
                        this._signZ = null;
                        this._descriptionZ = null;
                        // A point counts as fixed exactly when its altitude is not 0.0, so a point
                        // with a real height of 0.0 is never fixed at construction; only the
                        // FixedPoint setter can change that.
                        this._fixedPoint = (altitude == 0.0 ? false : true);
                        // LineId and IsZweig have no setters, so both stay as set at construction.
                        this._lineId = lineId;
                        this._isZweig = false;
                    }
                    /// <summary>
                    /// Initializes a new instance of the <see cref="VerticalControlPoints"/> class. Overloaded for a deflection point.
                    /// </summary>
                    /// <param name="nbident">The NBIDENT.</param>
                    /// <param name="number">Number of NBIDENT.</param>
                    /// <param name="sign">The sign.</param>
                    /// <param name="description">The description.</param>
                    /// <param name="altitude">The  altitude.</param>
                    /// <param name="nbidentZ">Zweig NBIDENT.</param>
                    /// <param name="numberZ">Zweig NBIDENT number.</param>
                    /// <param name="signZ">Zweig sign.</param>
                    /// <param name="descriptionZ">Zweig description.</param>
                    public VerticalControlPoints(string nbident, string number, string sign, string description, double altitude, string nbidentZ, string numberZ, string signZ, string descriptionZ, int lineId)
                    {
                        this._nbident = nbident;
                        this._number = number;
                        this._identifier = nbident + number;
                        this._sign = sign;
                        this._description = description;
                        this._altitude = altitude;
                        this._nbidentZ = nbidentZ;
                        this._numberZ = numberZ;
                        this._signZ = signZ;
                        this._descriptionZ = descriptionZ;
                        this._fixedPoint = (altitude == 0.0 ? false : true);
                        this._lineId = lineId;
                        // Only this constructor sets IsZweig to true.
                        this._isZweig = true;
                    }
                    #endregion Constructor
                }
                /// <summary>
                /// Defines an accepted measure.
                /// </summary>
                [Serializable]
                public class AcceptedMeasures
                {
                    #region Data members
                    /// <summary>
                    /// Accepted and Rejected are separate flags. UpdateMeasSelFile looks only at
                    /// Accepted, while GetRejectedMeasId needs Rejected true and Accepted false.
                    /// </summary>
                    private int _number;
                    private bool _accepted;
                    private bool _rejected;
                    private string _startingPoint;
                    private string _endPoint;
                    private double _observation;
                    private double _kilometrage;
                    private string _direction;
                    private int _posN;
                    private double _limit;
                    #endregion Data members

                    #region Properties
                    internal int Number
                    {
                        get { return this._number; }
                        set { this._number = value; }
                    }
                    internal bool Accepted
                    {
                        get { return this._accepted; }
                        set { this._accepted = value; }
                    }
                    internal bool Rejected
                    {
                        get { return this._rejected; }
                        set { this._rejected = value; }
                    }
                    internal string StartingPoint
                    {
                        get { return this._startingPoint; }
                        set { this._startingPoint = value; }
                    }
                    internal string EndPoint
                    {
                        get { return this._endPoint; }
                        set { this._endPoint = value; }
                    }
                    internal double Observation
                    {
                        get { return this._observation; }
                        set { this._observation = value; }
                    }
                    internal double Kilometrage
                    {
                        get { return this._kilometrage; }
                        set { this._kilometrage = value; }
                    }
                    internal string Direction
                    {
                        get { return this._direction; }
                        set { this._direction = value; }
                    }
                    internal int PosN
                    {
                        get { return this._posN; }
                        set { this._posN = value; }
                    }
                    internal double Limit
                    {
                        get { return this._limit; }
                        set { this._limit = value; }
                    }
                    #endregion Properties

                    #region Construction
                    /// <summary>
                    /// Initializes a new instance of the <see cref="AcceptedMeasures"/> class.
                    /// </summary>
                    /// <param name="number">The number.</param>
                    /// <param name="accepted">if set to <c>true</c> [accepted].</param>
                    /// <param name="rejected">if set to <c>true</c> [rejected].</param>
                    /// <param name="startingPoint">The starting point.</param>
                    /// <param name="endPoint">The end point.</param>
                    /// <param name="observation">The observation.</param>
                    /// <param name="kilometrage">The kilometrage.</param>
                    public AcceptedMeasures(int number, bool accepted, bool rejected, string startingPoint, string endPoint, double observation, double kilometrage)
                    {
                        // With this constructor, Direction stays null and PosN and Limit stay 0.
                        this._number = number;
                        this._accepted = accepted;
                        this._rejected = rejected;
                        this._startingPoint = startingPoint;
                        this._endPoint = endPoint;
                        this._observation = observation;			
                        this._kilometrage = kilometrage;
                    }
                    /// <summary>
                    /// Initializes a new instance of the <see cref="AcceptedMeasures"/> class.
                    /// </summary>
                    /// <param name="number">The number.</param>
                    /// <param name="accepted">if set to <c>true</c> [accepted].</param>
                    /// <param name="rejected">if set to <c>true</c> [rejected].</param>
                    /// <param name="startingPoint">The starting point.</param>
                    /// <param name="endPoint">The end point.</param>
                    /// <param name="observation">The observation.</param>
                    /// <param name="kilometrage">The kilometrage.</param>
                    /// <param name="direction">The direction.</param>
                    public AcceptedMeasures(int number, bool accepted, bool rejected, string startingPoint, string endPoint, double observation, double kilometrage, string direction, int posN)
                    {
                        this._number = number;
                        this._accepted = accepted;
                        this._rejected = rejected;
                        this._startingPoint = startingPoint;
                        this._endPoint = endPoint;
                        this._observation = observation;			
                        this._kilometrage = kilometrage;
                        this._direction = direction;
                        this._posN = posN;
                        // Limit grows with the square root of PosN: PosN 4 gives 50.0, PosN 9
                        // gives 75.0, and a negative PosN gives NaN.
                        this._limit = Math.Sqrt(posN) * 25.0;
                    }
                    #endregion Construction
                }
                /// <summary>
                /// Defines a level pole calibration.
                /// </summary>
                [Serializable]
                public class CalibrLevelPole
                {
                    #region Data members
                    /// <summary>
                    /// The getters are public and read-only; the values change only through the
                    /// constructor or the internal Set methods.
                    /// </summary>
                    private double _epoch;
                    private int _levelPoleId;
                    private string _levelPoleName;
                    private double _offset;
                    private double _scale;
                    private double _dilatation;
                    #endregion Data members

                    #region Properties
                    public double Epoch
                    {
                        get { return this._epoch; }
                    }
                    public int LevelPoleId
                    {
                        get { return this._levelPoleId; }
                    }
                    public string LevelPoleName
                    {
                        get { return this._levelPoleName; }
                    }
                    public double Offset
                    {
                        get { return this._offset; }
                    }
                    public double Scale
                    {
                        get { return this._scale; }
                    }
                    public double Dilatation
                    {
                        get { return this._dilatation; }
                    }
                    #endregion Properties

                    #region Methods
                    internal void SetEpoch(double value)
                    {
                        _epoch = value;
                    }
                    internal void SetLevelPoleId(int value)
                    {
                        _levelPoleId = value;
                    }
                    internal void SetLevelPoleName(string value)
                    {
                        _levelPoleName = value;
                    }
                    internal void SetOffset(double value)
                    {
                        _offset = value;
                    }
                    internal void SetScale(double value)
                    {
                        _scale = value;
                    }
                    internal void SetDilatation(double value)
                    {
                        _dilatation = value;
                    }
                    #endregion Methods

                    #region Construction
                    public CalibrLevelPole(double epoch, int levelPoleId, string levelPoleName, double offset, double scale, double dilatation)
                    {
                        _epoch = epoch;
                        _levelPoleId = levelPoleId;
                        _levelPoleName = levelPoleName;
                        _offset = offset;
                        _scale = scale;
                        _dilatation = dilatation;			
                    }
                    #endregion Construction

                    #region Static method
                    public static string GetLevelPoleName(int idLT, string company)
                    {
                        // Builds a display name from the id and the company: 12 with a null or
                        // blank company gives 12 (unknown).
                        if (company == null || company.Trim().Length == 0)
                            company = "unknown";
                        return idLT.ToString() + " (" + company + ")";
                    }
                    #endregion Static method
                }
                /// <summary>
                /// Defines a level instrument correction.
                /// </summary>
                [Serializable]
                public class CorrInstrument
                {
                    #region Data members
                    /// <summary>
                    /// DateTimeOfLevelTest is set only by the second constructor and has no setter,
                    /// so with the first constructor it stays DateTime.MinValue.
                    /// </summary>
                    private int _instrId;
                    private string _instrName;
                    private DateTime _dateTimeOfStart;
                    private DateTime _dateTimeOfEnd;
                    private DateTime _dateTimeOfLevelTest;
                    private double _instrTilt;
                    #endregion Data members

                    #region Properties
                    public int InstrId
                    {
                        get { return this._instrId; }
                    }
                    public string InstrName
                    {
                        get { return this._instrName; }
                    }
                    public DateTime DateTimeOfStart
                    {
                        get { return this._dateTimeOfStart; }
                    }
                    public DateTime DateTimeOfEnd
                    {
                        get { return this._dateTimeOfEnd; }
                    }
                    public DateTime DateTimeOfLevelTest
                    {
                        get { return this._dateTimeOfLevelTest; }
                    }
                    public double InstrTilt
                    {
                        get { return _instrTilt; }
                    }
                    #endregion Properties

                    #region Static methods
                    /// <summary>
                    /// Default start and end times, given as separate hour and minute parts: 7:00
                    /// and 19:00.
                    /// </summary>
                    public static int GetDefaultTimeOfStartHours()
                    {
                        return 7;
                    }
                    public static int GetDefaultTimeOfEndHours()
                    {
                        return 19;
                    }
                    public static int GetDefaultTimeOfStartMin()
                    {
                        return 0;
                    }
                    public static int GetDefaultTimeOfEndMin()
                    {
                        return 0;
                    }
                    public static double GetLimitOfTilt()
                    {
                        return 30.0;
                    }
                    #endregion Static methods

                    #region Methods
                    public void SetInstrId(int value)
                    {
                        _instrId = value;
                    }
                    public void SetInstrName(string value)
                    {
                        _instrName = value;
                    }
                    public void SetDateTimeOfStart(DateTime value)
                    {
                        _dateTimeOfStart = value;
                    }
                    public void SetDateTimeOfEnd(DateTime value)
                    {
                        _dateTimeOfEnd = value;
                    }
                    public void SetInstrTilt(double value)
                    {
                        _instrTilt = value;
                    }
                    #endregion Methods

                    #region Construction
                    public CorrInstrument(int instrId, string instrName, DateTime dateTimeOfStart, DateTime dateTimeOfEnd, double instrTilt)		
                    {
                        _instrId = instrId;
                        _instrName = instrName;
                        _dateTimeOfStart = dateTimeOfStart;
                        _dateTimeOfEnd = dateTimeOfEnd;
                        _instrTilt = instrTilt;
                    }
                    public CorrInstrument(int instrId, string instrName, DateTime dateTimeOfStart, DateTime dateTimeOfEnd, DateTime dateTimeOfLevelTest, double instrTilt)
                    {
                        _instrId = instrId;
                        _instrName = instrName;
                        _dateTimeOfStart = dateTimeOfStart;
                        _dateTimeOfEnd = dateTimeOfEnd;
                        _dateTimeOfLevelTest = dateTimeOfLevelTest;
                        _instrTilt = instrTilt;
                    }
                    #endregion Construction

                    #region Static method
                    public static string GetInstrName(int idLT, string series)
                    {
                        // Same pattern as GetLevelPoleName: id 5 with a blank series gives 5
                        // (unknown).
                        if (series == null || series.Trim().Length == 0)
                            series = "unknown";
                        return idLT.ToString() + " (" + series + ")";
                    }
                    #endregion Static method
                }
            }
        }
        /// <summary>
        /// Calculation Files of Lnaus.
        /// </summary>
        [Serializable]
        public class LnausFiles
        {
            #region Data members
            /// <summary>
            /// The paths are plain strings. They start as bare file names and become absolute only
            /// through GetFile, UpdateProjPath or CheckPathOfInputFiles.
            /// </summary>
            private string _optionFile;
            private string _inputFile;
            private string _measureProtFile;
            private string _measureProtFileHtml;
            private string _calibrLevelPoleFile;
            private string _topologyFile;
            private string _fascicleFile;
            private string _fascicleFileHtml;
            private string _processFile;
            private string _plotFile;
            private string _ltopMeasFile;
            private string _resultFile;
            private string _interpolFile;
            private string _levelTestsFile;
            private string _measSelFile;
            private string _measSelFileLnaus;
            private Hashtable _fileState;
            private string _levelingAnalysisPlot;
            private string _instrumentsAnalysisPlot;
            #endregion Data members

            #region Properties
            public string OptionFile
            {
                get { return this._optionFile; }
                set { this._optionFile = value; }
            }
            public string InputFile
            {
                get { return this._inputFile; }
                set { this._inputFile = value; }
            }
            public string MeasureProtFile
            {
                get { return this._measureProtFile; }
                set { this._measureProtFile = value; }
            }
            public string MeasureProtFileHtml
            {
                get { return this._measureProtFileHtml; }
                set { this._measureProtFileHtml = value; }
            }
            public string CalibrLevelPoleFile
            {
                get { return this._calibrLevelPoleFile; }
                set { this._calibrLevelPoleFile = value; }
            }
            public string TopologyFile
            {
                get { return this._topologyFile; }
                set { this._topologyFile = value; }
            }
            public string FascicleFile
            {
                get { return this._fascicleFile; }
                set { this._fascicleFile = value; }
            }
            public string FascicleFileHtml
            {
                get { return this._fascicleFileHtml; }
                set { this._fascicleFileHtml = value; }
            }
            public string ProcessFile
            {
                get { return this._processFile; }
                set { this._processFile = value; }
            }
            public string PlotFile
            {
                get { return this._plotFile; }
                set { this._plotFile = value; }
            }
            public string LtopMeasFile
            {
                get { return this._ltopMeasFile; }
                set { this._ltopMeasFile = value; }
            }
            public string ResultFile
            {
                get { return this._resultFile; }
                set { this._resultFile = value; }
            }
            public string InterpolFile
            {
                get { return this._interpolFile; }
                set { this._interpolFile = value; }
            }
            public string LevelTestsFile
            {
                get { return this._levelTestsFile; }
                set { this._levelTestsFile = value; }
            }
            public string MeasSelFile
            {
                get { return this._measSelFile; }
                set { this._measSelFile = value; }
            }
            public string MeasSelFileLnaus
            {
                get { return this._measSelFileLnaus; }
                set { this._measSelFileLnaus = value; }
            }
            public Hashtable FileState
            {
                get { return this._fileState; }
                set { this._fileState = value; }
            }
            public string LevelingAnalysisPlot
            {
                get { return this._levelingAnalysisPlot; }
                set { this._levelingAnalysisPlot = value; }
            }
            public string InstrumentsAnalysisPlot
            {
                get { return this._instrumentsAnalysisPlot; }
                set { this._instrumentsAnalysisPlot = value; }
            }
            #endregion Properties

            #region Construction
            public LnausFiles()
            {
                // Bare default names without a folder. MeasSelFile and MeasSelFileLnaus both start
                // as lnaus.sel, while the HTML, state and plot fields stay null.
                this._optionFile = "lnaus.OPT";
                this._inputFile = "lnaus.inp";
                this._measureProtFile = "lnaus.pro";
                this._calibrLevelPoleFile = "lnaus.lat";
                this._topologyFile = "lnaus.stf";
                this._fascicleFile = "lnaus.fas";
                this._processFile = "lnaus.log";
                this._plotFile = "lnaus.gra";
                this._ltopMeasFile = "lnaus.mes";
                this._resultFile = "lnaus.res";
                this._interpolFile = "lnaus.int";
                this._levelTestsFile = "lnaus.ins";
                this._measSelFile = "lnaus.sel";
                this._measSelFileLnaus = "lnaus.sel";
            }
            public LnausFiles(string optionFile, string inputFile, string measureProtFile, string calibrLevelPoleFile, string topologyFile, string fascicleFile, string processFile,
                string plotFile, string ltopMeasFile, string resultFile, string interpolFile, string levelTestsFile, string measSelFile)
            {
                // This constructor does not set MeasSelFileLnaus; it stays null, along with the
                // HTML, state and plot fields.
                this._optionFile = optionFile;
                this._inputFile = inputFile;
                this._measureProtFile = measureProtFile;
                this._calibrLevelPoleFile = calibrLevelPoleFile;
                this._topologyFile = topologyFile;
                this._fascicleFile = fascicleFile;
                this._processFile = processFile;
                this._plotFile = plotFile;
                this._ltopMeasFile = ltopMeasFile;
                this._resultFile = resultFile;
                this._interpolFile = interpolFile;
                this._levelTestsFile = levelTestsFile;
                this._measSelFile = measSelFile;
            }
            #endregion Construction
        }
        /// <summary>
        /// Output definition.
        /// </summary>
        [Serializable]
        public class LnausResults
        {
            #region Data members
            /// <summary>
            /// There are two groups of flags. CompareTo compares the Plot… and Report… choices,
            /// while SetOutputFlags sets FascFile, ProtFile, ResFile, LtopFile and PlotFile from
            /// the XML resource.
            /// </summary>
            private bool _plotLevelingAnalysis;
            private bool _plotInstrumentsAnalysis;
            private bool _differencesFile;
            private bool _reportFascicleFile;
            private bool _reportProtocolFile;
            private bool _reportProcessFile;
            private bool _fascFile;
            private bool _protFile;
            private bool _resFile;
            private bool _ltopFile;
            private bool _plotFile;
            #endregion Data members

            #region Properties
            public bool PlotLevelingAnalysis
            {
                get { return this._plotLevelingAnalysis; }
                set { this._plotLevelingAnalysis = value; }
            }
            public bool PlotInstrumentsAnalysis
            {
                get { return this._plotInstrumentsAnalysis; }
                set { this._plotInstrumentsAnalysis = value; }
            }
            public bool DifferencesFile
            {
                get { return this._differencesFile; }
                set { this._differencesFile = value; }
            }
            public bool ReportFascicleFile
            {
                get { return this._reportFascicleFile; }
                set { this._reportFascicleFile = value; }
            }
            public bool ReportProtocolFile
            {
                get { return this._reportProtocolFile; }
                set { this._reportProtocolFile = value; }
            }
            public bool ReportProcessFile
            {
                get { return this._reportProcessFile; }
                set { this._reportProcessFile = value; }
            }
            public bool FascFile
            {
                get { return this._fascFile; }
                set { this._fascFile = value; }
            }
            public bool ProtFile
            {
                get { return this._protFile; }
                set { this._protFile = value; }
            }
            public bool ResFile
            {
                get { return this._resFile; }
                set { this._resFile = value; }
            }
            public bool LtopFile
            {
                get { return this._ltopFile; }
                set { this._ltopFile = value; }
            }
            public bool PlotFile
            {
                get { return this._plotFile; }
                set { this._plotFile = value; }
            }
            #endregion Properties

            #region Construction
            public LnausResults()
            {
                // Every flag starts false; DifferencesFile is not assigned here and keeps the bool
                // default of false.
                this._plotLevelingAnalysis = false;
                this._plotInstrumentsAnalysis = false;
                this._reportFascicleFile = false;
                this._reportProtocolFile = false;
                this._reportProcessFile = false;
                this._fascFile = false;
                this._protFile = false;
                this._resFile = false;
                this._ltopFile = false;
                this._plotFile = false;
            }
            #endregion Construction
        }
        /// <summary>
        /// Defines the stochastic model.
        /// </summary>
        [Serializable]
        public class LnausStochastic
        {
            #region Data members
            /// <summary>
            /// Both parameter objects are created with their defaults, so a new model carries
            /// values even before any option file is read.
            /// </summary>
            private LnausStochastic.StdDevParameters _stdDevParam = new LnausStochastic.StdDevParameters();
            private LnausStochastic.SinkingParameters _sinkingParam = new LnausStochastic.SinkingParameters();
            #endregion Data members

            #region Properties
            internal LnausStochastic.StdDevParameters StdDevParam
            {
                get { return this._stdDevParam; }
                set { this._stdDevParam = value; }
            }
            internal LnausStochastic.SinkingParameters SinkingParam
            {
                get { return this._sinkingParam; }
                set { this._sinkingParam = value; }
            }
            #endregion Properties

            #region Enumerations
            /// <summary>
            /// Defines standard deviations as parameter for stochastic model.
            /// </summary>
            [Serializable]
            public class StdDevParameters
            {
                #region Data members
                private double _stdDevLeveling;
                private double _stdDevMeasLtop;
                #endregion Data members

                #region Properties
                internal double StdDevLeveling
                {
                    get { return this._stdDevLeveling; }
                    set { this._stdDevLeveling = value; }
                }
                internal double StdDevLtop
                {
                    get { return this._stdDevMeasLtop; }
                    set { this._stdDevMeasLtop = value; }
                }
                #endregion Properties

                #region Methods
                /// <summary>
                /// Gets the default standard deviation of leveling.
                /// </summary>
                /// <returns></returns>
                public static double GetDefaultStdDevLeveling()
                {
                    // These defaults remain when MFAPRI or MFLTOP fails to parse in
                    // ParseOptionFile, and are written back as 0.0045 and 0.1.
                    return 0.0045;
                }
                /// <summary>
                /// Gets the default standard deviation measured ltop.
                /// </summary>
                /// <returns></returns>
                public static double GetDefaultStdDevMeasLtop()
                {
                    return 0.1;
                }
                #endregion Methods

                #region Construction
                public StdDevParameters()
                {
                    this._stdDevLeveling = LnausSettings.LnausStochastic.StdDevParameters.GetDefaultStdDevLeveling();
                    this._stdDevMeasLtop = LnausSettings.LnausStochastic.StdDevParameters.GetDefaultStdDevMeasLtop();
                }
                public StdDevParameters(double stdDevLeveling, double stdDevLtop)
                {
                    this._stdDevLeveling = stdDevLeveling;
                    this._stdDevMeasLtop = stdDevLtop;
                }
                #endregion Construction
            }
            /// <summary>
            /// Defines the vertical polynomial as parameter for stochastic model.
            /// </summary>
            [Serializable]
            public class SinkingParameters
            {
                #region Data members
                private double _sinkingPerSolidPos;
                private double _sinkingPerAsphaltPos;
                #endregion Data members

                #region Properties
                internal double SinkingPerSolidPos
                {
                    get { return this._sinkingPerSolidPos; }
                    set { this._sinkingPerSolidPos = value; }
                }
                internal double SinkingPerAsphaltPos
                {
                    get { return this._sinkingPerAsphaltPos; }
                    set { this._sinkingPerAsphaltPos = value; }
                }
                #endregion Properties

                #region Static method
                /// <summary>
                /// Gets the default sinking per solid position.
                /// </summary>
                /// <returns></returns>
                public static double GetDefaultSinkingPerSolidPos()
                {
                    // Written with the format 0., so these defaults appear in the option file as
                    // -9 and -12.
                    return -9.0;
                }
                /// <summary>
                /// Gets the default sinking per asphalt position.
                /// </summary>
                /// <returns></returns>
                public static double GetDefaultSinkingPerAsphaltPos()
                {
                    return -12.0;
                }
                #endregion Static method

                #region Construction
                public SinkingParameters()
                {
                    this._sinkingPerSolidPos = LnausSettings.LnausStochastic.SinkingParameters.GetDefaultSinkingPerSolidPos();
                    this._sinkingPerAsphaltPos = LnausSettings.LnausStochastic.SinkingParameters.GetDefaultSinkingPerAsphaltPos();
                }
                public SinkingParameters(double sinkingPerSolidPos, double sinkingPerAsphaltPos)
                {
                    this._sinkingPerSolidPos = sinkingPerSolidPos;
                    this._sinkingPerAsphaltPos = sinkingPerAsphaltPos;
                }
                #endregion Construction
            }
            #endregion Enumerations
        }

        #endregion Enumerators
    }
}
