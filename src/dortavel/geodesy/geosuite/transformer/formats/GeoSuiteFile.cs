/*
 * Reads a line-based coordinate file through a FileManager built from the format's template, takes
 * the geometry of each parsed line, runs its points through transformers or data extractors, and
 * writes the lines back out. There are three paths. PostProcess collects every point first and
 * hands the whole set to one transformer, then writes the results back. The transformer overload
 * of ProcessOnTheFly chains all transformers point by point while reading. The extractor overload
 * only reads. Each path first calls the base method, which resets the inherited counters and flags
 * and hooks the transformer events. After each line it polls the shared suspend and abort flags,
 * so Suspend, Resume and Abort from another thread take effect between lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.fileeditor.SpecialParsers;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    /// <summary>
    /// Standard Dateityp von GeoSuite.
    /// </summary>
    public class GeoSuiteFile : GenericFile
    {
        /// <summary>
        /// Per-instance lock object. The extractor read loop and the KML export both lock on it, so
        /// on one instance they never run at the same time.
        /// </summary>
        private object _threadLock = new object();
        #region Constructor

        /// <summary>
        /// Konstruktor der GeoSuiteFile-Klasse.
        /// </summary>
        /// <param name="filename">Datei mit Pfad</param>
        /// <param name="format">Format der Datei</param>
        /// <param name="formatOptions">Formatoptionen</param>
        public GeoSuiteFile(string filename, FileFormatInfo format, object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            // The base constructor stores only the filename and options, not the format info. That
            // makes the assignment of _format here required: every path reads
            // _format.AdditionalInfo[0] as the template file.
            _filename = filename;
            _format = format;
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
        /// <param name="maxObjectsProcessed">maximal zu transformierende Objektanzahl</param>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            // Must run first: it zeroes _procPoints and _currentObjectId, clears the flags and
            // warnings, and subscribes this object to the transformer's warning and progress
            // events.
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            FileStream fsIn = null;
            FileStream fsOut = null;
            StreamReader reader = null;
            StreamWriter writer = null;
            FileStream fsDiff = null;
            StreamWriter diffWriter = null;
            List<Geometry> geometries = new List<Geometry>();
            Point srcPointFromGeoid = null;
            FileFormat format = new FileFormat();
            // The format definition is read from the template path held in AdditionalInfo[0] under
            // the format's name, using the current culture, and the FileManager parses every line
            // with that definition.
            format.ReadFromTemplate((string)_format.AdditionalInfo[0], _format.Name, System.Globalization.CultureInfo.CurrentCulture);
            FileManager fileman = new FileManager(ref format, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            // A failure to open the input throws an IOException carrying the file name, before any
            // output file is created.
            if (!FileManager.OpenFile(_filename, ref fsIn, FileMode.Open, FileAccess.Read, FileShare.Read, out reader))
                throw new IOException(_filename);

            // When the transformer calculates externally, no output file is opened at all. For the
            // same reason, the later write and close steps are skipped under the same condition.
            if (!transformer.IsCalculationExternal())
                if (!FileManager.OpenFile(outputfile, ref fsOut, FileMode.Create,
                        FileAccess.Write, FileShare.None, out writer))
                    throw new IOException(outputfile);

            // The differences file is optional. If it cannot be created, differencesfile is set to
            // null, which turns off every later diff write without raising an error.
            if (differencesfile != null)
            {
                try
                {
                    fsDiff = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diffWriter = new StreamWriter(fsDiff, Encoding.Unicode);
                }
                catch (Exception)
                {
                    differencesfile = null;
                }
            }

            List<ContentCheck.CheckRule> checkRules = null;
            List<ContentCheck.ReplaceRule> replaceRules = null;
            // Check and replace rules are only fetched for formats whose name starts with LTOP_
            // and only for internal calculation. Otherwise both lists stay null, and CheckValues
            // and ReplaceValues return immediately.
            if (!transformer.IsCalculationExternal() && _format.Name.StartsWith("LTOP_"))
                transformer.GetLtopContentCheckReplace(fileman.Format.Name, out checkRules, out replaceRules);

            int percentRead = 0;
            int percentComplete = 0;
            int pp = 0;
            Point[] transPoints;
            while (reader.Peek() >= 0)
            {
                // The read stage covers the first third of this file's share of progress. For
                // example, a parser value of 60 with factor 1.0 gives Convert.ToInt32(60 * 1.0 /
                // 3) = 20.
                percentRead = Convert.ToInt32((double)fileman.ReadAndParseLine(ref reader, _currentObjectId) * progressPercentFactor / 3.0);

                // Each failed check becomes an Information warning tied to the current line
                // number, with the transformer name put in place of {CALC}.
                foreach (ContentCheck.CheckResult checkResult in CheckValues(ref fileman, _currentObjectId, checkRules))
                    OnWarning(new WarningMessage(MessageType.MetadataMissing, checkResult.CheckMessage + " " +
                        FileProcessor.LangResx.GetString("geos_msgInputMetadataError", FileProcessor.LangCulture).Replace("{CALC}", transformer.ToString()),
                        _filename, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId));

                // Lines without a geometry yield null. They are still stored and later written, so
                // header and comment lines pass through unchanged.
                Geometry geometry = fileman.GetGeometry(_currentObjectId);

                if (geometry != null)
                {
                    if (_procPoints < maxObjectsProcessed)
                    {
                        if (_procPoints == maxObjectsProcessed)
                            OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null,
                                MessageImportance.Information, _currentObjectId));
                        // In this pass each point is only handed to the transformer one by one;
                        // the transformed coordinates come back in bulk from the second Execute
                        // call after the loop.
                        Point[] points = geometry.GetPoints();
                        // die Transformation durchführen, falls die Berechnung nicht extern erfolgt
                        if (!transformer.IsCalculationExternal())
                            for (int i = 0; i < points.Length; i++)
                                transformer.Execute(points[i], _currentObjectId, false, out srcPointFromGeoid);

                        // Points are counted whether or not the calculation is external, so the
                        // limit check and the reported point count both see them.
                        _procPoints += points.Length;
                    }
                }
                
                // For the transformer whose ToString is LNAUS, every line adds one more to the
                // point count, whether or not it had a geometry.
                if (transformer.ToString() == "LNAUS")
                    _procPoints += 1;

                // Null geometries are added too, so that geometries[i] stays aligned with
                // FileManager line i in the write-back loop.
                geometries.Add(geometry);
                if (percentRead > percentComplete)
                {
                    // Progress is raised only when the scaled percentage has grown, which avoids
                    // one event per line.
                    OnProgressing(percentRead, -1);
                    percentComplete = percentRead;
                }
                // Line numbers start at zero and advance for every line read. The checks, geometry
                // access and warnings all use this running number.
                _currentObjectId++;

                // Während der Zwischenerfassung kann eine Suspendierung vorgenommen werden
                if (_doSuspend)
                    while (_doSuspend && !_doAbort)
                        Thread.Sleep(2000);

                // Ein Abbruch erzwingt das Verlassen der Funktion noch während der Zwischenerfassung
                if (_doAbort)
                    break;
            }

            // transPoints stays null on abort, and that skips the whole write-back loop below.
            transPoints = null;
            if (!_doAbort)
            {
                // The transformer's own progress events are mapped through
                // Transformer_ExecutionProgress as start + percent * factor / 3. With start 33 and
                // factor 1.0, a reported 50 % becomes 33 + 17 = 50.
                _transformerPercentStart = percentRead;
                _transformerPercentFactor = progressPercentFactor / 3.0;
                _currentTransformer = transformer;
                // Executes the calculation over all collected points and writes the report and
                // drawing. The input and output file names go in as extra arguments, and the
                // transformed points come back in one array.
                transformer.Execute(reportfile, drawingfile, new object[2] { _filename, outputfile }, false, out transPoints);
                _currentTransformer = null;
            }
            // After the calculation, progress jumps to 66 times the factor, for example 66 when
            // the factor is 1.0.
            percentRead = Convert.ToInt32((progressPercentFactor * 66.0));
            OnProgressing(percentRead, -1);

            percentComplete = 0;
            if (!_doAbort && transPoints != null)
            {
                // j walks through transPoints and advances only for points whose dimension is
                // defined. The transformed array is therefore matched to those points in file
                // order.
                int j = 0;
                _currentObjectId = 0;
                // Die transformierten Punkte übernehmen und ausgeben:
                for (int i = 0; i < fileman.Length; i++)
                {
                    percentRead = Convert.ToInt32(66.0 + ((double)(i + 1) / (double)fileman.Length) * 100 * progressPercentFactor / 3.0);
                    Geometry geometry = geometries[i];
                    if (geometry != null)
                    {
                        if (_procPoints < maxObjectsProcessed)
                        {
                            Point[] points = geometry.GetPoints();
                            for (int k = 0; k < points.Length; k++)
                            {
                                // Points with an undefined dimension keep their original values
                                // and consume no entry of transPoints.
                                if (points[k].GetDimension() != Dimension.Undefined)
                                {
                                    if (differencesfile != null)
                                    {
                                        // Each diff row holds a running number, the original
                                        // E;N;H, then the transformed minus the original value per
                                        // axis. For example, E 100.0 moved to 100.5 gives a
                                        // difference of 0.5. Numbers use the current culture's
                                        // formatting.
                                        diffWriter.WriteLine(pp.ToString() + ";" + points[k].E.ToString() + ";" + points[k].N.ToString()
                                            + ";" + points[k].H.ToString() + ";" + (transPoints[j].E - points[k].E).ToString()
                                            + ";" + (transPoints[j].N - points[k].N).ToString() + ";" + (transPoints[j].H - points[k].H).ToString());
                                        pp++;
                                    }
                                    // The transformed point replaces the original in the local
                                    // array; it only reaches the FileManager through SetPoints and
                                    // SetGeometry below.
                                    points[k] = transPoints[j];
                                    j++;
                                }
                            }

                            // With external calculation, the FileManager is left unchanged and no
                            // line is written, because no writer was opened.
                            if (!transformer.IsCalculationExternal())
                            {
                                geometry.SetPoints(points);
                                fileman.SetGeometry(_currentObjectId, ref geometry);
                            }
                        }
                        
                    }
                    if (!transformer.IsCalculationExternal())
                    {
                        // Replacements run after the geometry update and before writing, so the
                        // written line contains both.
                        ReplaceValues(ref fileman, _currentObjectId, replaceRules);

                        // Every line is written, including those without geometry, in the original
                        // order given by i.
                        fileman.WriteLine(ref writer, i);                        
                    }
                    OnProgressing(percentRead, -1);
                    if (percentRead > percentComplete)
                    {
                        OnProgressing(percentRead, -1);
                        percentComplete = percentRead;
                    }
                    _currentObjectId++;
                }
            }

            // Any error while closing the streams is swallowed. The diff references are cleared
            // afterwards either way.
            try
            {
                FileManager.CloseFile(ref fsIn, ref reader);
                if (!transformer.IsCalculationExternal())
                    FileManager.CloseFile(ref fsOut, ref writer);
                if (diffWriter != null)
                    diffWriter.Close();
                if (fsDiff != null)
                    fsDiff.Close();
            }
            catch
            {
            }
            diffWriter = null;
            fsDiff = null;
        }

        /// <summary>
        /// Diese Methode wendet onthefly Transformer auf die aktuelle Datei an.
        /// </summary>
        /// <param name="transformers">Transformer</param>
        /// <param name="outputfile">Ausgabedatei</param>
        /// <param name="reportfile">Reportdatei</param>
        /// <param name="differencesfile">Differenzendatei</param>
        /// <param name="drawingfile">Planzeichnungsdatei</param>
        /// <param name="progressPercentFactor">Durchfahranteil des Transformer im gesamten Durchfahrprozess</param>
        /// <param name="maxObjectsProcessed">maximal zu transformierende Objektanzahl</param>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            // Resets the counters and flags and hooks the warning and progress events of every
            // transformer in the list.
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            FileStream fsIn = null;
            FileStream fsOut = null;
            StreamReader reader = null;
            StreamWriter writer = null;
            FileStream fsDiff = null;
            StreamWriter diffWriter = null;
            FileFormat format = new FileFormat();
            format.ReadFromTemplate((string)_format.AdditionalInfo[0], _format.Name, System.Globalization.CultureInfo.CurrentCulture);
            FileManager fileman = new FileManager(ref format, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            if (!FileManager.OpenFile(_filename, ref fsIn, FileMode.Open, FileAccess.Read, FileShare.Read, out reader))
                throw new IOException(_filename);

            // This path always creates the output file, even if it later returns early because of
            // a reference system error.
            if (!FileManager.OpenFile(outputfile, ref fsOut, FileMode.Create, FileAccess.Write,
                FileShare.None, out writer))
                throw new IOException(outputfile);

            if (differencesfile != null)
            {
                try
                {
                    fsDiff = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diffWriter = new StreamWriter(fsDiff, Encoding.Unicode);
                }
                catch (Exception)
                {
                    differencesfile = null;
                }
            }

            List<ContentCheck.CheckRule> checkRules = null;
            List<ContentCheck.ReplaceRule> replaceRules = null;
            FileFormat outFormat = null;
            // For LTOP_ formats, only the first transformer supplies the check and replace rules
            // and the output format.
            if (_format.Name.StartsWith("LTOP_"))
            {	// LTOP_* check the content of the file header (Only here to support legacy LTOP Files < Version 5)
                transformers[0].GetLtopContentCheckReplace(fileman.Format.Name, out checkRules, out replaceRules);

                string outformat_name = null, outformat_template = null;
                transformers[0].GetLtopOutputFormat(fileman.Format.Name, out outformat_name, out outformat_template);
                // A different output format is loaded from ltop.xml in the templates directory
                // only when a name is returned that differs from the input format. Lines are then
                // rewritten into it one by one.
                if (outformat_name != "" && outformat_name.CompareTo(fileman.Format.Name) != 0)
                {
                    outFormat = new FileFormat();
                    outFormat.ReadFromTemplate(Templates.GetTemplatesDir() + System.IO.Path.DirectorySeparatorChar +
                        "ltop.xml", outformat_name, FileProcessor.LangCulture);
                }
            }
            else
            {
                // Makes sure the degree notice is issued only once, however many transformers
                // report it.
                bool warnAboutDegrees = false;
                foreach (Transformer transf in transformers)
                {	// Check if output reference system Id is correct
                    string refSysUnit;
                    int refSysId = transf.GetOutputReferenceSystemId(out refSysUnit);
                    // An output reference system id of -1 with a unit other than "m" stops
                    // processing before any line is read. An Error warning is added and all opened
                    // streams are closed, which leaves an empty output file.
                    if (refSysId == -1 && refSysUnit != "m")
                    {
                        OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Error, -1));
                        FileManager.CloseFile(ref fsIn, ref reader);
                        FileManager.CloseFile(ref fsOut, ref writer);
                        if (diffWriter != null)
                            diffWriter.Close();
                        if (fsDiff != null)
                            fsDiff.Close();
                        return;
                    }
                    // Id 4258 with a unit other than "°" only adds an Information warning and
                    // processing continues.
                    if (refSysId == 4258 && refSysUnit != "°" && !warnAboutDegrees)
                    {
                        OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Information, -1));
                        warnAboutDegrees = true;
                    }
                }
            }

            int percentRead = 0;
            int percentComplete = 0;
            int pp = 0;
            while (reader.Peek() >= 0)
            {
                // There is a single pass here, so the parser's percentage is scaled by the whole
                // factor rather than a third of it.
                percentRead = Convert.ToInt32((double)fileman.ReadAndParseLine(ref reader, _currentObjectId) * progressPercentFactor);

                foreach (ContentCheck.CheckResult checkResult in CheckValues(ref fileman, _currentObjectId, checkRules))
                    OnWarning(new WarningMessage(MessageType.MetadataMissing, checkResult.CheckMessage + " " +
                        FileProcessor.LangResx.GetString("geos_msgInputMetadataError", FileProcessor.LangCulture).Replace("{CALC}", transformers[0].ToString()),
                        _filename, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId));

                Geometry geometry = fileman.GetGeometry(_currentObjectId);

                if (geometry != null)
                {
                    if (_procPoints < maxObjectsProcessed)
                    {
                        if (_procPoints == maxObjectsProcessed)
                            OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null,
                                MessageImportance.Information, _currentObjectId));

                        // die Transformation(en) durchführen
                        Point[] points = geometry.GetPoints();
                        // Holds one optional extra result per point, filled by the transformer
                        // chain.
                        object[] outputExtraInfos = new object[points.Length];
                        for (int i = 0; i < points.Length; i++)
                        {
                            // The original coordinates are saved because points[i] is overwritten
                            // by the chain, and the diff rows need the before values.
                            double oldE = points[i].E;
                            double oldN = points[i].N;
                            double oldH = points[i].H;
                            // The transformers are chained: each one reads points[i] and writes
                            // its result back into points[i], so the second one gets the first
                            // one's output. The last transformer's extra info is the one that
                            // remains.
                            for (int t = 0; t < transformers.Count; t++)
                                transformers[t].Execute(points[i], _currentObjectId, false, out points[i], out outputExtraInfos[i]);

                            if (differencesfile != null)
                            {
                                diffWriter.WriteLine(pp.ToString() + ";" + oldE.ToString() + ";" + oldN.ToString()
                                    + ";" + oldH.ToString() + ";" + (points[i].E - oldE).ToString()
                                    + ";" + (points[i].N - oldN).ToString() + ";" + (points[i].H - oldH).ToString());
                                pp++;
                            }
                        }

                        // The updated points go back into the geometry and the FileManager before
                        // the line is written, so the output line holds the transformed
                        // coordinates.
                        _procPoints += points.Length;
                        geometry.SetPoints(points);

                        fileman.SetGeometry(_currentObjectId, ref geometry);

                        if (_format.Name.StartsWith("LTOP_"))
                        {	// LTOP_* check the content of the file header (Only here to support legacy LTOP Files < Version 5)
                            // Geoid attributes are set only when a transformer named REFRAME is in
                            // the list, the geometry has exactly one point, and extra info came
                            // back. That extra info is read as an object array of geoid name and
                            // geoid quote.
                            if (transformers.Find(delegate(Transformer t) { return t.ToString() == "REFRAME"; }) != null && points.Length == 1 &&
                                outputExtraInfos[0] != null)
                            {
                                object[] outputExtraInfo = (object[])outputExtraInfos[0];
                                fileman.SetAttribute(_currentObjectId, "SourceGeoid", (string)outputExtraInfo[0]);
                                fileman.SetAttribute(_currentObjectId, "GeoidQuote", (double)outputExtraInfo[1]);
                            }
                        }
                    }
                }

                if (_format.Name.StartsWith("LTOP_") && outFormat != null)
                {	// LTOP_* check the content of the file header (Only here to support legacy LTOP Files < Version 5)
                    // The line is converted to the LTOP output format before replacements and
                    // writing, so the rules and the writer see the new layout.
                    fileman.ReplaceLine(_currentObjectId, ref outFormat);
                }
                ReplaceValues(ref fileman, _currentObjectId, replaceRules);

                // Each line is written right after processing, so on abort the output holds every
                // line up to and including the current one.
                fileman.WriteLine(ref writer, _currentObjectId);
                if (percentRead > percentComplete)
                {
                    OnProgressing(percentRead, -1);
                    percentComplete = percentRead;
                }
                _currentObjectId++;

                // Während der Zwischenerfassung kann eine Suspendierung vorgenommen werden
                if (_doSuspend)
                    while (_doSuspend && !_doAbort)
                        Thread.Sleep(2000);

                // Ein Abbruch erzwingt das Verlassen der Funktion noch während der Zwischenerfassung
                if (_doAbort)
                    break;
            }
            // After the loop, the FileManager and _format switch to the output format. FormatInfo
            // then describes the written file, and the KML export reads it in that format.
            if (_format.Name.StartsWith("LTOP_") && outFormat != null)
            {	// LTOP_* check the content of the file header (Only here to support legacy LTOP Files < Version 5)
                fileman.Format = outFormat;
                _format = new FileFormatInfo(outFormat.Name, outFormat.Description, _format.Type, _format.FileParser, new object[1] { outFormat.TemplateFile });
            }

            // Execute report creation
            if (drawingfile != null || reportfile != null)
            {
                // Every transformer writes its report and drawing in turn. The point count goes in
                // as a third extra argument, and the returned points are not used.
                Point[] transPoints = null;
                for (int t = 0; t < transformers.Count; t++)
                    transformers[t].Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out transPoints);
            }

            try
            {
                // The final progress is taken from the input stream's position compared with its
                // length. It runs inside the try, so a failure here also skips the closing calls
                // that follow.
                OnProgressing(Convert.ToInt32(100 * (reader.BaseStream.Position / reader.BaseStream.Length)), -1);
                FileManager.CloseFile(ref fsIn, ref reader);
                FileManager.CloseFile(ref fsOut, ref writer);
                if (diffWriter != null)
                    diffWriter.Close();
                if (fsDiff != null)
                    fsDiff.Close();
            }
            catch
            {
            }
            diffWriter = null;
            fsDiff = null;

            // The KML export runs after the output file is closed and works on the FileManager's
            // data, not on the written file. An extension of .kml or .kmz in any case triggers it.
            if (outputfile.ToLowerInvariant().EndsWith(".kml") || outputfile.ToLowerInvariant().EndsWith(".kmz"))
            {
                // The title is the input file name without extension, unless the first format
                // option is set to a non-empty value.
                string kmlSourceFile = Path.GetFileNameWithoutExtension(_filename);
                // dirty hack to convey the KML option
                if (_formatOptions != null && _formatOptions.Length > 0 && _formatOptions[0] != null && _formatOptions[0].ToString() != "")
                    kmlSourceFile = (string)_formatOptions[0];
                ExportToKML(ref fileman, outputfile, kmlSourceFile);
            }
        }

        /// <summary>
        /// Exports the FileManager's points to KML under the instance lock, so it never overlaps
        /// the extractor loop on the same object.
        /// </summary>
        private void ExportToKML(ref FileManager fileman, string filename, string outputtitle)
        {
            lock (_threadLock)
            {
                new KmlDocument().ExportPointsToKml(ref fileman, filename, outputtitle, FileProcessor.LangCulture);
            }
        }

		/// <summary>
		/// Diese Methode wendet on the fly Extractor auf die aktuelle Datei an.
		/// </summary>
		/// <param name="extractors">Extractor</param>
		internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsTransformed)
        {
            // Clears each extractor's collected geometries and hooks their events. No output or
            // diff file is opened on this path.
            base.ProcessOnTheFly(ref extractors, maxObjectsTransformed);
            FileStream fsIn = null;
            StreamReader reader = null;
            FileFormat format = new FileFormat();
            // The same template-driven parsing is used as in the transformer paths.
            format.ReadFromTemplate((string)_format.AdditionalInfo[0], _format.Name, System.Globalization.CultureInfo.CurrentCulture);
            FileManager fileman = new FileManager(ref format, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            if (!FileManager.OpenFile(_filename, ref fsIn, FileMode.Open, FileAccess.Read, FileShare.Read, out reader))
                throw new IOException(_filename);
            int percentRead = 0;
            int percentComplete = 0;
            // The whole read loop runs under the instance lock and is released when the loop ends
            // or breaks on abort.
            lock (_threadLock)
            {
                while (reader.Peek() >= 0)
                {
                    // The parser's percentage is used as it is, with no factor applied.
                    percentRead = fileman.ReadAndParseLine(ref reader, _currentObjectId);

                    Geometry geometry = fileman.GetGeometry(_currentObjectId);

                    if (geometry != null)
                    {
                        if (_procPoints < maxObjectsTransformed)
                        {
                            if (_procPoints == maxObjectsTransformed)
                                OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsTransformed.ToString()), null, MessageSource.Processing, null,
                                    MessageImportance.Information, _currentObjectId));
                            // The line's Ident attribute is fetched once per line and passed as a
                            // string to each extractor for every point.
                            object attrib = fileman.GetAttribute(_currentObjectId, KeyAttribute.Ident, false);

                            // die Transformation(en) durchführen
                            Point[] points = geometry.GetPoints();
                            for (int i = 0; i < points.Length; i++)
                            {
                                // Each extractor gets the point by reference in list order.
                                // Changes it makes are stored back into the FileManager through
                                // SetGeometry below.
                                foreach (DataExtractor extract in extractors)
                                    extract.Execute(ref points[i], _currentObjectId, attrib.ToString(), this);
                            }

                            _procPoints += points.Length;
                            geometry.SetPoints(points);
                            fileman.SetGeometry(_currentObjectId, ref geometry);
                        }
                    }

                    if (percentRead > percentComplete)
                    {
                        OnProgressing(percentRead, -1);
                        percentComplete = percentRead;
                    }
                    _currentObjectId++;

                    // Während der Zwischenerfassung kann eine Suspendierung vorgenommen werden
                    if (_doSuspend)
                        while (_doSuspend && !_doAbort)
                            Thread.Sleep(2000);

                    // Ein Abbruch erzwingt das Verlassen der Funktion noch während der Zwischenerfassung
                    if (_doAbort)
                        break;
                }
            }
            // Only the input is opened here. Errors on close are ignored.
            try
            {
                FileManager.CloseFile(ref fsIn, ref reader);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns one result per failed rule for the given line. There is no result when no rules
        /// are given or no rule matches the line's type.
        /// </summary>
        private List<ContentCheck.CheckResult> CheckValues(ref FileManager fileMan, int lineId, List<ContentCheck.CheckRule> checkRules)
        {
            List<ContentCheck.CheckResult> checkResults = new List<ContentCheck.CheckResult>();
            if (checkRules == null)
                return checkResults;
            string lineType = fileMan.GetLineType(lineId);
            for (int i = 0; i < checkRules.Count; i++)
            {
                try
                {
                    if (checkRules[i].LineTypeName.CompareTo(lineType) == 0)
                    {
                        // A rule applies only to lines whose type name equals its LineTypeName
                        // exactly, and it reads the field named by the rule.
                        object value = fileMan.GetAttribute(lineId, checkRules[i].FieldName);
                        if (value == null)
                        {	// empty values only raise a message if the rule compares null values
                            // A missing value is reported only when the rule compares null values
                            // and its expected value is not null.
                            if (checkRules[i].CompareNullValue)
                            {
                                if (value != checkRules[i].FieldValue)
                                {
                                    string attrDesc = fileMan.GetAttributeDescr(lineId, checkRules[i].FieldName);
                                    string msg = FileProcessor.LangResx.GetString("geos_msgCheckValueError", FileProcessor.LangCulture).Replace("{VALUE}", checkRules[i].FieldValue.ToString()).Replace("{FIELD}", attrDesc);
                                    checkResults.Add(new ContentCheck.CheckResult(lineId, checkRules[i], value, msg));
                                }
                            }
                        }
                        else
                        {	// check the values
                            // The expected value can list alternatives separated by '|'. For
                            // example, "A|B" accepts "A" or "B", and the message then shows "A/B".
                            string[] checkValues = checkRules[i].FieldValue.ToString().Split('|');
                            bool ok = false;
                            foreach (string checkValue in checkValues)
                            {
                                // An empty string also passes when the rule does not compare null
                                // values.
                                if (value.ToString().CompareTo(checkValue) == 0 ||
                                    (value.ToString() == "" && !checkRules[i].CompareNullValue))
                                {
                                    ok = true;
                                    break;
                                }
                            }
                            if (!ok)
                            {
                                string attrDesc = fileMan.GetAttributeDescr(lineId, checkRules[i].FieldName);
                                string msg = FileProcessor.LangResx.GetString("geos_msgCheckValueError", FileProcessor.LangCulture).Replace("{VALUE}", checkRules[i].FieldValue.ToString().Replace("|", "/")).Replace("{FIELD}", attrDesc);
                                checkResults.Add(new ContentCheck.CheckResult(lineId, checkRules[i], value, msg));
                            }
                        }
                    }
                }
                catch (Exception)
                { // ignore check
                }
            }
            // An exception in one rule skips only that rule, and the remaining rules are still
            // checked.
            return checkResults;
        }

        /// <summary>
        /// Applies every replace rule that matches the line's type and returns a result for each
        /// value it set. Callers ignore the returned list.
        /// </summary>
        private List<ContentCheck.ReplaceResult> ReplaceValues(ref FileManager fileMan, int lineId, List<ContentCheck.ReplaceRule> replaceRules)
        {
            List<ContentCheck.ReplaceResult> replaceResults = new List<ContentCheck.ReplaceResult>();
            if (replaceRules == null)
                return replaceResults;
            string lineType = fileMan.GetLineType(lineId);
            for (int i = 0; i < replaceRules.Count; i++)
            {
                try
                {
                    if (replaceRules[i].LineTypeName.CompareTo(lineType) == 0)
                    {
                        object value = fileMan.GetAttribute(lineId, replaceRules[i].FieldName);
                        // A null old value matches any value, any other one a value of the same
                        // string form.
                        if (replaceRules[i].FieldOldValue == null ||
                            (value != null && replaceRules[i].FieldOldValue.ToString().CompareTo(value.ToString()) == 0))
                        {
                            // Empty or missing current values are overwritten only when the rule
                            // allows null replacement.
                            if ((value != null && value.ToString() != "") ||
                                replaceRules[i].ReplaceNullValue)
                            {
                                fileMan.SetAttribute(lineId, replaceRules[i].FieldName, replaceRules[i].FieldNewValue);
                                // The result stores the value read back after setting it, which is
                                // the value the FileManager actually holds.
                                replaceResults.Add(new ContentCheck.ReplaceResult(lineId, replaceRules[i], fileMan.GetAttribute(lineId, replaceRules[i].FieldName)));
                            }
                        }
                    }
                }
                catch (Exception)
                {	// ignore replace
                }
            }
            // A rule that throws is skipped, and the rules after it are still applied.
            return replaceResults;
        }

        #endregion
    }
}
