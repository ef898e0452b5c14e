using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    /// <summary>
    /// Generischer Dateityp mit der Basisfunktionalität für die Dateibearbeitung
    /// von GeoSuite.
    /// </summary>
    public class GenericFile
    {
        /// <summary>
        /// Dateiname der zu verarbeitenden Datei
        /// </summary>
        protected string _filename;

        /// <summary>
        /// Dateiformatsinformationen der zu verarbeitenden Datei
        /// </summary>
        protected FileFormatInfo _format;

        /// <summary>
        /// Formatoptionen der zu verarbeitenden Datei
        /// </summary>
        protected object[] _formatOptions;

        /// <summary>
        /// Eine Liste der während der Verarbeitung aufgetretenen Warnmeldungen
        /// </summary>
        protected List<WarningMessage> _warnings = new List<WarningMessage>();

        /// <summary>
        /// Anzahl der bis zum Zeitpunkt verarbeiteten Punkte
        /// </summary>
        protected int _procPoints;

        /// <summary>
        /// Id (laufende Nummer) des aktuell verarbeiteten Datenobjektes
        /// (z.B. Zeilennummer bei Textdateien, Objektid bei Datenbanken)
        /// </summary>
        protected int _currentObjectId;

        /// <summary>
        /// Aktuell für die Datentransformationen angewendeter Transformer
        /// </summary>
        protected Transformer _currentTransformer;

        /// <summary>
        /// Ist true, falls die Dateibearbeitung suspendiert wurde
        /// </summary>
        protected bool _doSuspend;

        /// <summary>
        /// Ist true, falls die Dateibearbeitung abgebrochen wurde
        /// </summary>
        protected bool _doAbort;

        /// <summary>
        /// Anzahl der bei der letzten Fortschrittsmeldung verarbeiteten Punkte
        /// </summary>
        private int _prevProcPoints;
        /// <summary>
        /// Ausgabeprozentsatz beim Start der Transformation
        /// </summary>
        protected int _transformerPercentStart;
        /// <summary>
        /// Umrechnungsfaktor der Transformer-Meldungsprozente in Prozente gesamt
        /// </summary>
        protected double _transformerPercentFactor = 1.0;

        /// <summary>
        /// Der Dateiformatstyp
        /// </summary>
        public FileFormatInfo FormatInfo { get { return _format; } }

        /// <summary>
        /// Anzahl der bis zum Zeitpunkt verarbeiteten Punkte
        /// </summary>
        public long ProcessedPoints { get { return _procPoints; } }

        /// <summary>
        /// Id (laufende Nummer) des aktuell verarbeiteten Datenobjektes
        /// (z.B. Zeilennummer bei Textdateien, Objektid bei Datenbanken)
        /// </summary>
        public int CurrentLineOrObjectId { get { return _currentObjectId; } }

        /// <summary>
        /// Flag, ob die Dateibearbeitung vorzeitig abgebrochen wurde
        /// </summary>
        public bool WasAborted { get { return _doAbort; } }

        /// <summary>
        /// Liste der während der Verarbeitung aufgetretenen Warnmeldungen
        /// </summary>
        public WarningMessage[] ProcessingWarnings { get { return _warnings.ToArray(); } }

        /// <summary>
        /// Prozenwert, um mögliche Durchfahrfehler zu verhindern
        /// </summary>
        private int _prevPercent = -1;

        #region FileProcessor Event

        /// <summary>
        /// Das 'Progressing'-Event, welches das Fortschreiten der Dateibearbeitung
        /// signalisiert (in Prozent).
        /// </summary>
        public event FileProcessor.ProgressingEventHandler ProgressingEvent;

        /// <summary>
        /// Triggert das Progressing-Event mit Prozentangabe.
        /// </summary>
        /// <param name="percent">Prozent der fertiggestellten Bearbeitung</param>
        /// <param name="estimatedRemainingSeconds">geschätzte Anzahl verbleibender Sekunden</param>
        protected virtual void OnProgressing(int percent, long estimatedRemainingSeconds = -1)
        {
            // Progress is reported only for a negative percent, a jump of more than 5 points, the
            // values 1 or 100, or at least 1000 points since the last report, so a long file does
            // not flood listeners with one event per line.
            if (percent < 0 || percent > _prevPercent + 5 || percent == 1 ||
                percent == 100 || _procPoints - _prevProcPoints >= 1000)
            {
                // With no subscriber the event is skipped, but the throttle state below is still
                // advanced, so the next report is measured from this call.
                if (ProgressingEvent != null)
                {
                    ProgressingEvent(this, new FileProcessor.FileProcessingEventArgs(null, FileProcessor.FileProcessingStatus.Active, percent, estimatedRemainingSeconds, _procPoints));
                }
                // Remembering the last reported percent and point count keeps the throttle
                // working; resetting _prevPercent to -1 forces the next call through.
                _prevPercent = percent;
                _prevProcPoints = _procPoints;
            }
        }

        #endregion

        #region Warning Event

        /// <summary>
        /// Triggert das Event für Warnmeldungen
        /// </summary>
        /// <param name="message">Die Warnmeldung welche das Event 'feuert'.</param>
        protected virtual void OnWarning(WarningMessage message)
        {
            // Warnings are only collected here; callers read them afterwards through
            // ProcessingWarnings, which returns a copy.
            _warnings.Add(message);
        }

        #endregion

        #region Construction

        /// <summary>
        /// Konstruktor der GenericFile-Klasse.
        /// </summary>
        /// <param name="filename">Dateiname</param>
        /// <param name="format">Metainformationen der Dateiformats</param>
        /// <param name="formatOptions">Dateiformatsoptionen</param>
        public GenericFile(string filename, FileFormatInfo format, object[] formatOptions)
        {
            // The format is not stored here; a derived class must set _format itself, otherwise
            // FormatInfo stays null.
            _filename = filename;
            _formatOptions = formatOptions;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Diese Methode wendet einen Transformer auf die aktuelle Datei an.
        /// </summary>
        /// <param name="transformer">Transformation</param>
        /// <param name="outputfile">Ausgabedatei</param>
        /// <param name="reportfile">Reportdatei</param>
        /// <param name="differencesfile">Differenzendatei</param>
        /// <param name="drawingfile">Planzeichnungsdatei</param>
        /// <param name="progressPercentFactor">Durchfahranteil des Transformer im gesamten Durchfahrprozess</param>
        /// <param name="maxObjectsTransformed">maximal zu transformierende Objektanzahl</param>
        internal virtual void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsTransformed)
        {
            // Counters, flags and warnings are reset so that one instance can be reused for
            // several runs without carrying state over.
            _procPoints = 0;
            _currentObjectId = 0;
            _doSuspend = false;
            _doAbort = false;
            _warnings.Clear();
            // Unsubscribing before subscribing keeps exactly one handler per transformer, even
            // when the same transformer is passed in again.
            transformer.ExecutionWarning -= Transformer_ExecutionWarning;
            transformer.ExecutionWarning += Transformer_ExecutionWarning;
            transformer.ExecutionProgress -= Transformer_ExecutionProgress;
            transformer.ExecutionProgress += Transformer_ExecutionProgress;
        }

        /// <summary>
        /// Diese Methode wendet on the fly Transformer auf die aktuelle Datei an.
        /// </summary>
        /// <param name="transformers">Transformer</param>
        /// <param name="outputfile">Ausgabedatei</param>
        /// <param name="reportfile">Reportdatei</param>
        /// <param name="differencesfile">Differenzendatei</param>
        /// <param name="drawingfile">Planzeichnungsdatei</param>
        /// <param name="progressPercentFactor">Durchfahranteil des Transformer im gesamten Durchfahrprozess</param>
        /// <param name="maxObjectsTransformed">maximal zu transformierende Objektanzahl</param>
        internal virtual void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsTransformed)
        {
            _procPoints = 0;
            _currentObjectId = 0;
            _doSuspend = false;
            _doAbort = false;
            _warnings.Clear();
            // Each transformer in the chain gets its handlers, so warnings and progress from every
            // step reach this file object.
            for (int i = 0; i < transformers.Count; i++)
            {
                transformers[i].ExecutionWarning -= Transformer_ExecutionWarning;
                transformers[i].ExecutionWarning += Transformer_ExecutionWarning;
                transformers[i].ExecutionProgress -= Transformer_ExecutionProgress;
                transformers[i].ExecutionProgress += Transformer_ExecutionProgress;

            }
        }

        /// <summary>
        /// Diese Methode wendet on the fly Extractor auf die aktuelle Datei an.
        /// </summary>
        /// <param name="extractors">Extractor</param>
        internal virtual void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsTransformed)
        {
            _procPoints = 0;
            _currentObjectId = 0;
            _doSuspend = false;
            _doAbort = false;
            _warnings.Clear();
            for (int i = 0; i < extractors.Count; i++)
            {
                // Extracted geometries from an earlier run are cleared first so results do not
                // accumulate across runs.
                extractors[i].ClearExtractedGeometries();
                extractors[i].ExecutionWarning -= Transformer_ExecutionWarning;
                extractors[i].ExecutionWarning += Transformer_ExecutionWarning;
                extractors[i].ExecutionProgress -= Transformer_ExecutionProgress;
                extractors[i].ExecutionProgress += Transformer_ExecutionProgress;
            }
        }

        /// <summary>
        /// Diese Methode suspendiert die Verarbeitung.
        /// </summary>
        internal virtual void Suspend()
        {
            // The processing loops poll this flag and sleep while it is set, so it only pauses
            // between lines, not in the middle of one.
            _doSuspend = true;
        }

        /// <summary>
        /// Diese Methode setzt die Verarbeitung fort.
        /// </summary>
        internal virtual void Resume()
        {
            _doSuspend = false;
        }

        /// <summary>
        /// Diese Methode bricht die Verarbeitung ab.
        /// </summary>
        internal void Abort()
        {
            // Abort also ends a running pause, because the sleep loops check both flags.
            _doAbort = true;
        }

        /// <summary>
        /// Diese Methode setzt den Dateinamen.
        /// </summary>
        /// <param name="filename">neuer Dateiname ohne Pfad</param>
        internal void SetFilename(string filename)
        {
            // Only the name is replaced; any open streams are unaffected until the next run opens
            // the file again.
            _filename = filename;
        }

        /// <summary>
        /// Diese Methode zippt mehrere Dateien zu einem Zip-File
        /// </summary>
        /// <param name="zipfile">die Zip-Datei (Pfad und Dateiname)</param>
        /// <param name="inputfiles">die Dateien die verzippt werden sollen</param>
        /// <param name="entryNames">die Namen der Zip-Einträge der verzippten Dateien</param>
        /// <returns>true falls das Zippen erfolgreich war</returns>
        internal bool WriteZipFile(string zipfile, string[] inputfiles, string[] entryNames)
        {
            // Both streams start as null so the catch blocks can tell which of them was actually
            // created.
            FileStream fsOut = null;
            ZipOutputStream s = null;
            try
            {
                fsOut = File.Create(zipfile);
                s = new ZipOutputStream(fsOut);
            }
            catch (Exception)
            {
                // If File.Create succeeded but the zip stream could not be built, the file stream
                // is closed here; the partly created zip file stays on disk.
                if (s != null)
                    s.Close();
                if (fsOut != null)
                    fsOut.Close();
                return false;
            }
            try
            {
                byte[] buffer = new byte[4096];

                // Level 7 on SharpZipLib's 0 to 9 scale.
                s.SetLevel(7); // moderate compression
                // Zip64 is switched off, so the archive follows the classic zip limits.
                s.UseZip64 = UseZip64.Off;

                // entryNames must have at least as many items as inputfiles; otherwise indexing
                // throws and the method returns false.
                for (int i = 0; i < inputfiles.Length; i++)
                {
                    ZipEntry entry = new ZipEntry(entryNames[i]);
                    entry.DateTime = DateTime.Now;

                    s.PutNextEntry(entry);

                    // The buffer is replaced for every entry; StreamUtils.Copy only uses it as
                    // scratch space.
                    buffer = new byte[4096];
                    using (FileStream fs = File.OpenRead(inputfiles[i]))
                    {
                        StreamUtils.Copy(fs, s, buffer);
                    }
                    s.CloseEntry();
                }

                // Setting IsStreamOwner makes Close also close fsOut, so the later fsOut.Close()
                // acts on a stream that is already closed.
                s.IsStreamOwner = true;
                s.Close();
            }
            catch (Exception)
            {
                if (s != null)
                    s.Close();
                if (fsOut != null)
                    fsOut.Close();
                return false;
            }
            // Closing a FileStream again has no effect, so this call does no harm after s.Close().
            fsOut.Close();

            return true;
        }

        #endregion

        #region Transformer events

        /// <summary>
        /// Diese Methode verarbeitet das 'Warning' event des aktuell benutzten Transformers
        /// </summary>
        /// <param name="sender">Transformer, der das Event ausgelöst hat</param>
        /// <param name="e">Eventgrundlagedaten</param>
        void Transformer_ExecutionWarning(object sender, Transformer.TransformerWarningEventArgs e)
        {
            // Transformer warnings are passed into this file's warning list with the source set to
            // Processor; the enum casts assume that the numeric values match.
            OnWarning(new WarningMessage((MessageType)e.WarningType, e.Message, e.ExternalReference,
                MessageSource.Processing, e.SourceDetail, (MessageImportance)e.WarningImportance, e.FileObjectId, e.FileObjectIds));
        }

        /// <summary>
        /// Diese Methode verarbeitet das 'Progressing' event des aktuell benutzten Transformers
        /// </summary>
        /// <param name="sender">Transformer, der das Event ausgelöst hat</param>
        /// <param name="e">Eventgrundlagedaten</param>
        void Transformer_ExecutionProgress(object sender, Transformer.TransformerProgressEventArgs e)
        {
            // Resetting the throttle means every transformer progress event gets past the 5
            // percent rule in OnProgressing.
            _prevPercent = -1;
            // A negative percent is passed through unscaled, together with the transformer's
            // remaining time estimate.
            if (e.Percent < 0)
            {
                OnProgressing(e.Percent, e.EstimatedRemainingSeconds);
                return;
            }
            // The transformer's own percent is mapped into the overall range; for example, start
            // 33 with factor 0.33 turns a transformer 50 percent into 33 + 17 = 50.
            OnProgressing(_transformerPercentStart + Convert.ToInt32((double)e.Percent * _transformerPercentFactor), -1);
        }

        #endregion
    }
}
