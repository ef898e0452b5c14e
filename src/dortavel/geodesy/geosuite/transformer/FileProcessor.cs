using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Linq;
using dortavel.geodesy.geosuite.transformer.formats;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.Properties;


// ------------------------------------------------------------------------------------------------------------
namespace dortavel.geodesy.geosuite.transformer
{
    // Standardvarianten dieses Dateiprozessors
    // - 000: [Datei]  [TRANSFORMATION]  -> [Datei]
    // - 001: [Datei]  [TRANSFORMATION]  -> [Datei],               [Bericht]
    // - 010: [Datei]  [TRANSFORMATION]  -> [Datei],     [Protokoll]
    // - 011: [Datei]  [TRANSFORMATION]  -> [Datei],     [Protokoll], [Bericht]
    // - 110: [Datei]  [TRANSFORMATION]  -> [Datei] [dX dY], [Protokoll]
    // - 111: [Datei]  [TRANSFORMATION]  -> [Datei] [dX dY], [Protokoll], [Bericht]

    // weitere Varianten
    // - 020: [Datei]  [TRANSFORMATION]  -> [Protokoll]
    // - 021: [Datei]  [TRANSFORMATION]  -> [Protokoll], [Bericht]

    public class FileProcessor
    {
        #region Public constants ////////////

        public static Boolean WriteFullPaths = true; 

        #endregion


        #region Public events ///////////////

        public class FileProcessingEventArgs : EventArgs
        {
            private FileProcessor _fileProc;
            private FileProcessingStatus _status;
            private Int32 _percent;
            private Int64 _procPoints;
            private Int64 _estimatedRemainingSeconds = -1;

            public FileProcessingEventArgs(FileProcessor fileProc, FileProcessingStatus status, Int32 percent, Int64 estimatedRemainingSeconds, Int64 procPoints)
            {
                this._fileProc = fileProc;
                this._status = status;
                this._percent = percent;
                this._estimatedRemainingSeconds = estimatedRemainingSeconds;
                this._procPoints = procPoints;
            }

            public String InputFile
            {
                get 
                {
                    if (this._fileProc != null)
                        return this._fileProc._inputfile;
                    else
                        return null;
                }
            }

            public String OutputFile
            {
                get
                {
                    if (this._fileProc != null)
                        return this._fileProc._outputfile;
                    else
                        return null;
                }
            }

            public String ReportFile
            {
                get
                {
                    if (this._fileProc != null)
                        return this._fileProc._reportfile;
                    else
                        return null;
                }
            }

            public String LogFile
            {
                get
                {
                    if (this._fileProc != null)
                        return this._fileProc._logfile;
                    else
                        return null;
                }
            }

            public String DrawingFile
            {
                get
                {
                    if (this._fileProc != null)
                        return this._fileProc._drawingfile;
                    else
                        return null;
                }
            }

            public String ProjectId
            {
                get
                {
                    if (this._fileProc != null)
                        return this._fileProc._projectId;
                    else
                        return null;
                }
            }

            public FileFormatInfo FormatInfo
            {
                get
                {
                    if (this._fileProc != null && this._fileProc._file != null)
                        return this._fileProc._file.FormatInfo;
                    else
                        return new FileFormatInfo();
                }
            }

            public FileProcessor.FileProcessingStatus Status
            {
                get
                {
                    return this._status;
                }
            }

            public Int32 Percent
            {
                get
                {
                    return this._percent;
                }
            }

            public Int64 EstimatedRemainingSeconds
            {
                get
                {
                    return this._estimatedRemainingSeconds;
                }
            }

            public Int64 ProcessedPoints
            {
                get
                {
                    return this._procPoints;
                }
            }

            public FileProcessor FileProcessorObject
            {
                get
                {
                    return this._fileProc;
                }
            }

            public void SetProjectId(String id)
            {
                if (this._fileProc != null)
                    this._fileProc._projectId = id;
            }
        }

        public delegate void ProgressingEventHandler(Object sender, FileProcessingEventArgs e);
        public delegate void TerminatedEventHandler(Object sender, FileProcessingEventArgs e);

        public event ProgressingEventHandler Progressing;
        internal void OnProgressing(FileProcessingEventArgs e)
        {
            // A fresh args object bound to this processor is sent, so listeners see this
            // processor's file names even when the event originated in the parser.
            if (Progressing != null)
                Progressing(this, new FileProcessingEventArgs(this, e.Status, e.Percent, e.EstimatedRemainingSeconds, e.ProcessedPoints));
        }

        public event TerminatedEventHandler Terminated;
        internal void OnTerminated(FileProcessingEventArgs e)
        {
            // Running state and end time are updated before listeners are called, so handlers can
            // already read the duration.
            _isRunning = false;
            _endRunTime = DateTime.Now;

            if (Terminated != null)
                Terminated(this, e);
        }

        #endregion


        #region Public enums ////////////////

        public enum OutputFileType { Undefined = 0, Result = 1, Report = 2, Log = 4, Differences = 3 };
        public enum FileProcessingStatus { Inactive, Active, Success, Warning, Error, Cancelled };
        public enum CalculationWarningMessageContext { All, StandardLinkedResultFile, LinkedSpecificFile };

        #endregion


        #region Private members /////////////

        // general flag for the use within a graphical user interface, no local IO at all
        private Boolean _silentMode;
        private static ResourceManager _langResx = new ResourceManager("dortavel.geodesy.geosuite.transformer.Localization.Language", Assembly.GetExecutingAssembly());
        private static CultureInfo  _langCulture = CultureInfo.CurrentCulture;
        
        #endregion


        #region Protected members ///////////

        protected String _id;
        private static Int32 _idCount;
        protected String _descr;
        protected String _inputfile;
        protected String _coordfile;
        protected Object[] _formatOptions;
        protected String _outputfile;
        protected String _logfile;
        protected String _reportfile;
        protected String _drawingfile;
        protected String _differencesfile;
        protected Boolean _openOutputFile;
        protected String _projectId;
        protected Thread _thread;

        private Boolean _isRunning;
        private GenericFile _file;
        private DateTime _startRunTime = DateTime.Now;
        private DateTime _endRunTime = DateTime.Now;

        private List<Transformer> _transformers = new List<Transformer>();
        private List<DataExtractor> _dataExtractors = new List<DataExtractor>();
        private List<WarningMessage> _procMessages = new List<WarningMessage>();

        private Int32 _maxObjectsProcessed = Int32.MaxValue;
        private Int32 _logLineWidth = 80;
        private Int32 _logIndentWidth = 8;

        private FileStream fsLog;
        private StreamWriter swLog;
        private static readonly Object _logLock = new Object();
        
        #endregion


        #region Private properties //////////

        internal static ResourceManager LangResx
        {
            get { return _langResx; }
        }

        internal static CultureInfo LangCulture
        {
            get { return _langCulture; }
        }

        #endregion


        #region Public properties ///////////

        public Boolean IsRunning
        {
            get 
            { 
                return _isRunning; 
            }
        }

        public String Id
        {
            get { return this._id; }
        }

        public String Description
        {
            get { return this._descr; }
        }

        public Thread Thread
        {
            get
            {
                return _thread;
            }
            set
            {
                _thread = value;
            }
        }

