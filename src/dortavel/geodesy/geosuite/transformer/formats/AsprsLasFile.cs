/*
 * Rewrites the point coordinates of ASPRS LAS lidar files, and separately hands points to data
 * extractors without writing any output. The two writing paths both read the input header and
 * variable-length records. They replace the georeferencing records for the output reference
 * system, shift the header's byte offsets by the size change, and write the header and records.
 * They then write the points rescaled to a 0.001 scale, with offsets floored from the new minimum,
 * and finally copy the trailing extended records and waveform data. PostProcess works in two
 * passes and holds every record in memory, while ProcessOnTheFly streams each point through a
 * chain of transformers. All loops share _currentObjectId, _procPoints, the suspend and abort
 * flags and the progress events, and points past maxObjectsProcessed are not transformed or
 * extracted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using dortavel.geodesy.parsers;
using dortavel.geodesy.parsers.las;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    /// <summary>
    /// Provides access to ASPRS LAS binary lidar file format
    /// </summary>
    public class AsprsLasFile : GenericFile
    {
        /// <summary>
        /// Instance-level lock held while a point is handed to a transformer and _procPoints is
        /// incremented, so calls on one instance do not interleave those steps.
        /// </summary>
        private object _threadLock = new object();

        public AsprsLasFile(string filename, FileFormatInfo format, object[] formatOptions) : base(filename, format, formatOptions)
        {
            // The arguments already went to the base constructor; they are stored again in the
            // inherited fields that the processing methods read, and _filename is later opened as
            // the input LAS file.
            this._filename = filename;
            this._format = format;
            this._formatOptions = formatOptions;
        }

        /// <summary>
        /// Two-pass conversion. The first pass reads every point record into memory and feeds its
        /// unscaled coordinates to the transformer one at a time. A batch Execute then returns all
        /// transformed points, and their extents define the new header. The second pass rescales
        /// each stored record to that header and writes it, optionally logging per-point
        /// differences. Returns before any file is opened when the output reference system id is
        /// -1.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            string outputUnit;
            // The unit string comes back alongside the id; for id 4258, a unit other than the
            // degree sign only raises a warning and processing continues.
            int refSysId = transformer.GetOutputReferenceSystemId(out outputUnit);
            if (refSysId == -1)
            {
                OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture)));
                return;
            }
            else if (refSysId == 4258 && outputUnit != "°")
            {
                OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), MessageImportance.Warning));
            }

            LasFile lasFile = new LasFile(_filename);
            LasFile lasFileOut = new LasFile(outputfile);

            FileStream differencesfileStream = null;
            StreamWriter differencesfileStreamWriter = null;

            lasFile.OpenFile(FileMode.Open);
            // FileMode.Create overwrites an existing output file; the input is opened first, and
            // an open failure is not caught here, so it propagates to the caller.
            lasFileOut.OpenFile(FileMode.Create);

            // A differences file that cannot be created is dropped silently: differencesfile
            // becomes null and every later differences write is skipped.
            if (differencesfile != null)
            {
                try
                {
                    differencesfileStream = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    differencesfileStreamWriter = new StreamWriter(differencesfileStream, Encoding.Default);
                }
                catch (Exception) { differencesfile = null; }
            }

            LasFile.LasHeader lasFileHeader = lasFile.ReadHeader();

            // Scale and offset are copied out because the header's fields are overwritten later
            // for the output, while the stored records still hold integers scaled for the input.
            double xScale = lasFileHeader.xScaleFactor;
            double yScale = lasFileHeader.yScaleFactor;
            double zScale = lasFileHeader.zScaleFactor;

            double xOffset = lasFileHeader.xOffset;
            double yOffset = lasFileHeader.yOffset;
            double zOffset = lasFileHeader.zOffset;

            Point[] points;
            points = new Point[2] { new Point(lasFileHeader.minX, lasFileHeader.minY, lasFileHeader.minZ), new Point(lasFileHeader.maxX, lasFileHeader.maxY, lasFileHeader.maxZ) };

            List<byte> remainBytesAfterHeader = new List<byte>();
            // The header goes by ref into the read, and the bytes left after it come back in
            // remainBytesAfterHeader so they can be passed on to WriteVariableLengthRecords.
            List<LasFile.VariableLengthRecord> vlrs = lasFile.ReadVariableLengthRecords(ref lasFileHeader, out remainBytesAfterHeader);

            List<LasPointDataRecord0> lasPointDataRecords = new List<LasPointDataRecord0>();
            Point point = null;
            LasPointDataRecord0 lasPointDataRecord = null;

            // read and transform all points
            int progressionPercent = 0;
            // First pass. Every record read is kept, including those past the limit, because the
            // second pass writes them all; a null record is skipped and not counted.
            for (ulong n = 0; n < lasFileHeader.NumberOfPointRecords; n++)
            {
                lasPointDataRecord = lasFile.ReadNextPointDataRecord(lasFileHeader.pointDataRecordFormat);
                if (lasPointDataRecord != null)
                {
                    // Only the first maxObjectsProcessed points reach the transformer; the warning
                    // fires once, exactly when the id equals the limit, and later records are
                    // stored untransformed.
                    if (_currentObjectId < maxObjectsProcessed)
                    {
                        lock (_threadLock)
                        {
                            // make real metric coordinates (without offset and scale factors)
                            Point p = lasPointDataRecord.GetCoordinates();
                            // Example: a stored X integer of 123456 with xScale 0.01 and xOffset
                            // 500000 gives 500000 + 1234.56 = 501234.56.
                            p = new Point(p.E * xScale + xOffset, p.N * yScale + yOffset, p.H * zScale + zOffset);

                            // The out point is not used here; the transformed coordinates come
                            // back later from the batch Execute, in the order the points were fed.
                            transformer.Execute(p, _currentObjectId, false, out point);

                            ++_procPoints;
                        }
                    }
                    else if (_currentObjectId == maxObjectsProcessed)
                    {
                        OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Open, null, MessageImportance.Warning, _currentObjectId));
                    }
                    lasPointDataRecords.Add(lasPointDataRecord);
                    ++_currentObjectId;
                    int percent = Convert.ToInt32((_procPoints / (double)lasFileHeader.NumberOfPointRecords) * progressPercentFactor / 2);
                    // A progress event is raised only when the integer percentage grows, so
                    // repeated equal values raise no event.
                    if (percent > progressionPercent)
                    {
                        OnProgressing(percent);
                        progressionPercent = percent;
                    }
                    // Suspend polls every two seconds until resumed or aborted; abort ends the
                    // pass early, and later records are neither read nor stored.
                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            Thread.Sleep(2000);
                        }
                    }
                    if (_doAbort) break;
                }
            }

            // The trailing extended records and waveform data are read into memory after the last
            // point, so they can be written back after all output points.
            List<byte> extendedVariableLengthRecordsAndWaveformRecord = lasFile.ReadExtendedVariableLengthRecordsAndWaveformData();
            // Close errors are swallowed; lasFile is then nulled, so the final close block skips
            // it.
            try { lasFile.CloseFile(); }
            catch { }
            lasFile = null;


            Point[] pointsOut = null;

            // _currentTransformer is set only for the duration of the batch call. That call
            // receives the input and output file names and returns every transformed point in
            // pointsOut.
            _currentTransformer = transformer;
            transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, false, out pointsOut);
            _currentTransformer = null;

            // The bounding box comes from the transformed points alone; the header's original
            // extents are replaced, not merged.
            points = GetExtents(ref pointsOut);

            // setup the new total bounding box
            lasFileHeader.minX = points[0].E;
            lasFileHeader.minY = points[0].N;
            lasFileHeader.minZ = points[0].H;
            lasFileHeader.maxX = points[1].E;
            lasFileHeader.maxY = points[1].N;
            lasFileHeader.maxZ = points[1].H;

            // A fixed 0.001 scale with offsets floored from the new minimum makes the stored
            // integers thousandths of a unit above a whole-unit origin. Example: minX 500123.4
            // gives xOffset 500123, and X 500124.25 is stored as (1.25)/0.001 = 1250.
            lasFileHeader.xScaleFactor = 0.001;
            lasFileHeader.yScaleFactor = 0.001;
            lasFileHeader.zScaleFactor = 0.001;
            lasFileHeader.xOffset = Math.Floor(lasFileHeader.minX);
            lasFileHeader.yOffset = Math.Floor(lasFileHeader.minY);
            lasFileHeader.zOffset = Math.Floor(lasFileHeader.minZ);

            // re-build VLRs for geo-keys
            String outputUnit2 = null;
            // The geo records are rebuilt for the output reference system;
            // nbBytesOffsetToPointDataIncrement sums how much each rewritten record grew or
            // shrank.
            int refSysId2 = transformer.GetOutputReferenceSystemId(out outputUnit2);
            int nbBytesOffsetToPointDataIncrement = 0;

            for (int i = 0; i < vlrs.Count; i++)
            {
                // GeoKeyDirectoryTag
                if (vlrs[i].recordId == 34735)
                {
                    // Size is measured with the same formula before and after the replacement, and
                    // only the difference is used. When the lookup returns null the record stays
                    // as it is and adds zero.
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    LasFile.VariableLengthRecord vlr = vlrs[i];
                    ushort[] geoKeys = LasFile.GetGeoKeyDirectoryTag(refSysId2);
                    if (geoKeys != null)
                    {
                        // Each ushort key takes two bytes written by BitConverter in the machine's
                        // byte order; Convert.ToUInt16 throws OverflowException if the data would
                        // exceed 65535 bytes.
                        vlr.recordLengthAfterHeader = Convert.ToUInt16(geoKeys.Length * 2);
                        vlr.data = new byte[vlr.recordLengthAfterHeader];
                        for (int k = 0; k < geoKeys.Length; k++) BitConverter.GetBytes(geoKeys[k]).CopyTo(vlr.data, k * 2);
                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                }
                // GeoDoubleParamsTag
                else if (vlrs[i].recordId == 34736)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    LasFile.VariableLengthRecord vlr = vlrs[i];
                    double[] geoDoubleParams = LasFile.GetGeoDoubleParamsTag(refSysId2);
                    if (geoDoubleParams != null)
                    {
                        // Each double takes eight bytes, so three parameters give a 24-byte
                        // record.
                        vlr.recordLengthAfterHeader = Convert.ToUInt16(geoDoubleParams.Length * 8);
                        vlr.data = new byte[vlr.recordLengthAfterHeader];
                        for (int k = 0; k < geoDoubleParams.Length; k++) BitConverter.GetBytes(geoDoubleParams[k]).CopyTo(vlr.data, k * 8);
                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                }
                // GeoAsciiParamsTag
                else if (vlrs[i].recordId == 34737)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    String geoAsciiParams = LasFile.GetGeoAsciiParamsTag(refSysId2);
                    if (geoAsciiParams != null)
                    {
                        LasFile.VariableLengthRecord vlr = vlrs[i];
                        // The ASCII bytes of the looked-up text become the record data through
                        // SetData, and the record is stored back at the same position.
                        vlr.SetData(Encoding.ASCII.GetBytes(geoAsciiParams));

                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                }
                // OGC WKT
                else if (vlrs[i].recordId == 2112)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    String ogcWkt = LasFile.GetOgcWkt(refSysId2);
                    if (ogcWkt != null)
                    {
                        LasFile.VariableLengthRecord vlr = vlrs[i];
                        vlr.SetData(Encoding.ASCII.GetBytes(ogcWkt));

                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                    // The loop stops after the WKT record, so any record following it is never
                    // checked for geo tags.
                    break;
                }
            }

            // recalculate the new offset-to-point-data size
            lasFileHeader.offsetToPointData = Convert.ToUInt32(lasFileHeader.offsetToPointData + nbBytesOffsetToPointDataIncrement);

            // The waveform and extended-record start positions move by the same size change, and
            // zero values are left untouched. Convert.ToUInt32 on the offset sum above throws
            // OverflowException if that sum falls below zero.
            if (lasFileHeader.startOfWaveformDataPacketRecord > 0) lasFileHeader.startOfWaveformDataPacketRecord = Convert.ToUInt64(Convert.ToInt64(lasFileHeader.startOfWaveformDataPacketRecord) + nbBytesOffsetToPointDataIncrement);
            if (lasFileHeader.startOfFirstExtendedVariableLengthRecord > 0) lasFileHeader.startOfFirstExtendedVariableLengthRecord = Convert.ToUInt64(Convert.ToInt64(lasFileHeader.startOfFirstExtendedVariableLengthRecord) + nbBytesOffsetToPointDataIncrement);

            // The header and records are written first, in file order, ahead of every point
            // record.
            lasFileOut.WriteHeader(lasFileHeader);
            lasFileOut.WriteVariableLengthRecords(ref vlrs, ref remainBytesAfterHeader);

            vlrs = null;
            remainBytesAfterHeader = null;

            // write new file
            int index = 0;
            // The second pass restarts object ids at zero, so the same first maxObjectsProcessed
            // records get transformed coordinates. index counts only those records, which keeps it
            // aligned with pointsOut.
            _currentObjectId = 0;
            progressionPercent = 0;

            // for each point
            for (int n = 0; n < lasPointDataRecords.Count; n++)
            {
                if (_currentObjectId < maxObjectsProcessed)
                {
                    // get the point
                    Point p = lasPointDataRecords[n].GetCoordinates();

                    // make real metric coordinates (input header)
                    p = new Point(p.E * xScale + xOffset, p.N * yScale + yOffset, p.H * zScale + zOffset);

                    // Each differences line holds index;E;N;H;dE;dN;dH, where dE, dN and dH are
                    // transformed minus input; the numbers use the current culture's double
                    // formatting.
                    if (differencesfile != null)
                    {
                        differencesfileStreamWriter.WriteLine(index.ToString() + ";" + p.E.ToString() + ";" + p.N.ToString() + ";" + p.H.ToString() + ";" + (pointsOut[index].E - p.E).ToString() + ";" + (pointsOut[index].N - p.N).ToString() + ";" + (pointsOut[index].H - p.H).ToString());
                    }

                    // write new coordinates, scaled to the new header
                    p = new Point((pointsOut[index].E - lasFileHeader.xOffset) / lasFileHeader.xScaleFactor, (pointsOut[index].N - lasFileHeader.yOffset) / lasFileHeader.yScaleFactor, (pointsOut[index].H - lasFileHeader.zOffset) / lasFileHeader.zScaleFactor);

                    index++;
                    // Records at or past the limit skip this block and are written with the
                    // coordinates they were read with.
                    lasPointDataRecords[n].SetCoordinates(p);
                }
                lasFileOut.WritePointDataRecord(lasPointDataRecords[n]);
                ++_currentObjectId;
                // This is the second half of the progress range, 50 plus half the scaled fraction;
                // for example, factor 1 at n = count/2 gives 50 + 25 = 75.
                int percent = 50 + Convert.ToInt32(((n / (double)lasPointDataRecords.Count) * 100 * progressPercentFactor) / 2);
                if (percent > progressionPercent)
                {
                    OnProgressing(percent);
                    progressionPercent = percent;
                }
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        Thread.Sleep(2000);
                    }
                }
                if (_doAbort) break;
            }
            lasPointDataRecords = null;

            // write remain bytes
            lasFileOut.WriteExtendedVariableLengthRecordsAndWaveformData(ref extendedVariableLengthRecordsAndWaveformRecord);
            extendedVariableLengthRecordsAndWaveformRecord = null;

            // The final event is 50 + 50·factor, so a factor of 1 ends at 100.
            OnProgressing(50 + Convert.ToInt32((100 * progressPercentFactor) / 2));
            try
            {
                // lasFile is already null after the earlier close, so only the output and
                // differences files are closed here; close errors are swallowed.
                if (lasFile != null) lasFile.CloseFile();
                lasFileOut.CloseFile();

                if (differencesfileStreamWriter != null) differencesfileStreamWriter.Close();
                if (differencesfileStream != null) differencesfileStream.Close();
            }
            catch { }
            lasFile = null;
            lasFileOut = null;
            differencesfileStreamWriter = null;
            differencesfileStream = null;
        }

        /// <summary>
        /// Computes a bounding box, taking E and N only from 2D or 3D points and H only from 3D or
        /// height-only points. An axis that no point supplies ends with min above max and is set to
        /// 0..0. Example: a 3D point (10,20,5) and a 2D point (12,18) give (10,18,5) to (12,20,5).
        /// </summary>
        private Point[] GetExtents(ref Point[] points)
        {
            // setup the new total bounding box
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            double minZ = double.MaxValue;
            double maxZ = double.MinValue;

            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].GetDimension() == Dimension.Position_2D || points[i].GetDimension() == Dimension.PositionAndHeight_3D)
                {
                    if (points[i].E < minX) minX = points[i].E;
                    if (points[i].E > maxX) maxX = points[i].E;
                    if (points[i].N < minY) minY = points[i].N;
                    if (points[i].N > maxY) maxY = points[i].N;
                }
                if (points[i].GetDimension() == Dimension.PositionAndHeight_3D || points[i].GetDimension() == Dimension.Height_1D)
                {
                    if (points[i].H < minZ) minZ = points[i].H;
                    if (points[i].H > maxZ) maxZ = points[i].H;
                }
            }
            if (minX > maxX) { minX = 0; maxX = 0; }
            if (minY > maxY) { minY = 0; maxY = 0; }
            if (minZ > maxZ) { minZ = 0; maxZ = 0; }
            return new Point[2] { new Point(minX, minY, minZ), new Point(maxX, maxY, maxZ) };
        }

        /// <summary>
        /// Single-pass streaming conversion through a chain of transformers. It checks every
        /// transformer's output system, estimates the new extents by transforming only the two
        /// header corners, and rebuilds the geo records for the last transformer's system. Each
        /// point is then read, passed through the chain in list order, rescaled and written at
        /// once. Report and drawing output are produced afterwards by each transformer's batch
        /// Execute.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            bool sent = false;
            // Any transformer whose output system id is -1 ends the method before files are
            // opened; sent limits the degree-unit warning to one event.
            foreach (Transformer transformer in transformers)
            {
                String outputUnit;
                int refSysId = transformer.GetOutputReferenceSystemId(out outputUnit);
                if (refSysId == -1)
                {
                    OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture)));
                    return;
                }
                else if (refSysId == 4258 && outputUnit != "°" && !sent)
                {
                    OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), MessageImportance.Warning));
                    sent = true;
                }
            }

            LasFile lasFile = new LasFile(_filename);
            LasFile lasFileOut = new LasFile(outputfile);

            FileStream differencesfileStream = null;
            StreamWriter differencesfileStreamWriter = null;

            lasFile.OpenFile(FileMode.Open);
            lasFileOut.OpenFile(FileMode.Create);

            if (differencesfile != null)
            {
                try
                {
                    differencesfileStream = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    differencesfileStreamWriter = new StreamWriter(differencesfileStream, Encoding.ASCII);
                }
                catch (Exception) { differencesfile = null; }
            }

            LasFile.LasHeader lasFileHeader = lasFile.ReadHeader();

            double xScale = lasFileHeader.xScaleFactor;
            double yScale = lasFileHeader.yScaleFactor;
            double zScale = lasFileHeader.zScaleFactor;

            double xOffset = lasFileHeader.xOffset;
            double yOffset = lasFileHeader.yOffset;
            double zOffset = lasFileHeader.zOffset;

            Point[] points;
            points = new Point[2] { new Point(lasFileHeader.minX, lasFileHeader.minY, lasFileHeader.minZ), new Point(lasFileHeader.maxX, lasFileHeader.maxY, lasFileHeader.maxZ) };
            // Only the minimum and maximum corners pass through each transformer in turn, with id
            // -1 and the true flag, so the new extents come from the transformed corners rather
            // than from the points.
            foreach (Transformer transformer in transformers)
            {
                transformer.Execute(points[0], -1, true, out points[0]);
                transformer.Execute(points[1], -1, true, out points[1]);
            }

            // setup the new total bounding box
            lasFileHeader.minX = points[0].E;
            lasFileHeader.minY = points[0].N;
            lasFileHeader.minZ = points[0].H;
            lasFileHeader.maxX = points[1].E;
            lasFileHeader.maxY = points[1].N;
            lasFileHeader.maxZ = points[1].H;

            // Same fixed scale and floored offsets as the two-pass path; they must be set before
            // the loop because each point is rescaled right after it is transformed.
            lasFileHeader.xScaleFactor = 0.001;
            lasFileHeader.yScaleFactor = 0.001;
            lasFileHeader.zScaleFactor = 0.001;
            lasFileHeader.xOffset = Math.Floor(lasFileHeader.minX);
            lasFileHeader.yOffset = Math.Floor(lasFileHeader.minY);
            lasFileHeader.zOffset = Math.Floor(lasFileHeader.minZ);

            List<byte> remainBytesAfterHeader = new List<byte>();
            // The variable-length records are read after the header edits above, with the header
            // passed by ref.
            List<LasFile.VariableLengthRecord> vlrs = lasFile.ReadVariableLengthRecords(ref lasFileHeader, out remainBytesAfterHeader);

            // re-build VLRs for geo-keys
            String outputUnit2 = null;
            // The geo records describe the output system of the last transformer, the end of the
            // chain.
            int refSysId2 = transformers[transformers.Count - 1].GetOutputReferenceSystemId(out outputUnit2);
            int nbBytesOffsetToPointDataIncrement = 0;

            for (int i = 0; i < vlrs.Count; i++)
            {
                // GeoKeyDirectoryTag
                if (vlrs[i].recordId == 34735)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    LasFile.VariableLengthRecord vlr = vlrs[i];
                    ushort[] geoKeys = LasFile.GetGeoKeyDirectoryTag(refSysId2);
                    if (geoKeys != null)
                    {
                        vlr.recordLengthAfterHeader = Convert.ToUInt16(geoKeys.Length * 2);
                        vlr.data = new byte[vlr.recordLengthAfterHeader];
                        for (int k = 0; k < geoKeys.Length; k++) BitConverter.GetBytes(geoKeys[k]).CopyTo(vlr.data, k * 2);
                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                }
                // GeoDoubleParamsTag
                else if (vlrs[i].recordId == 34736)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    LasFile.VariableLengthRecord vlr = vlrs[i];
                    double[] geoDoubleParams = LasFile.GetGeoDoubleParamsTag(refSysId2);
                    if (geoDoubleParams != null)
                    {
                        vlr.recordLengthAfterHeader = Convert.ToUInt16(geoDoubleParams.Length * 8);
                        vlr.data = new byte[vlr.recordLengthAfterHeader];
                        for (int k = 0; k < geoDoubleParams.Length; k++) BitConverter.GetBytes(geoDoubleParams[k]).CopyTo(vlr.data, k * 8);
                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                }
                // GeoAsciiParamsTag
                else if (vlrs[i].recordId == 34737)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    String geoAsciiParams = LasFile.GetGeoAsciiParamsTag(refSysId2);
                    if (geoAsciiParams != null)
                    {
                        LasFile.VariableLengthRecord vlr = vlrs[i];
                        vlr.SetData(Encoding.ASCII.GetBytes(geoAsciiParams));

                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                }
                // OGC WKT
                else if (vlrs[i].recordId == 2112)
                {
                    int beforeLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) beforeLength += vlrs[i].data.Length;

                    String ogcWkt = LasFile.GetOgcWkt(refSysId2);
                    if (ogcWkt != null)
                    {
                        LasFile.VariableLengthRecord vlr = vlrs[i];
                        vlr.SetData(Encoding.ASCII.GetBytes(ogcWkt));

                        vlrs[i] = vlr;
                    }

                    int afterLength = 4 + Encoding.ASCII.GetBytes(vlrs[i].userId).Length + 2 + 2 + (2 * Encoding.ASCII.GetBytes(vlrs[i].description).Length);
                    if (vlrs[i].data != null) afterLength += vlrs[i].data.Length;

                    nbBytesOffsetToPointDataIncrement += (afterLength - beforeLength);
                    // As in the two-pass path, scanning ends at the WKT record.
                    break;
                }
            }

            // recalculate the new offset-to-point-data size
            lasFileHeader.offsetToPointData = Convert.ToUInt32(lasFileHeader.offsetToPointData + nbBytesOffsetToPointDataIncrement);

            // The start positions shift by the same size change as the point data offset; zero
            // values stay zero.
            if (lasFileHeader.startOfWaveformDataPacketRecord > 0) lasFileHeader.startOfWaveformDataPacketRecord = Convert.ToUInt64(Convert.ToInt64(lasFileHeader.startOfWaveformDataPacketRecord) + nbBytesOffsetToPointDataIncrement);
            if (lasFileHeader.startOfFirstExtendedVariableLengthRecord > 0) lasFileHeader.startOfFirstExtendedVariableLengthRecord = Convert.ToUInt64(Convert.ToInt64(lasFileHeader.startOfFirstExtendedVariableLengthRecord) + nbBytesOffsetToPointDataIncrement);

            // The header and records are written before the point loop, which appends each record
            // as it is read.
            lasFileOut.WriteHeader(lasFileHeader);
            lasFileOut.WriteVariableLengthRecords(ref vlrs, ref remainBytesAfterHeader);

            // release memory
            vlrs = null;
            remainBytesAfterHeader = null;

            LasPointDataRecord0 lasPointDataRecord = null;

            int index = 0;
            _currentObjectId = 0;
            int progressionPercent = 0;

            // write new file
            for (ulong n = 0; n < lasFileHeader.NumberOfPointRecords; n++)
            {
                // Records are read and written one at a time, so memory does not grow with the
                // point count; a null record is neither written nor counted.
                lasPointDataRecord = lasFile.ReadNextPointDataRecord(lasFileHeader.pointDataRecordFormat);
                if (lasPointDataRecord != null)
                {
                    if (_currentObjectId < maxObjectsProcessed)
                    {
                        // get the point
                        Point p = lasPointDataRecord.GetCoordinates();

                        // make real metric coordinates
                        p = new Point(p.E * xScale + xOffset, p.N * yScale + yOffset, p.H * zScale + zOffset);

                        // The input coordinates are saved because p is replaced by each
                        // transformer's output, and the differences line needs the originals.
                        double E = p.E;
                        double N = p.N;
                        double H = p.H;

                        lock (_threadLock)
                        {
                            // Each transformer receives the previous one's output, and the lock
                            // covers the whole chain for one point.
                            for (int t = 0; t < transformers.Count; t++)
                            {
                                transformers[t].Execute(p, _currentObjectId, false, out p);
                            }
                        }

                        if (differencesfile != null)
                        {
                            differencesfileStreamWriter.WriteLine(index.ToString() + ";" + E.ToString() + ";" + N.ToString() + ";" + H.ToString() + ";" + (p.E - E).ToString() + ";" + (p.N - N).ToString() + ";" + (p.H - H).ToString());
                            // index advances only when a differences line is written.
                            ++index;
                        }
                        ++_procPoints;

                        // convert to scaled coordinates of the new header
                        p = new Point((p.E - lasFileHeader.xOffset) / lasFileHeader.xScaleFactor, (p.N - lasFileHeader.yOffset) / lasFileHeader.yScaleFactor, (p.H - lasFileHeader.zOffset) / lasFileHeader.zScaleFactor);
                        // Points at or past the limit skip this block and are written as read.
                        lasPointDataRecord.SetCoordinates(p);
                    }
                    else if (_currentObjectId == maxObjectsProcessed)
                    {
                        OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Open, null, MessageImportance.Warning, _currentObjectId));
                    }
                    lasFileOut.WritePointDataRecord(lasPointDataRecord);
                    ++_currentObjectId;
                    // Progress here runs from 0 to 100 by object id, without
                    // progressPercentFactor; for example, 250 of 1000 points gives 25.
                    int percent = Convert.ToInt32((_currentObjectId / (double)lasFileHeader.NumberOfPointRecords) * 100);
                    if (percent > progressionPercent)
                    {
                        OnProgressing(percent);
                        progressionPercent = percent;
                    }
                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            Thread.Sleep(2000);
                        }
                    }
                    // Abort stops reading, but the trailing data copy, the reports and the close
                    // below still run.
                    if (_doAbort) break;
                }
            }

            BinaryWriter writer;
            // After the last point, the trailing extended records and waveform data are copied
            // from the input straight into the output's writer, without buffering them.
            lasFileOut.GetWriter(out writer);
            lasFile.ReadAndWriteExtendedVariableLengthRecordsAndWaveformData(ref writer);

            // Each transformer's batch Execute runs only when a report or drawing is wanted; it
            // gets the input and output names plus the processed-point count, and its returned
            // points are ignored.
            if (drawingfile != null || reportfile != null)
            {
                Point[] notRelevant = null;
                for (int t = 0; t < transformers.Count; t++)
                {
                    transformers[t].Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out notRelevant);
                }
            }

            // A final progress event with a second argument of 0 is raised, then the input, output
            // and differences files are closed with errors swallowed.
            OnProgressing(100, 0);
            try
            {
                lasFile.CloseFile();
                lasFileOut.CloseFile();

                if (differencesfileStreamWriter != null) differencesfileStreamWriter.Close();
                if (differencesfileStream != null) differencesfileStream.Close();
            }
            catch { }
            lasFile = null;
            lasFileOut = null;
            differencesfileStreamWriter = null;
            differencesfileStream = null;
        }

        /// <summary>
        /// Read-only pass with no output file. It unscales each of the first maxObjectsProcessed
        /// points with the header's scale and offset. Each point then goes to every extractor in
        /// list order, along with an empty survey item type and this file object. The
        /// variable-length records are read before the point loop.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);

            LasFile lasFile = new LasFile(_filename);

            lasFile.OpenFile(FileMode.Open);

            LasFile.LasHeader lasFileHeader = lasFile.ReadHeader();

            List<byte> remainBytesAfterHeader = new List<byte>();
            List<LasFile.VariableLengthRecord> vlrs = lasFile.ReadVariableLengthRecords(ref lasFileHeader, out remainBytesAfterHeader);

            remainBytesAfterHeader = null;

            LasPointDataRecord0 lasPointDataRecord = null;

            _currentObjectId = 0;
            int progressionPercent = 0;

            // read all points
            for (ulong n = 0; n < lasFileHeader.NumberOfPointRecords; n++)
            {
                lasPointDataRecord = lasFile.ReadNextPointDataRecord(lasFileHeader.pointDataRecordFormat);
                if (lasPointDataRecord != null)
                {
                    if (_currentObjectId < maxObjectsProcessed)
                    {
                        String surveyItemType = "";

                        // get the point
                        Point p = lasPointDataRecord.GetCoordinates();

                        // make real metric coordinates
                        p = new Point(p.E * lasFileHeader.xScaleFactor + lasFileHeader.xOffset, p.N * lasFileHeader.yScaleFactor + lasFileHeader.yOffset, p.H * lasFileHeader.zScaleFactor + lasFileHeader.zOffset);

                        foreach (DataExtractor extractor in extractors)
                        {
                            // p goes by ref, so an extractor can replace the point that the next
                            // extractor receives.
                            extractor.Execute(ref p, _currentObjectId, surveyItemType, this);
                        }
                        ++_procPoints;
                    }
                    else if (_currentObjectId == maxObjectsProcessed)
                    {
                        OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Open, null, MessageImportance.Warning, _currentObjectId));
                    }
                    ++_currentObjectId;
                    // Progress is the object id as a percentage of the header's point count,
                    // raised only when it grows.
                    int percent = Convert.ToInt32((_currentObjectId / (double)lasFileHeader.NumberOfPointRecords) * 100);
                    if (percent > progressionPercent)
                    {
                        OnProgressing(percent);
                        progressionPercent = percent;
                    }
                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            Thread.Sleep(2000);
                        }
                    }
                    // Abort ends the loop early; the input file is still closed below, with errors
                    // swallowed.
                    if (_doAbort) break;
                }
            }
            try
            {
                lasFile.CloseFile();
            }
            catch { }
            lasFile = null;
        }
    }
}
