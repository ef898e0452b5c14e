/*
 * Transforms the points of an ESRI shapefile record by record, through ShpFile. Each of the three
 * entry points reads the file and runs Transform with its own step: a post-processing transformer,
 * a chain of on-the-fly transformers, or a list of data extractors. Transform copies each point,
 * replaces it with the step's result, updates the record bounds and can write a differences file.
 * Write then saves the result either as KML or as a shapefile with the input's side files and a
 * .prj. The counters _currentObjectId and _procPoints, together with the suspend and abort flags,
 * are shared across these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using dortavel.geodesy.parsers.shp;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    /// <summary>
    /// ESRI shapefile (.shp with its .shx and .dbf), read and written through ShpFile. The output
    /// is a shapefile with the .shx and .dbf of the input and a .prj of the output system, or KML
    /// when the output file name ends with .kml (title: format option 0, else the input name).
    /// </summary>
    public class EsriShapeFile : GenericFile
    {
        public EsriShapeFile(string filename, FileFormatInfo format, object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            _format = format;
        }

        /// <summary>
        /// Hands every point to the transformer, takes the results of its report run, and writes them.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            // Read raises a format warning and returns null for a file that does not parse, so
            // nothing is transformed or written for it.
            ShpFile shp = Read();
            if (shp == null)
                return;
            Transformer t = transformer;
            Point result;
            // The first pass only feeds the transformer. Each point copy goes to Execute, its
            // result is discarded and the point is returned unchanged, so the records keep their
            // input coordinates. This pass covers the first half of the progress range.
            Transform(shp, null, maxObjectsProcessed, progressPercentFactor / 2, 0, (p, id) => { t.Execute(p, id, false, out result); return p; });
            Point[] results;
            _currentTransformer = transformer;
            // The input and output file names go along as report data. results must hold the
            // transformed points in the same order they were fed, because the second pass takes
            // them one by one by position. _currentTransformer is set only for the length of this
            // call.
            transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, false, out results);
            _currentTransformer = null;
            int n = 0;
            // The counter is reset so that point numbers in the differences file start again at 0,
            // since the first pass had already counted every point.
            _procPoints = 0;
            // The second pass walks the records and points in the same order as the first pass and
            // replaces each point with the next result. It starts at 50, so with a factor of 1 the
            // progress runs from 50 to 100.
            Transform(shp, differencesfile, maxObjectsProcessed, progressPercentFactor / 2, 50, (p, id) => results[n++]);
            Write(shp, outputfile, transformer);
        }

        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            ShpFile shp = Read();
            if (shp == null)
                return;
            List<Transformer> chain = transformers;
            // Each point passes through the whole chain in order: the out parameter reassigns p,
            // so the output of one transformer becomes the input of the next.
            Transform(shp, differencesfile, maxObjectsProcessed, progressPercentFactor, 0, (p, id) =>
            {
                foreach (Transformer t in chain)
                    t.Execute(p, id, false, out p);
                return p;
            });
            // The report and drawing runs come only after all points are done, and they receive
            // the file names and the count of points processed. On-the-fly modules return no new
            // points from this call.
            if (drawingfile != null || reportfile != null)
            {
                Point[] notRelevant;
                foreach (Transformer t in transformers)
                    t.Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out notRelevant);
            }
            // The last transformer in the chain decides the .prj, because it produced the final
            // coordinate system.
            Write(shp, outputfile, transformers[transformers.Count - 1]);
        }

        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsTransformed)
        {
            base.ProcessOnTheFly(ref extractors, maxObjectsTransformed);
            ShpFile shp = Read();
            if (shp == null)
                return;
            List<DataExtractor> all = extractors;
            // The extractors can change points through ref, and those changes are applied to the
            // records, but nothing is written afterwards.
            Transform(shp, null, maxObjectsTransformed, 1, 0, (p, id) =>
            {
                foreach (DataExtractor extractor in all)
                    extractor.Execute(ref p, id, "", this);
                return p;
            });
        }

        private ShpFile Read()
        {
            ShpFile shp = new ShpFile(_filename);
            // A return value of 0 counts as a successful parse; any other value leads to the
            // warning, with {FILE} in the message replaced by the file name.
            if (shp.ParseFile(true) == 0)
                return shp;
            OnWarning(new WarningMessage(MessageType.FileFormatError, FileProcessor.LangResx.GetString("proc_msgFileFormatError", FileProcessor.LangCulture).Replace("{FILE}", _filename), _filename, MessageSource.Processing));
            return null;
        }

        /// <summary>
        /// Replaces the points of every record (up to the object limit) by what step gives for each,
        /// sets the record bounds and writes the differences file.
        /// </summary>
        private void Transform(ShpFile shp, string differencesfile, int maxObjectsProcessed, double progressPercentFactor, int progressStart, Func<Point, int, Point> step)
        {
            StreamWriter diffWriter = null;
            // An existing differences file is overwritten, and the new one is written as UTF-16.
            if (differencesfile != null)
                diffWriter = new StreamWriter(differencesfile, false, Encoding.Unicode);
            // Ids count every record from 0, including records that are skipped, so an id always
            // equals the record's index.
            _currentObjectId = 0;
            foreach (ShpRecord record in shp.Records)
            {
                Point[] points = record.GetCoordinates();
                // Records with no points, and records at or beyond the object limit, keep their
                // points and bounds but still count toward ids and progress. For example, with a
                // limit of 2, only records 0 and 1 are transformed.
                if (points != null && points.Length > 0 && _currentObjectId < maxObjectsProcessed)
                {
                    for (int i = 0; i < points.Length; i++)
                    {
                        Point old = points[i];
                        // step receives a copy, so old still holds the input values needed for the
                        // differences line.
                        points[i] = step(old.Copy(), _currentObjectId);
                        if (diffWriter != null)
                            diffWriter.WriteLine(_procPoints + i + ";" + old.E + ";" + old.N + ";" + old.H + ";" + (points[i].E - old.E) + ";" + (points[i].N - old.N) + ";" + (points[i].H - old.H));
                    }
                    _procPoints += points.Length;
                    record.SetCoordinates(points);
                    // The code treats the box as xmin, ymin, xmax, ymax, then zmin and zmax. Z is
                    // updated only when the first point is 3D; otherwise entries 4 and 5 keep
                    // whatever GetBounds returned.
                    double[] box = record.GetBounds();
                    box[0] = points.Min(p => p.E); box[1] = points.Min(p => p.N);
                    box[2] = points.Max(p => p.E); box[3] = points.Max(p => p.N);
                    if (points[0].GetDimension() == Dimension.PositionAndHeight_3D)
                    {
                        box[4] = points.Min(p => p.H); box[5] = points.Max(p => p.H);
                    }
                    record.SetBounds(box);
                }
                _currentObjectId++;
                // For example, with 4 records, a factor of 0.5 and a start of 50, finishing record
                // 2 gives 50 + 100·2/4·0.5 = 75. The -1 means the remaining time is unknown.
                OnProgressing(progressStart + Convert.ToInt32(100.0 * _currentObjectId / shp.Records.Count * progressPercentFactor), -1);
                // A suspended run checks every 2 s until it is resumed or aborted. An abort stops
                // the loop only after the current record, and the remaining records keep their
                // input points.
                while (_doSuspend && !_doAbort)
                    Thread.Sleep(2000);
                if (_doAbort)
                    break;
            }
            if (diffWriter != null)
                diffWriter.Close();
        }

        private void Write(ShpFile shp, string outputfile, Transformer lastTransformer)
        {
            // The extension check ignores case. The KML path returns before any header, side file
            // or .prj handling.
            if (outputfile.ToLowerInvariant().EndsWith(".kml"))
            {
                string title = Path.GetFileNameWithoutExtension(_filename);
                if (_formatOptions != null && _formatOptions.Length > 0 && _formatOptions[0] != null && _formatOptions[0].ToString() != "")
                    title = _formatOptions[0].ToString();
                shp.WriteToKml(outputfile, title);
                return;
            }
            // the file's bounds are those of its records
            ShpFile.ShpHeader header = shp.Header;
            // Only records that have coordinates contribute, and the file bounds become the
            // extremes of their boxes. Entries 4 and 5 are read from every box, so each box must
            // hold six values.
            List<double[]> boxes = shp.Records.Cast<ShpRecord>().Where(r => r.GetCoordinates() != null).Select(r => r.GetBounds()).ToList();
            if (boxes.Count > 0)
            {
                header.xmin = boxes.Min(b => b[0]); header.ymin = boxes.Min(b => b[1]);
                header.xmax = boxes.Max(b => b[2]); header.ymax = boxes.Max(b => b[3]);
                header.zmin = boxes.Min(b => b[4]); header.zmax = boxes.Max(b => b[5]);
                shp.Header = header;
            }
            shp.WriteFile(outputfile);
            // The .shx, .dbf and .cpg are copied unchanged from the input when they exist,
            // overwriting any file already at the output path.
            foreach (string extension in new[] { ".shx", ".dbf", ".cpg" })
                if (File.Exists(Path.ChangeExtension(_filename, extension)))
                    File.Copy(Path.ChangeExtension(_filename, extension), Path.ChangeExtension(outputfile, extension), true);
            string unit;
            // The EPSG id picks a name by position: 21781 gives ch1903, 2056 gives ch1903+, 4258
            // gives etrs89, 25831 gives utm31 and 25832 gives utm32. Any other id, including the
            // default 0, writes no .prj.
            int index = Array.IndexOf(new[] { 21781, 2056, 4258, 25831, 25832 }, lastTransformer.GetOutputReferenceSystemId(out unit));
            if (index >= 0)
                ShpFile.WritePrjFile(Path.ChangeExtension(outputfile, ".prj"), new[] { "ch1903", "ch1903+", "etrs89", "utm31", "utm32" }[index]);
        }
    }
}