        public String Filename
        {
            get { return this._inputfile; }
        }

        public String CoordFilename
        {
            get { return this._coordfile; }
        }

        public FileFormatInfo FileFormat
        {
            get { return this._file.FormatInfo; }
        }

        public Object[] FileFormatOptions
        {
            get { return _formatOptions; }
        }

        public String OutputFile
        {
            get { return this._outputfile; }
        }

        public String LogFile
        {
            get { return this._logfile; }
        }

        public String ReportFile
        {
            get { return this._reportfile; }
        }

        public String DrawingFile
        {
            get { return this._drawingfile; }
        }

        public String DifferencesFile
        {
            get { return this._differencesfile; }
            set { this._differencesfile = value; }
        }

        public String ProjectId
        {
            get { return this._projectId; }
        }

        public WarningMessage[] GetWarningMessages(CalculationWarningMessageContext context)
        {
            // In silent mode no messages are collected, so the method returns null; it also
            // returns null when the list is empty, and never returns an empty array.
            if (!_silentMode)
            {
                if (_procMessages != null)
                {
                    if (_procMessages.Count > 0)
                    {
                        if (context == CalculationWarningMessageContext.All)
                            return _procMessages.ToArray();
                        else if (context == CalculationWarningMessageContext.StandardLinkedResultFile)
                            return _procMessages.Where(m => m.File == _outputfile).ToArray();
                        else
                            return _procMessages.Where(m => m.File != _outputfile).ToArray();
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            else
                return null;
        }

        public Transformer[] Transformers
        {
            get
            {
                if (!_silentMode)
                {
                    if (_transformers != null)
                    {
                        if (_transformers.Count > 0)
                            return _transformers.ToArray();
                        else
                            return null;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        public Boolean OpenOutputInEditor
        {
            get { return this._openOutputFile; }
        }

        /// <summary>
        /// True as soon as any transformer computes input/output differences.
        /// </summary>
        public Boolean GenerateDifferencesFile
        {
            get 
            { 
                foreach (Transformer tr in this._transformers)
                {
                    if (tr.DoComputeDifferencesInputOutput())
                        return true;
                }

                return false;
            }
        }
        
        #endregion


        #region Constructors ////////////////

        public void SetId(String id)
        {
            this._id = id;
        }

        public FileProcessor(
            String descr,
            String inputfile,
            String coordfile,
            Object[] formatOptions,
            String outputfile,
            Boolean openOutputfile,
            List<Transformer> transformers,
            String logfile,
            String drawingfile,
            String projectId,
            CultureInfo langCulture,
            Boolean silent
            ) : this(descr, inputfile, formatOptions, outputfile, openOutputfile, transformers, logfile, drawingfile, projectId, langCulture, silent)
        {
            // Koordinatendatei (nur bei CHENyx06-ASC)
            if (Output.FileIsNotEmpty(coordfile) == true)
                this._coordfile = coordfile;
        }

        public FileProcessor(
            String descr,
            String inputfile,
            Object[] formatOptions,
            String outputfile,
            Boolean openOutputfile, 
            List<Transformer> transformers,
            String logfile,
            String drawingfile,
            String projectId,
            CultureInfo langCulture,
            Boolean silent
            )
        {
            Int32 i;

            // Datei-Prozessor-Id (Erzeugungs-Timestamp)
            this._id = DateTime.Now.ToString("ddMMyyyyHHmmssff") + Interlocked.Increment(ref _idCount);

            // Beschreibung
            this._descr = descr;

            // Eingabedatei
            this._inputfile = inputfile;
            // By default the coordinate file is the input itself. The other constructor overrides
            // it only with a non-empty file.
            this._coordfile = inputfile;

            // Format-Optionen
            this._formatOptions = formatOptions;

            // Ausgabedatei
            this._outputfile = outputfile;

            // Berichtsdatei
            this._reportfile = null;
            // A single report path is derived from the output name with .html. Run only uses it
            // when exactly one transformer exists; chains name their reports per step.
            for (i = 0; i < transformers.Count; i++)
            {
                if (transformers[i].DoGenerateReport())
                {
                    // If _outputfile is null, GetDirectoryName returns null and the result is just
                    // a separator plus ".html".
                    this._reportfile = 
                        Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                        Path.GetFileNameWithoutExtension(this._outputfile) + ".html";
                    break;
                }
            }

            // Differenzendatei
            this._differencesfile = null;
            for (i = 0; i < transformers.Count; i++)
            {
                if (transformers[i].DoComputeDifferencesInputOutput())
                {
                    // The differences path is only set when there is an output file; otherwise it
                    // stays null.
                    if (this._outputfile != null)
                        this._differencesfile =
                            Path.Combine(Path.GetDirectoryName(this._outputfile), Path.GetFileNameWithoutExtension(this._outputfile) + ".gsv");
                    break;
                }
            }

            // Protokolldatei
            this._logfile = logfile;

            // Zeichnungsdatei
            this._drawingfile = drawingfile;

            // Ausgabedateiöffnungsschalter
            this._openOutputFile = openOutputfile;

            // Koordinatentransformationen
            this._transformers = transformers;

            // Projektidentifikation
            this._projectId = projectId;

            // general flag for the use within a graphical user interface, no local IO at all
            this._silentMode = silent;

            // language
            _langCulture = langCulture;

            // Dateiformat bestimmen
            try
            {
                FileFormatInfo ffi;
                // If detection or parsing fails, _file stays null and a message is recorded. Run
                // then reports Error, while Suspend, Resume, Abort and FileFormat would throw.
                if (FileFormats.DetectFileFormat(inputfile, LangCulture, out ffi) == true)
                    this._file = (GenericFile)Activator.CreateInstance(ffi.FileParser, new Object[] { inputfile, ffi, formatOptions });
                else
                    throw new Exception( LangResx.GetString("proc_msgFileFormatError", LangCulture).Replace("{FILE}", inputfile));
                
                // Progress from the parser is forwarded only when not silent.
                if (!this._silentMode)
                    this._file.ProgressingEvent += new FileProcessor.ProgressingEventHandler(GenericFile_ProgressingEvent);
            }
            catch (FileNotFoundException ex)
            {
                if (!this._silentMode)
                    this._procMessages.Add(new WarningMessage(MessageType.FileAccessError, ex.Message, this._outputfile, MessageSource.Processing, this._descr));
            }
            catch (Exception ex)
            {
                if (!this._silentMode)
                    this._procMessages.Add(new WarningMessage(MessageType.FileFormatError, ex.Message, this._outputfile, MessageSource.Processing, this._descr));
            }
        }

        /// <summary>
        /// This is the extraction variant. It sets no output file and no transformers, so
        /// _transformers stays an empty list and Run takes the extraction branch.
        /// </summary>
        public FileProcessor(
            String descr,
            String inputfile,
            Object[] formatOptions,
            ref List<DataExtractor> dataExtractors,
            Int32 maxObjectsProcessed,
            String logfile,
            String projectId,
            CultureInfo langCulture,
            Boolean silent
            )
        {
            // Datei-Prozessor-Id (Erzeugungs-Timestamp)
            this._id = DateTime.Now.ToString("ddMMyyyyHHmmssff") + Interlocked.Increment(ref _idCount);

            // Beschreibung
            this._descr = descr;

            // Eingabedatei
            this._inputfile = inputfile;
            this._coordfile = inputfile;

            // Format-Optionen
            this._formatOptions = formatOptions;

            // Ausgabedateiöffnungsschalter
            this._openOutputFile = false;

            // Protokolldatei
            this._logfile = logfile;

            // Koordinatendatenauszüge
            this._dataExtractors = dataExtractors;

            // maximale Anzahl verarbeitbarer Objekte
            this._maxObjectsProcessed = maxObjectsProcessed;

            // Projektidentifikation
            this._projectId = projectId;
        
            // general flag for the use within a graphical user interface, no local IO at all
            this._silentMode = silent;

            // language
            _langCulture = langCulture;
            
            // Dateiformat bestimmen
            try
            {
                FileFormatInfo ffi;
                if (FileFormats.DetectFileFormat(inputfile, LangCulture, out ffi) == true)
                    this._file = (GenericFile)Activator.CreateInstance(ffi.FileParser, new Object[] { inputfile, ffi, formatOptions });
                else
                    throw new Exception(LangResx.GetString("proc_msgFileFormatError", LangCulture));
                
                if (!this._silentMode)
                    this._file.ProgressingEvent += new FileProcessor.ProgressingEventHandler(GenericFile_ProgressingEvent);
            }
            catch (FileNotFoundException ex)
            {
                if (!this._silentMode)
                    this._procMessages.Add(new WarningMessage(MessageType.FileAccessError, ex.Message, this._outputfile, MessageSource.Processing, this._descr));
            }
            catch (Exception ex)
            {
                if (!this._silentMode)
                    this._procMessages.Add(new WarningMessage(MessageType.FileFormatError, ex.Message, this._outputfile, MessageSource.Processing, this._descr));
            }
        }

        #endregion


        #region Public methods //////////////

        /// <summary>
        /// The clone shares the same transformer list instance. The report path keeps the output
        /// directory but takes the file name from reportfile, and the id is copied only when a
        /// transformer generates a report.
        /// </summary>
        public FileProcessor Clone(String reportfile)
        {
            // Dateiprozessorenobjekt klonen
            FileProcessor fp = new FileProcessor(this._descr, this._inputfile, this._formatOptions, this._outputfile, this._openOutputFile,
                this._transformers, this._logfile, this._drawingfile, this._projectId, _langCulture, this._silentMode);

            // Berichtsdatei ersetzen
            for (Int32 i = 0; i < this._transformers.Count; i++)
            {
                if ((this._transformers[i].DoGenerateReport()) && (reportfile != null))
                {
                    // Only the file name of reportfile is used; its own directory is discarded.
                    fp._reportfile = Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar + Path.GetFileName(reportfile);
                
                    // Id setzen
                    fp._id = this._id;

                    break;
                }
            }

            return fp;
        }

        public void Run()
        {
            // Aborted durch vorgängige Warnungen? A file that could not be read (no parser) goes
            // on: it ends once with an error below, and the log gets its header and summary.
            if ((_procMessages.Count > 0) && (this._file != null))
            {
                OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Error, 100, 0, 0));
                return;
            }

            // Start-Verarbeitungszeit notieren
            _startRunTime = DateTime.Now;
            
            // Start-Progressing melden
            if (!_silentMode)
                OnProgressing(new FileProcessingEventArgs(this, FileProcessingStatus.Active, 0, -1, 0));
            _isRunning = true;

            // Protokolldatei öffnen
            if (this._logfile != null)
            {
                // Files processed at the same time may share one log (the batch window's
                // calculation.log, a calculation's log): each appends its header, after a separator
                // when the log already holds data, and its summary, one file at a time.
                lock (_logLock)
                {
                    if (OpenLogFile(true) == true)
                    {
                        // Trennlinie schreiben?
                        if (this.fsLog.Position > 0)
                            this.swLog.Write("\r\n" + new String('-', _logLineWidth) + "\r\n");

                        // Dateikopf schreiben
                        this.swLog.Write(GetLogHeader());
                    }
                    CloseLogFile();
                }
            }

            // Transformation / Datenextraktion vornehmen
            if (this._file != null)
            {
                try
                {
                    // nur Datenextraktion
                    if ((this._transformers.Count == 0) && (this._dataExtractors.Count > 0))
                        this._file.ProcessOnTheFly(ref this._dataExtractors, this._maxObjectsProcessed);

                    // nur Transformation(en)
                    else if ((this._transformers.Count > 0) && (this._dataExtractors.Count == 0))
                    {
                        String tempFile = null;
                        String reportFile = null;
                        String diffsFile = null;
                        // This always ends up equal to _transformers.Count.
                        Int32 nTransfs = 0;

                        // Anzahl Transformationen bestimmen
                        for (Int32 i = 0; i < this._transformers.Count; i++)
                            nTransfs++;

                        List<String> intermFiles = new List<String>();
                        List<Transformer> singleTransfs = new List<Transformer>();

                        Transformer t = null;
                        Int32 nMaxTransf = 1;
                        for (Int32 i = 0; i < this._transformers.Count; i++)
                        {
                            singleTransfs.Add(this._transformers[i]);
                            t = this._transformers[i];
                            
                            // Zwischendatei unterscheiden
                            if (i < this._transformers.Count - 1)
                            {
                                tempFile =
                                    Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                    Path.GetFileNameWithoutExtension(this._outputfile) + "_" + (i + 1) +
                                    Path.GetExtension(this._outputfile);
                                intermFiles.Add(tempFile);
                            }
                            else
                            {
                                // When output and input are the same file, the last step writes to
                                // a temp file. The input is replaced by that temp file only after
                                // success.
                                if (this._outputfile == this._inputfile)
                                    tempFile = GetTempFile();
                                else
                                    tempFile = this._outputfile;
                            }

                            // Einzeltransformation oder bei mehreren Transformationen nur ggf. gebündelte onTheFly-Transformationen autorisieren
                            if ((!this._transformers[i].IsOnTheFly()) || (i == this._transformers.Count - 1))
                            {
                                if (this._transformers[i].DoGenerateReport())
                                {
                                    if (_transformers.Count > 1)
                                        reportFile =
                                            Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                            Path.GetFileNameWithoutExtension(this._outputfile) + "_" + (i + 1) + "_" +
                                            t.ToString().ToLowerInvariant() + ".html";
                                    else
                                        reportFile = this._reportfile;
                                }
                                else
                                    reportFile = null;

                                if (this._transformers[i].DoComputeDifferencesInputOutput())
                                {
                                    if (_transformers.Count > 1)
                                        diffsFile =
                                            Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                            Path.GetFileNameWithoutExtension(this._outputfile) + "_" + (i + 1) + "_" +
                                            t.ToString().ToLowerInvariant() + "_diff.csv";
                                    else
                                        diffsFile =
                                            Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                            Path.GetFileNameWithoutExtension(this._outputfile) + "_diff.csv";
                                }
                                else
                                    diffsFile = null;

                                // Einzel-/Teilschritt ausführen
                                if (singleTransfs[0].IsOnTheFly())
                                    this._file.ProcessOnTheFly(ref singleTransfs, tempFile, reportFile, diffsFile, this._drawingfile, ((Double)(nMaxTransf / nTransfs)), this._maxObjectsProcessed);
                                else
                                    this._file.PostProcess(ref t, tempFile, reportFile, diffsFile, this._drawingfile, ((Double)(nMaxTransf / nTransfs)), this._maxObjectsProcessed);

                                // Transformator zurückübergeben (General Parameters/Statistics)
                                this._transformers[i] = t;

                                // Transformationsliste neu beginnen
                                singleTransfs.Clear();
                                nMaxTransf++;
                            }

                            // Eingabedateinamen umsetzen für weitere Transformationen
                            this._file.SetFilename(tempFile);
                        }

                        // remove intermediate files
                        for (Int32 i = 0; i < intermFiles.Count; i++)
                        {
                            try 
                            {
                                File.Delete(intermFiles[i]);
                            }
                            catch (Exception)
                            {
                                // ignore
                            }
                        }

                        // Eingabedatei wegschreiben - wenn erwünscht
                        if ((this._outputfile == this._inputfile) && (!this._file.WasAborted))
                        {
                            try
                            {
                                // The original is deleted before the move; if the move then fails,
                                // the input is gone and only the temp file holds the result.
                                File.Delete(this._inputfile);
                                File.Move(tempFile, this._inputfile);
                            }
                            catch (Exception)
                            {
                                if (!this._silentMode)
                                    this._procMessages.Add(new WarningMessage(MessageType.FileAccessError, LangResx.GetString("proc_msgFileAccessError", LangCulture), this._inputfile, MessageSource.Processing, this._descr));
                            }
                        }
                    }

                    // warnings in file
                    if (this._file.ProcessingWarnings != null)
                    {
                        foreach (WarningMessage wrn in this._file.ProcessingWarnings)
                        {
                            if (wrn.File == null)
                                wrn.File = this._outputfile;
                        }
                    }
                  
                    // Übernahme der Warnungen vom Dateiprozessor
                    this._procMessages.AddRange(this._file.ProcessingWarnings);
                }
                catch (OutOfMemoryException)
                {
                    this._procMessages.Add(new WarningMessage(MessageType.OutOfMemory, LangResx.GetString("proc_msgOutOfMemoryWarnings", LangCulture), this._outputfile, MessageSource.Processing));
                }
                catch (IOException)
                {
                    this._procMessages.Add(new WarningMessage(MessageType.FileAccessError, LangResx.GetString("proc_msgFileAccessError", LangCulture).Replace("{FILE}", this._inputfile), this._inputfile, MessageSource.Processing));
                }
                catch (Exception)
                {
                    this._procMessages.Add(new WarningMessage(MessageType.FileFormatError, LangResx.GetString("proc_msgFileFormatError", LangCulture).Replace("{FILE}", this._inputfile), this._inputfile, MessageSource.Processing));
                }

                // Protokolldatei schliessen
                CloseLogFile();

                // Endverarbeitung melden
                if (this._file.WasAborted)
                    OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Cancelled, -1, -1, this._file.ProcessedPoints));
                else
                {
                    Int32 errCount = 0;
                    Int32 warnCount = 0;
                    Int32 infoCount = 0;
                    GetStats(out errCount, out warnCount, out infoCount);

                    // Fehlermeldungen
                    if (errCount > 0)
                        OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Error, 100, 0, this._file.ProcessedPoints));

                    // Warnungen
                    else if ((warnCount > 0) || (infoCount > 0))
                        OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Warning, 100, 0, this._file.ProcessedPoints));

                    // Keine Probleme
                    else
                        OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Success, 100, 0, this._file.ProcessedPoints));
                }
            }
            else
                OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Error, 100, 0, 0));


            // Protokolldatei nachträglich öffnen zur Ergänzung
            try
            {
                if (_logfile != null)
                    lock (_logLock)
                    {
                        // The log is reopened in append mode to add the summary after Terminated has
                        // fired, so _endRunTime is already set for the duration.
                        if (OpenLogFile(true) == true)
                            swLog.Write(GetLogSummary(true));

                        CloseLogFile();

                        // Protokolle der einzelnen Transformatoren in Datei(en) ausgeben
                        for (Int32 i = 0; i < _transformers.Count; i++)
                            _transformers[i].WriteLogfile(_logfile);
                    }
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                CloseLogFile();
            }
        }

        public void Suspend()
        {
            this._file.Suspend();
        }

        public void Resume()
        {
            this._file.Resume();
        }

        public void Abort()
        {
            this._file.Abort();
            // Cancelled is raised immediately, and Run raises Terminated again once the parser
            // stops.
            OnTerminated(new FileProcessingEventArgs(this, FileProcessingStatus.Cancelled, 100, 0, this._file.ProcessedPoints));
        }

        public Geometry[] GetGeometryById(Object[] id)
        {
            return null;
        }

        #endregion


        #region Private methods /////////////

        private void GetStats(out Int32 errCount, out Int32 warnCount, out Int32 infoCount)
        {
            infoCount = 0;
            warnCount = 0;
            errCount = 0;

            for (Int32 i = 0; i < _procMessages.Count; i++)
            {
                switch (this._procMessages[i].Importance)
                {
                    case MessageImportance.Information:
                        infoCount++;
                        break;

                    case MessageImportance.Warning:
                        warnCount++;
                        break;

                    case MessageImportance.Error:
                        errCount++;
                        break;
                }
            }
        }

        private Boolean OpenLogFile(Boolean append)
        {
            // Protokolldatei zum Schreiben öffnen oder anlegen
            try
            {
                // The non-short-circuit & still calls File.Exists when append is false; a missing
                // file in append mode falls back to Create.
                if (File.Exists(_logfile) & append)
                    this.fsLog = new FileStream(this._logfile, FileMode.Append);

                else
                    this.fsLog = new FileStream(this._logfile, FileMode.Create);

                this.swLog = new StreamWriter(this.fsLog, Encoding.Default);
            }
            catch (Exception)
            {
                if (!this._silentMode)
                    this._procMessages.Add(new WarningMessage(MessageType.FileAccessError, LangResx.GetString("proc_msgFileWritingError", LangCulture).Replace("{FILE}", this._logfile), this._logfile, MessageSource.Save, this._descr));

                // The failed-open path closes whatever streams are still held before giving up.
                CloseLogFile();
                // Clearing _logfile makes all later log steps of this run skip writing.
                this._logfile = null;

                return false;
            }

            return true;
        }

        public String GetLogHeader()
        {
            String logMsg = "";


            // Infokopf der Datei
            AssemblyName info = (Assembly.GetExecutingAssembly()).GetName();
            logMsg +=
                new String('-', _logLineWidth) + "\r\n" +
                LangResx.GetString("proc_msgLogSoftware", LangCulture).Replace("\\n", "\r\n").Replace("{VERSION}", info.Version.Major.ToString() + "." + info.Version.Minor.ToString()) + "\r\n" +
                DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\r\n" +
                new String('-', _logLineWidth) + "\r\n" + "\r\n";
            

            // Transformationsliste
            String transfsTitle = LangResx.GetString("proc_msgLogTransformers", LangCulture);
            logMsg += transfsTitle + "\r\n" 
                + new String('-', transfsTitle.Length) + "\r\n" + "\r\n";
            for (Int32 i = 0; i < _transformers.Count; i++)
            {
                logMsg +=
                    ((i + 1).ToString() + ":").PadRight(_logIndentWidth) +
                    _transformers[i].ToString() + "\r\n" +
                    new String(' ', _logIndentWidth) + new String('-', _transformers[i].ToString().Length) + "\r\n" + "\r\n" +
                    _transformers[i].TransformerSettings.ToDetailedString(_logIndentWidth, _logLineWidth, WriteFullPaths) +
                    "\r\n";
            }
            logMsg += new String('-', _logLineWidth) + "\r\n";

            return logMsg;
        }

        public String GetLogSummary(Boolean includeOutputFiles)
        {
            return GetLogSummary(-1, includeOutputFiles);
        }

        public String GetLogSummary(Int32 fileNumber, Boolean includeOutputFiles)
        {
            String logMsg = "";

            // evt. Dateinummer an Titel anhängen
            String titleMsg = "";
            // A positive fileNumber is inserted before the first colon of the localized title, and
            // every colon in that title is replaced; values of 0 or less leave the title
            // unchanged.
            if (fileNumber > 0)
                titleMsg = LangResx.GetString("proc_msgLogFile", LangCulture).Replace(":", " " + fileNumber + ":");
            else
                titleMsg = LangResx.GetString("proc_msgLogFile", LangCulture);

            // Input-Datei
            logMsg += "\r\n" + titleMsg + "\r\n"
                + new String('-', titleMsg.Length) + "\r\n" + "\r\n"
                + LangResx.GetString("proc_msgLogInput", LangCulture).PadRight(2 * _logIndentWidth);
            if (WriteFullPaths == true)
                logMsg += this._inputfile + "\r\n";
            else
                logMsg += Path.GetFileName(this._inputfile) + "\r\n";

            // Interlis-Modell-Datei (falls vorhanden)
            if (this._file != null)
            {
                if (this._file.FormatInfo.Name != null)
                {
                    if (this._file.FormatInfo.Name.CompareTo("INTERLIS1") == 0)
                    {
                        try
                        {
                            // A cast failure or any error while reading the model name is ignored,
                            // and the line is simply omitted.
                            String modelFile = ((Interlis1File)this._file).GetInputModelFilename();
                            if (modelFile != null)
                            {
                                if (WriteFullPaths == false)
                                    modelFile = Path.GetFileName(modelFile);

                                logMsg +=
                                    LangResx.GetString("proc_msgLogIliModel", LangCulture).PadRight(2 * _logIndentWidth) +
                                    modelFile + "\r\n" + "\r\n";
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore
                        }
                    }
                }
            }

            // World-Datei (bei Raster) (falls vorhanden)
            if (this._file != null)
            {
                if (this._file.FormatInfo.Type == FileFormatType.ImageMetadata)
                {
                    try
                    {
                        RasterImage rd = ((RasterImage)this._file);
                        if ((rd.GetFormatName().CompareTo("WORLDFILE") == 0) && (rd.GetImageFilename() != null))
                        {
                            logMsg +=
                                LangResx.GetString("proc_msgLogImage", LangCulture).PadRight(2 * _logIndentWidth);
                            if (WriteFullPaths == true)
                            
                                logMsg += rd.GetImageFilename() + "\r\n" + "\r\n";
                            else
                                logMsg += Path.GetFileName(rd.GetImageFilename()) + "\r\n" + "\r\n";
                        }
                    }
                    catch (Exception)
                    {
                        // Ignore
                    }
                }
            }
            
            // Output-Dateien
            if (includeOutputFiles == true)
            {
                // Output-Datei
                logMsg += LangResx.GetString("proc_msgLogOutput", LangCulture).PadRight(2 * _logIndentWidth);
                if (WriteFullPaths == true)
                    logMsg += this._outputfile + "\r\n";
                else
                    logMsg += Path.GetFileName(this._outputfile) + "\r\n";

                // Interlis-Modell-Datei (falls vorhanden)
                if (this._file != null)
                {
                    if (this._file.FormatInfo.Name != null)
                    {
                        if (this._file.FormatInfo.Name.CompareTo("INTERLIS1") == 0)
                        {
                            try
                            {
                                String modelFile = ((Interlis1File)this._file).GetOutputModelFilename();
                                if (modelFile != null)
                                {
                                    if (WriteFullPaths == false)
                                        modelFile = Path.GetFileName(modelFile);

                                    logMsg +=
                                        LangResx.GetString("proc_msgLogIliModel", LangCulture).PadRight(2 * _logIndentWidth) +
                                        modelFile + "\r\n";
                                }
                            }
                            catch (Exception)
                            {
                                // Ignore
                            }
                        }
                    }
                }

                // Zwischen-, Bericht- und Differenzendatei(en) (falls vorhanden)
                logMsg += "\r\n";

                // These names are rebuilt with the same rules Run uses, so any change to naming in
                // Run must be mirrored here.
                List<String> outFilesTemp = new List<String>();
                List<String> outFilesReport = new List<String>();
                List<String> outFilesDiffs = new List<String>();

                for (Int32 i = 0; i < _transformers.Count; i++)
                {
                    // Zwischendatei unterscheiden
                    if (i < this._transformers.Count - 1)
                        outFilesTemp.Add(Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                            Path.GetFileNameWithoutExtension(this._outputfile) + "_" + (i + 1) +
                            Path.GetExtension(this._outputfile));

                    // Einzeltransformation oder bei mehreren Transformationen nur ggf. gebündelte onTheFly-Transformationen autorisieren
                    if ((!this._transformers[i].IsOnTheFly()) || (i == this._transformers.Count - 1))
                    {
                        if (this._transformers[i].DoGenerateReport())
                        {
                            if (_transformers.Count > 1)
                                outFilesReport.Add(
                                    Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                    Path.GetFileNameWithoutExtension(this._outputfile) + "_" + (i + 1) + "_" +
                                    this._transformers[i].ToString().ToLowerInvariant() + ".html");
                            else
                                outFilesReport.Add(
                                    Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                    Path.GetFileNameWithoutExtension(this._outputfile) + ".html");
                        }

                        if (this._transformers[i].DoComputeDifferencesInputOutput())
                        {
                            if (_transformers.Count > 1)
                                outFilesDiffs.Add(
                                    Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                    Path.GetFileNameWithoutExtension(this._outputfile) + "_" + (i + 1) + "_" +
                                    this._transformers[i].ToString().ToLowerInvariant() + "_diff.csv");
                            else
                                outFilesDiffs.Add(
                                    Path.GetDirectoryName(this._outputfile) + Path.DirectorySeparatorChar +
                                    Path.GetFileNameWithoutExtension(this._outputfile) + "_diff.csv");
                        }
                    }
                }
                if (outFilesTemp.Count > 0)
                {
                    // The first intermediate file is padded to four indents, while the other
                    // labels in this block use two.
                    if (WriteFullPaths == true)
                        logMsg += LangResx.GetString("proc_msgLogIntermediate", LangCulture).PadRight(4 * _logIndentWidth) + outFilesTemp[0] + "\r\n";
                    else
                        logMsg += LangResx.GetString("proc_msgLogIntermediate", LangCulture).PadRight(4 * _logIndentWidth) + Path.GetFileName(outFilesTemp[0]) + "\r\n";

                    for (Int32 i = 1; i < outFilesTemp.Count; i++)
                    {
                        if (WriteFullPaths == true)
                            logMsg += "".PadRight(2 * _logIndentWidth) + outFilesTemp[i] + "\r\n";
                        else
                            logMsg += "".PadRight(2 * _logIndentWidth) + Path.GetFileName(outFilesTemp[i]) + "\r\n";
                    }
                }
                if (outFilesReport.Count > 0)
                {
                    String rptText = "proc_msgLogReport";
                    // The plural resource key is used when there is more than one report.
                    if (outFilesReport.Count > 1)
                        rptText = "proc_msgLogReports";

                    if (WriteFullPaths == true)
                        logMsg += LangResx.GetString(rptText, LangCulture).PadRight(2 * _logIndentWidth) + outFilesReport[0] + "\r\n";
                    else
                        logMsg += LangResx.GetString(rptText, LangCulture).PadRight(2 * _logIndentWidth) + Path.GetFileName(outFilesReport[0]) + "\r\n";

                    for (Int32 i = 1; i < outFilesReport.Count; i++)
                    {
                        if (WriteFullPaths == true)
                            logMsg += "".PadRight(2 * _logIndentWidth) + outFilesReport[i] + "\r\n";
                        else
                            logMsg += "".PadRight(2 * _logIndentWidth) + Path.GetFileName(outFilesReport[i]) + "\r\n";
                    }
                }
                if (outFilesDiffs.Count > 0)
                {
                    if (WriteFullPaths == true)
                        logMsg += LangResx.GetString("proc_msgLogDifferences", LangCulture).PadRight(2 * _logIndentWidth) + outFilesDiffs[0] + "\r\n";
                    else
                        logMsg += LangResx.GetString("proc_msgLogDifferences", LangCulture).PadRight(2 * _logIndentWidth) + Path.GetFileName(outFilesDiffs[0]) + "\r\n";

                    for (Int32 i = 1; i < outFilesDiffs.Count; i++)
                    {
                        if (WriteFullPaths == true)
                            logMsg += "".PadRight(2 * _logIndentWidth) + outFilesDiffs[i] + "\r\n";
                        else
                            logMsg += "".PadRight(2 * _logIndentWidth) + Path.GetFileName(outFilesDiffs[i]) + "\r\n";
                    }
                }

                if ((outFilesTemp.Count > 0) || (outFilesReport.Count > 0) || (outFilesDiffs.Count > 0))
                    logMsg += "\r\n";
            }
            else
                logMsg += "\r\n";

            // World-Datei (bei Raster) (falls vorhanden)
            if (this._file != null)
            {
                if (((this._file.FormatInfo.Type == FileFormatType.ImageMetadata) || (this._file.FormatInfo.Type == FileFormatType.Image)) && (_transformers.Count > 0))
                {
                    String ifn, ofn;
                    // Only the first transformer's reference systems decide the raster section,
                    // even when the run is a chain; a data extraction (no transformer) has none.
                    Int32 isrid = _transformers[0].GetInputReferenceSystemId(out ifn);
                    Int32 osrid = _transformers[0].GetOutputReferenceSystemId(out ofn);

                    // The raster section is written only when input and output systems differ, or
                    // when both ids are 0. It relies on _formatOptions[1] holding
                    // RasterTransformationSettings; otherwise the catch writes the raster error
                    // text.
                    if ((isrid != osrid) || ((isrid == 0) && (osrid == 0)))
                    {
                        logMsg += LangResx.GetString("proc_msgLogRasterTitle", LangCulture) + "\r\n"
                            + new String('-', LangResx.GetString("proc_msgLogRasterTitle", LangCulture).Length) + "\r\n" + "\r\n";

                        try
                        {
                            RasterTransformationSettings par = (RasterTransformationSettings)_formatOptions[1];
                            RasterImage rd = par.RasterImage.RasterImageObject;

                            // Informationen über die Rastergrösse etc.
                            logMsg += LangResx.GetString("proc_msgLogRasterProperties", LangCulture).PadRight(2 * _logIndentWidth);
                            if ((rd.GetSize().Width == 0) || (rd.GetSize().Height == 0))
                                logMsg += "? x ?";
                            else
                                logMsg +=
                                    rd.GetWidth().ToString("#,###0") + " x " + rd.GetHeight().ToString("#,###0");
                            logMsg += " pixels, ";
                            Double rasterpixelsize = rd.GetXSize();
                            if (rasterpixelsize == 0)
                                logMsg += "?";
                            else
                                logMsg += rasterpixelsize;
                            logMsg += " m/pixel\r\n";

                            String fmto;
                            // The number of decimals follows the pixel size: up to 0.25 m gives
                            // two decimals, up to 1 m gives one, and anything coarser gives whole
                            // metres.
                            if (rasterpixelsize <= 0.25)
                                fmto = "#,###0.00";
                            else if (rasterpixelsize <= 1.00)
                                fmto = "#,###0.0";
                            else
                                fmto = "#,###0";

                            // spezielle Transformationsrichtungen
                            Point[] drp = rd.GetExtents();
                            Double xCorr = 0;
                            Double yCorr = 0;
                            // Between reference systems 21781 and 21782 the expected shift is a
                            // fixed translation of 600000 / 200000 m, with the sign following the
                            // direction. It is only written to the log and later feeds the
                            // residual comparison.
                            if ((isrid == 21781) && (osrid == 21782))
                            {
                                xCorr = -600000;
                                yCorr = -200000;
                                logMsg +=
                                    LangResx.GetString("proc_msgLogRasterTranslation", LangCulture).PadRight(2 * _logIndentWidth) +
                                    "+" + xCorr.ToString(fmto) + " m / +" + yCorr.ToString(fmto) + " m\r\n";
                                // Values are prefixed with "+" unconditionally, so a negative
                                // number would read "+-"; this collapses it to a plain "-". The
                                // replace runs over the whole message built so far, not only the
                                // new line.
                                logMsg = logMsg.Replace("+-", "-");
                            }
                            else if ((isrid == 21782) && (osrid == 21781))
                            {
                                xCorr = 600000;
                                yCorr = 200000;
                                logMsg +=
                                    LangResx.GetString("proc_msgLogRasterTranslation", LangCulture).PadRight(2 * _logIndentWidth) +
                                    "+" + xCorr.ToString(fmto) + " m / +" + yCorr.ToString(fmto) + " m\r\n";
                                logMsg = logMsg.Replace("+-", "-");
                            }

                            // auch bei onTheFly (dort noch keine Messdaten verfügbar)
                            if ((isrid == 2056) || (osrid == 2056) || ((isrid == 0) && (osrid == 0)))
                            {
                                // globale Mosaike
                                if (par.TransformationMode == RasterTransformationSettings.RasterTransformationMode.GlobalMosaic)
                                {
                                    xCorr = par.ConstantShift[0];
                                    yCorr = par.ConstantShift[1];
                                    logMsg +=
                                        LangResx.GetString("proc_msgLogRasterTranslation", LangCulture).PadRight(2 * _logIndentWidth) +
                                        "+" + xCorr.ToString(fmto) + " m / +" + yCorr.ToString(fmto) + " m\r\n";
                                    logMsg = logMsg.Replace("+-", "-");
                                }
                                else
                                {
                                    // Festpunkt ermitteln, kein COG
                                    if ((par.TransformationMode == RasterTransformationSettings.RasterTransformationMode.Single) || (par.MosaicCenter == null))
                                    {
                                        // aktive Transformierte berücksichtigen? ist eigentlich immer ok
                                        if ((rd.GetWidth() == 0) || (rd.GetHeight() == 0))
                                        {
                                            logMsg +=
                                                LangResx.GetString("proc_msgLogRasterAnchor", LangCulture) + "\r\n" +
                                                "".PadRight(2 * _logIndentWidth) + rd.GetXUpperLeft().ToString(fmto) +
                                                " / " + rd.GetYUpperLeft().ToString(fmto) + " (" + LangResx.GetString("proc_msgLogRasterAnchorUl", LangCulture) + ")\r\n";
                                            Point dp1 = new Point(rd.GetXUpperLeft(), rd.GetYUpperLeft());
                                            Point tp1 = null;
                                            _transformers[0].Execute(dp1, 0, true, out tp1);
                                            // Kontrolle bei onTheFly, wo rd nicht nachgeführt wird
                                            if (!_transformers[0].IsOnTheFly())
                                            {
                                                Point[] tps = null;
                                                _transformers[0].Execute(null, null, null, true, out tps);
                                                if ((tps != null) && (tps.Length > 0))
                                                    tp1 = tps[tps.Length - 1];
                                            }

                                            if (tp1 != null)
                                            {
                                                // The shift is the transformed anchor minus the
                                                // original anchor. Example: E 2600000 -> 2600001.2
                                                // gives xCorr 1.2.
                                                xCorr = tp1.E - dp1.E;
                                                yCorr = tp1.N - dp1.N;
                                                tp1 = null;
                                                dp1 = null;
                                            }
                                        }
                                        else
                                        {
                                            logMsg +=
                                                LangResx.GetString("proc_msgLogRasterAnchor", LangCulture) + "\r\n" +
                                                "".PadRight(2 * _logIndentWidth) + rd.GetXCenter().ToString(fmto) +
                                                " / " + rd.GetYCenter().ToString(fmto) + " (" + LangResx.GetString("proc_msgLogRasterAnchorCog", LangCulture) + ")\r\n";
                                            Point dp1 = new Point(rd.GetXCenter(), rd.GetYCenter());
                                            Point tp1 = null;
                                            _transformers[0].Execute(dp1, 0, false, out tp1);
                                            // Kontrolle bei onTheFly, wo rd nicht nachgeführt wird
                                            if (!_transformers[0].IsOnTheFly())
                                            {
                                                Point[] tps = null;
                                                _transformers[0].Execute(null, null, null, false, out tps);
                                                if ((tps != null) && (tps.Length > 0))
                                                    tp1 = tps[tps.Length - 1];
                                            }

                                            if (tp1 != null)
                                            {
                                                xCorr = tp1.E - dp1.E;
                                                yCorr = tp1.N - dp1.N;
                                                tp1 = null;
                                                dp1 = null;
                                            }
                                        }
                                    }
                                    // Festpunkt Mosaikphotogrammetrie
                                    else
                                    {
                                        logMsg +=
                                            LangResx.GetString("proc_msgLogRasterAnchor", LangCulture) + "\r\n" +
                                            "".PadRight(2 * _logIndentWidth) + par.MosaicCenter[0].ToString(fmto) + 
                                            " / " + par.MosaicCenter[1].ToString(fmto) + " (" + LangResx.GetString("proc_msgLogRasterAnchorMosaic", LangCulture) + ")\r\n";
                                        Point dp1 = new Point(par.MosaicCenter[0], par.MosaicCenter[1]);
                                        Point tp1 = null;
                                        _transformers[0].Execute(dp1, 0, false, out tp1);
                                        // Kontrolle bei onTheFly, wo rd nicht nachgeführt wird
                                        if (!_transformers[0].IsOnTheFly())
                                        {
                                            Point[] tps = null;
                                            _transformers[0].Execute(null, null, null, false, out tps);
                                            if ((tps != null) && (tps.Length > 0))
                                                tp1 = tps[tps.Length - 1];
                                        }

                                        if (tp1 != null)
                                        {
                                            xCorr = tp1.E - dp1.E;
                                            yCorr = tp1.N - dp1.N;
                                            tp1 = null;
                                            dp1 = null;
                                        }
                                    }
                                }
                            }

                            // Residuen ermitteln
                            // aktive Transformierte berücksichtigen? ist eigentlich immer ok
                            if ((rd.GetWidth() == 0) || (rd.GetHeight() == 0))
                                logMsg +=
                                    LangResx.GetString("proc_msgLogRasterResiduals", LangCulture) + "\r\n" +
                                    "".PadRight(2 * _logIndentWidth) + LangResx.GetString("proc_msgLogRasterNoResidual", LangCulture) + "\r\n";
                            else
                            {
                                Point dp1 = new Point(drp[0].E, drp[0].N);
                                Point dp2 = new Point(drp[1].E, drp[1].N);
                                Point dp3 = new Point(drp[2].E, drp[2].N);
                                Point dp4 = new Point(drp[3].E, drp[3].N);

                                _transformers[0].Execute(dp1, 0, false, out dp1);
                                _transformers[0].Execute(dp2, 0, false, out dp2);
                                _transformers[0].Execute(dp3, 0, false, out dp3);
                                _transformers[0].Execute(dp4, 0, false, out dp4);

                                // Daten-Punktmenge from coordinates file
                                if (!_transformers[0].IsOnTheFly())
                                {
                                    Point[] tps = null;
                                    _transformers[0].Execute(null, null, null, false, out tps);
                                    if ((tps != null) && (tps.Length > 0))
                                    {
                                        // The last four points returned by the batch call are
                                        // taken as the four extent corners in order, so this
                                        // assumes the transformer appends them last and in the
                                        // same order as drp; a shorter array would throw and land
                                        // in the generic raster error text.
                                        dp1 = tps[tps.Length - 4];
                                        dp2 = tps[tps.Length - 3];
                                        dp3 = tps[tps.Length - 2];
                                        dp4 = tps[tps.Length - 1];
                                    }
                                }

                                // Each residual compares the transformed corner with the original
                                // corner moved by the constant shift. Example: corner E 2600000,
                                // shift +0, transformed E 2600000.3 gives dE +0.3.
                                Double dedn1 = dp1.E - (drp[0].E + xCorr);
                                Double dnde1 = dp1.N - (drp[0].N + yCorr);
                                Double dist1 = Math.Sqrt(dedn1*dedn1 + dnde1*dnde1);
                                Double dedn2 = dp2.E - (drp[1].E + xCorr);
                                Double dnde2 = dp2.N - (drp[1].N + yCorr);
                                Double dist2 = Math.Sqrt(dedn2 * dedn2 + dnde2 * dnde2);
                                Double dedn3 = dp3.E - (drp[2].E + xCorr);
                                Double dnde3 = dp3.N - (drp[2].N + yCorr);
                                Double dist3 = Math.Sqrt(dedn3 * dedn3 + dnde3 * dnde3);
                                Double dedn4 = dp4.E - (drp[3].E + xCorr);
                                Double dnde4 = dp4.N - (drp[3].N + yCorr);
                                Double dist4 = Math.Sqrt(dedn4 * dedn4 + dnde4 * dnde4);

                                Double maxDist = dist1;
                                if (dist2 > maxDist)
                                    maxDist = dist2;
                                if (dist3 > maxDist)
                                    maxDist = dist3;
                                if (dist4 > maxDist)
                                    maxDist = dist4;

                                // Per-corner residuals are listed only when the worst one reaches
                                // half a pixel. Example: at 0.5 m/pixel, a maximum of 0.25 m or
                                // more prints the four corner lines, while 0.2 m prints only the
                                // maximum.
                                if (maxDist >= rasterpixelsize / 2)
                                {
                                    logMsg +=
                                        LangResx.GetString("proc_msgLogRasterResiduals", LangCulture) + "\r\n" +
                                        "".PadRight(2 * _logIndentWidth) + LangResx.GetString("proc_msgLogRasterUl", LangCulture).PadRight(2 * _logIndentWidth) + "+" + dedn1.ToString(fmto) + " / +" + dnde1.ToString(fmto) + " / " + dist1.ToString(fmto) + "\r\n" +
                                        "".PadRight(2 * _logIndentWidth) + LangResx.GetString("proc_msgLogRasterUr", LangCulture).PadRight(2 * _logIndentWidth) + "+" + dedn2.ToString(fmto) + " / +" + dnde2.ToString(fmto) + " / " + dist2.ToString(fmto) + "\r\n" +
                                        "".PadRight(2 * _logIndentWidth) + LangResx.GetString("proc_msgLogRasterLl", LangCulture).PadRight(2 * _logIndentWidth) + "+" + dedn3.ToString(fmto) + " / +" + dnde3.ToString(fmto) + " / " + dist3.ToString(fmto) + "\r\n" +
                                        "".PadRight(2 * _logIndentWidth) + LangResx.GetString("proc_msgLogRasterLr", LangCulture).PadRight(2 * _logIndentWidth) + "+" + dedn4.ToString(fmto) + " / +" + dnde4.ToString(fmto) + " / " + dist4.ToString(fmto) + "\r\n";
                                    logMsg = logMsg.Replace("+-", "-");
                                }

                                logMsg +=
                                    LangResx.GetString("proc_msgLogRasterMaxResidual", LangCulture).PadRight(2 * _logIndentWidth) +
                                    (LangResx.GetString("proc_msgLogRasterMaxResidualValues", LangCulture).Replace("{METERS}", maxDist.ToString(fmto)).Replace("{PIXELS}", (maxDist / rasterpixelsize).ToString("0.0"))) +  "\r\n" + "\r\n";
                            }
                        }
                        catch (Exception)
                        {
                            logMsg +=
                                LangResx.GetString("proc_msgLogRasterError", LangCulture) + "\r\n" + "\r\n";
                        }
                    }
                }
            }


            // Bearbeitungsdauer ermitteln            
            TimeSpan duration = _endRunTime.Subtract(_startRunTime);
            // Minutes are floored from the total span, so runs over an hour still show as minutes.
            // Example: 75 s -> 1'15".
            String durationMsg = " " + Math.Abs(Math.Floor(duration.TotalMinutes)).ToString("0") + "'" + duration.Seconds.ToString("00") + "\".";

            
            // Rückmeldungen
            if (_procMessages.Count > 0)
            {
                Int32 infoCount = 0;
                Int32 warnCount = 0;
                Int32 errCount = 0;
                String procMessages = "";
                
                const Int32 MaximumWarningMessagesPerFile = 1000;
                Int32 _nMaxMsgs = MaximumWarningMessagesPerFile;
                
                for (Int32 i = 0; i < _procMessages.Count; i++)
                {
                    procMessages += _procMessages[i].ToString(_logIndentWidth, i + 1, LangCulture) + "\r\n";

                    switch (this._procMessages[i].Importance)
                    {
                        case MessageImportance.Information:
                            infoCount++;
                            break;

                        case MessageImportance.Warning:
                            warnCount++;
                            break;

                        case MessageImportance.Error:
                            errCount++;
                            break;
                    }

                    // Messages are numbered from 1, so the cutoff is checked after appending and
                    // counting. At most 1001 messages are written, and the counts then cover only
                    // the messages written.
                    if (i >= _nMaxMsgs)
                    {
                        procMessages += LangResx.GetString("proc_msgTooManyErrors", LangCulture).Replace("{NUMBER}", (_procMessages.Count - _nMaxMsgs).ToString()).Replace("\\n", "\r\n") + "\r\n";
                        break;
                    }
                }
                
                if ((this._file != null) && (this._file.WasAborted))
                    logMsg +=
                        LangResx.GetString("proc_msgLogEndAbort", LangCulture) + "\r\n";
                else
                {
                    // Anzahl Meldungen vermerken
                    String stat = "";
                    if (errCount > 0)
                        stat = LangResx.GetString("proc_msgLogEndError", LangCulture).Replace("{NUMBER}", errCount.ToString());
                    else if ((warnCount > 0) || (infoCount > 0))
                        stat = LangResx.GetString("proc_msgLogEndWarning", LangCulture).Replace("{NUMBER}", (warnCount + infoCount).ToString());

                    // Anzahl bearbeitete Objekte
                    Int64 pf = 0;
                    if (this._file != null)
                        pf = this._file.ProcessedPoints;

                    logMsg +=
                        stat + "\r\n" +
                        new String('-', stat.Length) + "\r\n" + "\r\n" +
                        procMessages + "\r\n" +
                        LangResx.GetString("proc_msgLogEndPoints", LangCulture).Replace("{NUMBER}", pf.ToString()) + durationMsg + "\r\n";
                }
            }
            else
            {
                // Ernsthafter Abbruch durch ungültiges Input
                if ((this._file != null) && (this._file.WasAborted))
                    logMsg +=
                        LangResx.GetString("proc_msgLogEndAbort", LangCulture) + "\r\n";
                else
                    logMsg +=
                        LangResx.GetString("proc_msgLogEndSuccess", LangCulture).Replace("{NUMBER}", this._file.ProcessedPoints.ToString()) + durationMsg + "\r\n";
            }
                        

            // Infokopf unten
            logMsg +=
                "\r\n" + new String('-', _logLineWidth) + "\r\n";

            return logMsg;
        }

        private void CloseLogFile()
        {
            if (this.swLog != null)
            {
                this.swLog.Close();
            }
            if (this.fsLog != null)
            {
                this.fsLog.Close();
            }
        }

        private static String GetTempFile()
        {
            if (Settings.Default.DirTemp != "")
            {
                String tempPath = Settings.Default.DirTemp;
                if (!tempPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    tempPath += Path.DirectorySeparatorChar;

                // A configured temp directory gets a random name, which does not create the file.
                // Otherwise Path.GetTempFileName creates an empty file that the output then
                // overwrites.
                return tempPath + Path.GetRandomFileName();
            }

            return Path.GetTempFileName();
        } 
        
        #endregion


        #region Private events //////////////

        private void GenericFile_ProgressingEvent(object sender, FileProcessor.FileProcessingEventArgs e)
        {
            OnProgressing(e);
        }

        #endregion
    }
}
