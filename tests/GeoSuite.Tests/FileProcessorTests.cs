/*
 * Tests the file transformation pipeline by running one or more input files per format through
 * FileProcessor and checking the written output, the warnings and the log files. Most tests use
 * ShiftTransformer, which adds 2000000 to east and 1000000 to north, so each expected value is its
 * input plus that offset. The Process helper builds a processor around one such transformer, runs
 * it and returns its warnings, with null turned into an empty array. With onTheFly set to false,
 * the transformer collects points in its per-point Execute and hands them back in the batch
 * Execute. A few tests use ReframeTransformer or other constructor overloads to cover drawing
 * files, header checks, raster extraction and conversion to KML.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.parsers.geopackage;
using dortavel.geodesy.parsers.las;
using dortavel.geodesy.parsers.shp;
using Xunit;
using Point = dortavel.geodesy.geosuite.transformer.Point;

namespace GeoSuite.Tests
{
    /// <summary>
    /// One transformation per format through FileProcessor, as 003 and 004 run it, with a
    /// transformer that shifts LV03 by (+2000000, +1000000) to LV95.
    /// </summary>
    public class FileProcessorTests
    {
        /// <summary>
        /// Fake transformer whose result can be worked out by hand: E + 2000000, N + 1000000, with
        /// the height unchanged. For example, 600000.5 / 200000.25 / 500 becomes 2600000.5 /
        /// 1200000.25 / 500.
        /// </summary>
        class ShiftTransformer : Transformer
        {
            /// <summary>
            /// Public so tests can pick a path: true makes IsOnTheFly report per-point
            /// transformation, false makes it report the batch path that ends in the report/drawing
            /// Execute overload.
            /// </summary>
            public bool OnTheFly = true;
            /// <summary>
            /// Settings are assigned here so code that reads TransformerSettings on any instance
            /// finds a ShiftSettings object.
            /// </summary>
            public ShiftTransformer() { TransformerSettings = new ShiftSettings(); }
            /// <summary>
            /// Returns the same instance, so every caller that clones it shares the OnTheFly flag
            /// and the _points buffer.
            /// </summary>
            public override Transformer Clone() { return this; }
            public override string ToString() { return "SHIFT"; }
            /// <summary>
            /// Returns DialogResult.None and opens nothing, so the tests run without a user
            /// interface.
            /// </summary>
            public override DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] c, string[] m, string[] p, LtopMetadata[] md, bool d, bool o) { return DialogResult.None; }
            public override DialogResult ShowBatchDialog(string langId) { return DialogResult.None; }
            public override bool IsOnTheFly() { return OnTheFly; }
            /// <summary>
            /// Reports output frame 2056 in metres; UnknownFrameTransformer overrides this to test
            /// a frame that cannot be resolved.
            /// </summary>
            public override int GetOutputReferenceSystemId(out string unit) { unit = "m"; return 2056; }
            /// <summary>
            /// Buffer that the per-point Execute fills and the batch Execute drains, so the batch
            /// result holds exactly the points seen since the last batch call.
            /// </summary>
            readonly List<Point> _points = new List<Point>();
            public override void Execute(Point p, int objectId, bool ignoreWarningEvents, out Point result)
            {
                // The dimension check keeps 2D points 2D; only a PositionAndHeight_3D input gets a
                // height in its result.
                result = p.GetDimension() == Dimension.PositionAndHeight_3D ? new Point(p.Id, p.E + 2000000, p.N + 1000000, p.H) : new Point(p.Id, p.E + 2000000, p.N + 1000000);
                // Every result is also queued for the batch overload, whichever path the processor
                // takes.
                _points.Add(result);
            }
            public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPoints)
            {
                // Hands back the queued points in the order they were transformed, then clears the
                // buffer so the next file starts empty.
                newPoints = _points.ToArray();
                _points.Clear();
            }
        }

        /// <summary>
        /// Same shift, but it reports id -1 with a degree unit, an output frame the processor must
        /// refuse before writing.
        /// </summary>
        class UnknownFrameTransformer : ShiftTransformer
        {
            public override int GetOutputReferenceSystemId(out string unit) { unit = "°"; return -1; }
        }

        /// <summary>
        /// Minimal settings: CompareTo always reports equal and GetTransformerType points back to
        /// ShiftTransformer.
        /// </summary>
        class ShiftSettings : TransformerSettings
        {
            public override int CompareTo(object obj) { return 0; }
            public override string ToString() { return "SHIFT"; }
            public override System.Type GetTransformerType() { return typeof(ShiftTransformer); }
            public override int CompatibilityWithRasterTransformation { get { return 1; } }
        }

        /// <summary>
        /// All test files live under the system temp directory with fixed names, so each run
        /// overwrites the files of the run before.
        /// </summary>
        internal static string Tmp(string name) { return Path.Combine(Path.GetTempPath(), name); }

        /// <summary>
        /// Runs one file through FileProcessor with a single ShiftTransformer. No log or drawing
        /// file is used, and the invariant culture keeps decimal points in the output.
        /// </summary>
        static WarningMessage[] Process(string input, string output, object[] options = null, bool onTheFly = true)
        {
            // Removes the output first so that a file left by an earlier run cannot satisfy a
            // test's assertions.
            File.Delete(output);
            var fp = new FileProcessor("test", input, options, output, false, new List<Transformer> { new ShiftTransformer { OnTheFly = onTheFly } }, null, null, null, CultureInfo.InvariantCulture, false);
            fp.Run();
            // GetWarningMessages returns null when there is nothing to report (compare the
            // Assert.Null checks below), so null is mapped to an empty array for Assert.Empty.
            return fp.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All) ?? new WarningMessage[0];
        }

        [Fact]
        public void RunEndsOnceAndFilesRunTogetherShareOneLog()
        {
            // The input file is never created, so the run fails before any format is recognised.
            var missing = new FileProcessor("test", Tmp("fp_missing.csv"), null, Tmp("fp_missing_out.csv"), false, new List<Transformer> { new ShiftTransformer() }, null, null, null, CultureInfo.InvariantCulture, false);
            int ends = 0;
            missing.Terminated += (s, e) => { ends++; Assert.Null(e.FormatInfo.Name); };   // no parser was made
            missing.Run();
            // The Terminated event must fire exactly once even when the run stops early.
            Assert.Equal(1, ends);

            // with a log, the file that could not be read still gets its summary there
            File.Delete(Tmp("fp_missing.log"));
            // Same missing input, now with a log file passed in the position where the other tests
            // pass null.
            var unread = new FileProcessor("test", Tmp("fp_missing.csv"), null, Tmp("fp_missing_out.csv"), false, new List<Transformer> { new ShiftTransformer() }, Tmp("fp_missing.log"), null, null, CultureInfo.InvariantCulture, false);
            unread.Terminated += (s, e) => ends++;
            unread.Run();
            Assert.Equal(2, ends);
            // The log names the output path, which shows that a summary was written for the failed
            // file.
            Assert.Contains("fp_missing_out.csv", File.ReadAllText(Tmp("fp_missing.log")));

            // a raster read only for its points (no transformer) gets its summary as well
            File.WriteAllText(Tmp("fp_ext.tfw"), "0.5\r\n0\r\n0\r\n-0.5\r\n600000.25\r\n200000.25\r\n");
            File.Delete(Tmp("fp_ext.log"));
            // Extraction constructor: no transformer and no output file, only DataExtractor
            // objects passed by ref.
            var extractors = new List<DataExtractor> { new DataExtractor(3) };
            var raster = new dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings(new dortavel.geodesy.geosuite.transformer.formats.RasterImageDefinition(Tmp("fp_ext.tfw")),
                dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings.RasterTransformationMode.Single, null, new double[2], false, false);
            // The world file's own path is the input, and the options give the format name and the
            // raster settings.
            new FileProcessor("test", Tmp("fp_ext.tfw"), new object[] { "ESRI World file", raster }, ref extractors, int.MaxValue, Tmp("fp_ext.log"), null, CultureInfo.InvariantCulture, false).Run();
            Assert.Contains("fp_ext.tfw", File.ReadAllText(Tmp("fp_ext.log")));

            // the batch window's calculation.log: each file appends its header and summary
            File.Delete(Tmp("fp_shared.log"));
            // Three processors append to one log file; each writes a one-line CSV record
            // (name;E;N;H) of its own.
            var procs = new[] { "fp_a", "fp_b", "fp_c" }.Select(name =>
            {
                File.WriteAllText(Tmp(name + ".csv"), name + ";600000.0;200000.0;500.0\r\n");
                return new FileProcessor("test", Tmp(name + ".csv"), null, Tmp(name + "_out.csv"), false, new List<Transformer> { new ShiftTransformer() }, Tmp("fp_shared.log"), null, null, CultureInfo.InvariantCulture, false);
            }).ToList();
            // Each Run gets its own thread, so the three files write to the shared log at the same
            // time.
            var threads = procs.Select(fp => new System.Threading.Thread(fp.Run)).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            // A null warning list for every processor means no run failed.
            Assert.All(procs, fp => Assert.Null(fp.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All)));
            string log = File.ReadAllText(Tmp("fp_shared.log"));
            Assert.All(new[] { "fp_a_out.csv", "fp_b_out.csv", "fp_c_out.csv" }, name => Assert.Contains(name, log));
        }

        [Fact]
        public void GeoPackageGeometriesAreTransformedInPlace()
        {
            // Both the per-point path and the batch path must give the same GeoPackage.
            foreach (bool onTheFly in new[] { true, false })
            {
                string input = GeoPackageTests.CreateGeoPackage("fp.gpkg", true);
                // a layer without features beside it
                using (var cn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + input + ";version=3;"))
                {
                    cn.Open();
                    // Registers a geometry table with no rows in gpkg_geometry_columns (srs 2056,
                    // z 2, m 0), so the processor must get through a layer that yields no points.
                    new Mono.Data.Sqlite.SqliteCommand("CREATE TABLE empty (fid INTEGER PRIMARY KEY, geom BLOB); INSERT INTO gpkg_geometry_columns VALUES ('empty', 'geom', 'GEOMETRY', 2056, 2, 0);", cn).ExecuteNonQuery();
                }
                // The onTheFly flag is passed through to ShiftTransformer.
                Assert.Empty(Process(input, Tmp("fp_out.gpkg"), null, onTheFly));
                var gpkg = new GeoPackage(Tmp("fp_out.gpkg"));
                var geometries = gpkg.GetGeometries("pts", "geom", gpkg.GetPrimaryKeyColumn("pts"));
                // The first geometry is a 3D point; 4600000 / 2200000 is the input plus the shift,
                // so the input was 2600000 / 1200000, and Z stays 500.
                Assert.Equal(new[] { 4600000.0, 2200000.0, 500.0 }, new[] { geometries[0].GetCoordinates()[0].X, geometries[0].GetCoordinates()[0].Y, geometries[0].GetCoordinates()[0].Z });
                // The second geometry's X values are 0 or 1 plus 2000000, so each vertex of that
                // geometry was shifted.
                Assert.Equal(new[] { 2000000.0, 2000001.0, 2000001.0, 2000000.0 }, geometries[1].GetCoordinates().Select(c => c.X));
            }
        }

        [Fact]
        public void LasPointsAreTransformedWithNewScaleAndOffset()
        {
            foreach (bool onTheFly in new[] { true, false })
            {
                // WriteLasFile builds the input, and an empty warning list is required on both
                // paths.
                Assert.Empty(Process(LasTests.WriteLasFile("fp.las"), Tmp("fp_out.las"), null, onTheFly));
                var las = new LasFile(Tmp("fp_out.las"));
                las.OpenFile(FileMode.Open);
                var header = las.ReadHeader();
                List<byte> remain;
                // The variable-length records are read to move the reader to the first point
                // record.
                las.ReadVariableLengthRecords(ref header, out remain);
                // The first record is skipped; only the second point is checked.
                las.ReadNextPointDataRecord(header.pointDataRecordFormat);
                Point p = las.ReadNextPointDataRecord(header.pointDataRecordFormat).GetCoordinates();
                las.CloseFile();
                // LAS stores integers, so the real coordinate is the stored value times the scale
                // plus the offset. Once shifted into the 2600000 range, the header's scale and
                // offset must still give 2600001.0 to three decimals.
                Assert.Equal(2600001.0, p.E * header.xScaleFactor + header.xOffset, 3);
                Assert.Equal(1200002.0, p.N * header.yScaleFactor + header.yOffset, 3);
                Assert.Equal(500.01, p.H * header.zScaleFactor + header.zOffset, 3);
            }
        }

        [Fact]
        public void ShapefileIsTransformedAndConvertedToKml()
        {
            string shp = ShpTests.WritePolygonShapefile("fp_parcel");
            Assert.Empty(Process(shp, Tmp("fp_parcel_out.shp")));
            var file = new ShpFile(Tmp("fp_parcel_out.shp"));
            // ParseFile returns 0 when the output shapefile parses without error.
            Assert.Equal(0, file.ParseFile(true));
            // A header xmax of 2000010 means the input polygon reached x = 10 and the header
            // bounds were recomputed after the shift.
            Assert.Equal(2000010.0, file.Header.xmax);
            Assert.Equal(new[] { 2000000.0, 1000000.0 }, new[] { ((ShpRecord)file.Records[0]).GetCoordinates()[0].E, ((ShpRecord)file.Records[0]).GetCoordinates()[0].N });
            // The .dbf and .shx files beside the .shp must be written too.
            Assert.True(File.Exists(Tmp("fp_parcel_out.dbf")) && File.Exists(Tmp("fp_parcel_out.shx")));
            // The .prj file must name the output frame, not the input frame.
            Assert.Contains("CH1903+_LV95", File.ReadAllText(Tmp("fp_parcel_out.prj")));

            // A .kml output path turns the same run into a conversion; the single option "Parcels"
            // becomes the document name.
            Assert.Empty(Process(shp, Tmp("fp_parcel.kml"), new object[] { "Parcels" }));
            string kml = File.ReadAllText(Tmp("fp_parcel.kml"));
            Assert.Contains("<name>Parcels</name>", kml);
            // KML writes each position as x,y,z with six decimals, and the shifted corner 2000010
            // / 1000010 is carried over with z 0.
            Assert.Contains("2000010.000000,1000010.000000,0.000000", kml);
        }

        [Fact]
        public void Interlis1TransferFileIsTransformedWithItsModel()
        {
            File.WriteAllText(Tmp("fp.ili"), IliTests.Model);
            File.WriteAllText(Tmp("fp.itf"), IliTests.Transfer);
            // Interlis 1 needs its model file: the options give the format name, the .ili path and
            // four flags. It runs on the batch path (onTheFly false).
            Assert.Empty(Process(Tmp("fp.itf"), Tmp("fp_out.itf"), new object[] { "Interlis 1", Tmp("fp.ili"), true, false, false, false }, false));
            string text = File.ReadAllText(Tmp("fp_out.itf"));
            // The point object A1 and the polyline point (LIPT) both come out shifted, with three
            // decimals and CRLF line ends.
            Assert.Contains("OBJE 1 A1 2600000.123 1200000.456\r\n", text);
            Assert.Contains("LIPT 2600010.000 1200010.000\r\n", text);
        }

        [Fact]
        public void Interlis2WithoutIli2gpkgIsReportedAsAnError()
        {
            // A minimal INTERLIS 2.3 transfer with no content; this format is handled only through
            // ili2gpkg.
            File.WriteAllText(Tmp("fp.xtf"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<TRANSFER xmlns=\"http://www.interlis.ch/INTERLIS2.3\">\n</TRANSFER>\n");
            WarningMessage[] warnings = Process(Tmp("fp.xtf"), Tmp("fp_out.xtf"));
            Assert.Contains(warnings, w => w.Importance == MessageImportance.Error);
            // The error stops the run before any output file is created.
            Assert.False(File.Exists(Tmp("fp_out.xtf")));
        }

        [Fact]
        public void GeoJsonPositionsAreTransformed()
        {
            // A feature mixes a 2D and a 3D position, and its properties hold a numeric array that
            // must not be taken for coordinates.
            File.WriteAllText(Tmp("fp.geojson"), "{\"type\": \"FeatureCollection\",\n \"features\": [{\"type\": \"Feature\", \"properties\": {\"size\": [1, 2]},\n  \"geometry\": {\"type\": \"LineString\", \"coordinates\": [[600000.5, 200000.25], [600010, 200010, 450.5]]}}]}\n");
            Assert.Empty(Process(Tmp("fp.geojson"), Tmp("fp_out.geojson")));
            string text = File.ReadAllText(Tmp("fp_out.geojson"));
            // Numbers keep their written form after the shift: 600010 becomes 2600010 with no
            // decimals added, and the third value 450.5 passes through unchanged.
            Assert.Contains("\"coordinates\": [[2600000.5, 1200000.25], [2600010, 1200010, 450.5]]", text);
            // The properties array stays as written, so only the geometry's coordinates are
            // replaced.
            Assert.Contains("\"size\": [1, 2]", text);

            // pretty-printed, as editors save it: the type is on a line of its own
            File.WriteAllText(Tmp("fp.geojson"), "{\n  \"type\": \"FeatureCollection\",\n  \"features\": [\n    {\n      \"type\": \"Feature\",\n      \"properties\": {},\n      \"geometry\": {\n        \"type\": \"Point\",\n        \"coordinates\": [600000.5, 200000.25]\n      }\n    }\n  ]\n}\n");
            // The reader must find the geometry when each key and bracket sits on a line of its
            // own.
            Assert.Empty(Process(Tmp("fp.geojson"), Tmp("fp_out.geojson")));
            Assert.Contains("2600000.5", File.ReadAllText(Tmp("fp_out.geojson")));
        }
    
        [Fact]
        public void LtopCoordinateFileIsTransformedThroughItsTemplate()
        {
            // Fixed columns: name padded to 32, E and N right-aligned in 12 characters each, four
            // blanks, then the height right-aligned in 10.
            File.WriteAllText(Tmp("fp.koo"), "$$PKtest\r\n" + "A1".PadRight(32) + "600000.1234".PadLeft(12) + "200000.5".PadLeft(12) + "    " + "500.0".PadLeft(10) + "\r\n");
            Assert.Empty(Process(Tmp("fp.koo"), Tmp("fp_out.koo")));
            // Output uses four decimals in the same columns. 2600000.1234 and 1200000.5000 each
            // fill all 12 characters, so they touch with no blank between them, and the height
            // becomes 500.0000 padded to 10.
            Assert.Equal("$$PKtest\r\n" + "A1".PadRight(32) + "2600000.12341200000.5000" + "    " + "500.0000".PadLeft(10) + "\r\n", File.ReadAllText(Tmp("fp_out.koo")));
        }

        [Fact]
        public void LtopMeasuresFileIsTransformed()
        {
            // Measurement lines: a two-letter type (YY east, XX north, HH height), the point name,
            // 19 blanks, then the value right-aligned in 13 under station ST1.
            File.WriteAllText(Tmp("fp.mes"), "$$MEtest\r\nST1\r\nYYA1" + new string(' ', 19) + "600000.1234".PadLeft(13) + "\r\nXXA1" + new string(' ', 19) + "200000.5".PadLeft(13) + "\r\nHHA1" + new string(' ', 19) + "500.0".PadLeft(13) + "\r\n");
            Assert.Empty(Process(Tmp("fp.mes"), Tmp("fp_out.mes")));
            string text = File.ReadAllText(Tmp("fp_out.mes"));
            // Shifted values are written with five decimals, right-aligned in 32 characters after
            // the type and name.
            Assert.Contains("YYA1" + "2600000.12340".PadLeft(32), text);
            Assert.Contains("XXA1" + "1200000.50000".PadLeft(32), text);

            // the batch run writes every line too, each in its place
            Assert.Empty(Process(Tmp("fp.mes"), Tmp("fp_out.mes"), null, false));
            // The batch path must produce byte for byte the same file as the per-point path.
            Assert.Equal(text, File.ReadAllText(Tmp("fp_out.mes")));

            // a distance on the last line after a 2D pair is kept, in both runs
            File.AppendAllText(Tmp("fp.mes"), "YYA2" + new string(' ', 19) + "600100.0".PadLeft(13) + "\r\nXXA2" + new string(' ', 19) + "200100.0".PadLeft(13) + "\r\nDSA2" + new string(' ', 19) + "141.4".PadLeft(13) + "\r\n");
            Assert.Empty(Process(Tmp("fp.mes"), Tmp("fp_out.mes")));
            string[] lines = File.ReadAllLines(Tmp("fp_out.mes"));
            // Eight lines: header, ST1, the three A1 lines, then YYA2, XXA2 and DSA2, so no line
            // is lost or added.
            Assert.Equal(8, lines.Length);
            Assert.Contains("YYA2" + "2600100.00000".PadLeft(32), lines[5]);
            // The distance line is the last line, and it still starts with its own type and name
            // after the pair before it was rewritten.
            Assert.StartsWith("DSA2", lines[7]);
            Assert.Empty(Process(Tmp("fp.mes"), Tmp("fp_out.mes"), null, false));
            Assert.Equal(lines, File.ReadAllLines(Tmp("fp_out.mes")));

            // a 2D pair closed by the next station is transformed as well, and so is one at the end of the file, in both runs
            File.AppendAllText(Tmp("fp.mes"), "ST2\r\nYYA3" + new string(' ', 19) + "600200.0".PadLeft(13) + "\r\nXXA3" + new string(' ', 19) + "200200.0".PadLeft(13) + "\r\nST3\r\n"
                + "YYA4" + new string(' ', 19) + "600300.0".PadLeft(13) + "\r\nXXA4" + new string(' ', 19) + "200300.0".PadLeft(13) + "\r\n");
            foreach (bool onTheFly in new[] { true, false })
            {
                Assert.Empty(Process(Tmp("fp.mes"), Tmp("fp_out.mes"), null, onTheFly));
                lines = File.ReadAllLines(Tmp("fp_out.mes"));
                // The six added lines bring the count to 14. Indexes 9 and 10 are A3, 11 is ST3,
                // and 12 and 13 are A4.
                Assert.Equal(14, lines.Length);
                Assert.Contains("YYA3" + "2600200.00000".PadLeft(32), lines[9]);
                Assert.Contains("XXA3" + "1200200.00000".PadLeft(32), lines[10]);
                Assert.StartsWith("ST3", lines[11]);
                Assert.Contains("YYA4" + "2600300.00000".PadLeft(32), lines[12]);
                Assert.Contains("XXA4" + "1200300.00000".PadLeft(32), lines[13]);
            }
        }
    
        [Fact]
        public void DxfEntitiesAreTransformed()
        {
            // DXF group codes come in pairs: 0 starts an entity, 8 is the layer, and 10/20/30 are
            // the first X/Y/Z. A LINE also carries 11/21/31 for its end point.
            File.WriteAllText(Tmp("fp.dxf"), string.Join("\r\n", "0", "SECTION", "2", "ENTITIES", "0", "POINT", "8", "0", "10", "600000.0", "20", "200000.0", "30", "500.0",
                "0", "LINE", "8", "0", "10", "600000.0", "20", "200000.0", "30", "0.0", "11", "600010.0", "21", "200010.0", "31", "0.0", "0", "ENDSEC", "0", "EOF") + "\r\n");
            Assert.Empty(Process(Tmp("fp.dxf"), Tmp("fp_out.dxf")));
            // CR is removed so the checks below can use plain LF.
            string text = File.ReadAllText(Tmp("fp_out.dxf")).Replace("\r", "");
            // The point's X/Y/Z come out shifted and with four decimals, directly after the same
            // group codes.
            Assert.Contains("POINT\n8\n0\n10\n2600000.0000\n20\n1200000.0000\n30\n500.0000\n", text);
            // The line's second point (codes 11 and 21) is shifted too.
            Assert.Contains("11\n2600010.0000\n21\n1200010.0000\n", text);
        }
    
        [Fact]
        public void TopobaseKPointsAreTransformed()
        {
            // A comment line, then a K record: name field padded to 30, E right-aligned in 11,
            // '!', N in 11, 10 blanks and the height in 8.
            File.WriteAllText(Tmp("fp.k"), "* points\r\n" + " K A1".PadRight(30) + "600000.000".PadLeft(11) + "!" + "200000.000".PadLeft(11) + new string(' ', 10) + "500.000".PadLeft(8) + "\r\n");
            Assert.Empty(Process(Tmp("fp.k"), Tmp("fp_out.k")));
            // 2600000.000 and 1200000.000 are exactly 11 characters, so the fields still line up.
            // The height keeps three decimals with one leading blank.
            Assert.Contains(" K A1".PadRight(30) + "2600000.000!1200000.000" + new string(' ', 10) + " 500.000", File.ReadAllText(Tmp("fp_out.k")));
        }
    
        [Fact]
        public void GeoSuiteBinaryPointsAreTransformed()
        {
            // BinaryWriter with Unicode encoding writes each string with a length prefix. The file
            // holds a type string and a float, then a name and three doubles.
            using (var w = new BinaryWriter(File.Create(Tmp("fp.gsc")), System.Text.Encoding.Unicode))
            {
                w.Write("dortavel.geodesy.geosuite.files.coordinates3d"); w.Write(1f);
                w.Write("A1"); w.Write(600000.5); w.Write(200000.25); w.Write(500.0);
            }
            Assert.Empty(Process(Tmp("fp.gsc"), Tmp("fp_out.gsc")));
            using (var r = new BinaryReader(File.OpenRead(Tmp("fp_out.gsc")), System.Text.Encoding.Unicode))
            {
                // The header string must come back unchanged; the float after it is read only to
                // move past it.
                Assert.Equal("dortavel.geodesy.geosuite.files.coordinates3d", r.ReadString()); r.ReadSingle();
                Assert.Equal("A1", r.ReadString());
                // Doubles are written exactly, so the shifted values compare without a tolerance.
                Assert.Equal(new[] { 2600000.5, 1200000.25, 500.0 }, new[] { r.ReadDouble(), r.ReadDouble(), r.ReadDouble() });
            }
        }

        [Fact]
        public void WorldFileGeoreferenceIsShifted()
        {
            // World file lines: pixel width, two rotation terms, negative pixel height, then the X
            // and Y of the upper-left pixel's centre.
            File.WriteAllText(Tmp("fp.tfw"), "0.5\r\n0\r\n0\r\n-0.5\r\n600000.25\r\n200000.25\r\n");
            var raster = new dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings(new dortavel.geodesy.geosuite.transformer.formats.RasterImageDefinition(Tmp("fp.tfw")),
                dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings.RasterTransformationMode.Single, null, new double[2], false, false);
            WarningMessage[] warnings = Process(Tmp("fp.tfw"), Tmp("fp_out.tfw"), new object[] { "ESRI World file", raster });
            Assert.DoesNotContain(warnings, w => w.Importance == MessageImportance.Error);
            // Only the last two lines change: 600000.25 becomes 2600000.25. The trimmed output
            // writes the zero terms as 0.0.
            Assert.Equal(new[] { "0.5", "0.0", "0.0", "-0.5", "2600000.25", "1200000.25" }, File.ReadAllLines(Tmp("fp_out.tfw")).Select(l => l.Trim()));

            // a JPEG 2000 image (40 wide, 20 high; its header box holds the height first) gives its size, so no size warning
            string jp2 = "0000000c6a5020200d0a870a00000014667479706a703220000000006a7032200000002d6a7032680000001669686472000000140000002800030f0700000000000f636f6c7201000000000010";
            // Every two hex characters become one byte, written in order to the image file beside
            // the .j2w.
            File.WriteAllBytes(Tmp("fp.jp2"), Enumerable.Range(0, jp2.Length / 2).Select(i => System.Convert.ToByte(jp2.Substring(2 * i, 2), 16)).ToArray());
            File.WriteAllText(Tmp("fp.j2w"), "0.5\r\n0\r\n0\r\n-0.5\r\n600000.25\r\n200000.25\r\n");
            var rasterJp2 = new dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings(new dortavel.geodesy.geosuite.transformer.formats.RasterImageDefinition(Tmp("fp.j2w")),
                dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings.RasterTransformationMode.Single, null, new double[2], false, false);
            Assert.Empty(Process(Tmp("fp.j2w"), Tmp("fp_out.j2w"), new object[] { "ESRI World file", rasterJp2 }));
            // The size read from the image header is checked after the run, through the same
            // settings object that was passed in.
            Assert.Equal(new System.Drawing.Size(40, 20), rasterJp2.RasterImage.RasterImageObject.GetSize());

            // the batch's raster options (003 RasterOptionsWindow) centre a mosaic on the images read: one that fails to parse is left out
            string[] worlds = { Tmp("fp_m1.pgw"), Tmp("fp_m2.pgw"), Tmp("fp_m3.pgw") };
            File.WriteAllText(worlds[0], "0.5\r\n0\r\n0\r\n-0.5\r\n600000.25\r\n200000.25\r\n");
            File.WriteAllText(worlds[1], "0.5\r\n0\r\n0\r\n-0.5\r\n600100.25\r\n200100.25\r\n");
            // The third world file cannot be parsed because its origin lines hold no numbers.
            File.WriteAllText(worlds[2], "0.5\r\n0\r\n0\r\n-0.5\r\nno\r\nnumber\r\n");
            foreach (string world in worlds)
                using (var image = new System.Drawing.Bitmap(40, 20)) image.Save(Path.ChangeExtension(world, ".png"), System.Drawing.Imaging.ImageFormat.Png);
            using (var options = new dortavel.geodesy.geosuite.RasterOptionsWindow(new ReframeTransformer(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 })))
            {
                options.SetSettingsToGui(worlds);
                // Only the first two images count. Their outer edges run from 600000.0 to 600120.0
                // and from 199990.5 to 200100.5, whose midpoints give the expected 600060.0 /
                // 200045.5.
                Assert.Equal(new[] { 600060.0, 200045.5 }, options.GetSettingsFromGui(worlds[0]).MosaicCenter);
            }
        }
    
        /// <summary>
        /// Writes a minimal GeoTIFF: a little-endian header, one directory and, from offset 62,
        /// three pixel-scale doubles followed by the given tiepoint doubles. With no tiepoints the
        /// tiepoint tag has count 0.
        /// </summary>
        static string WriteGeoTiff(string name, params double[] tiepoints)
        {
            // little-endian TIFF, one directory: width, height 20, ModelPixelScale (0.5, 0.5, 0) at 62, ModelTiepoint at 86
            using (var w = new BinaryWriter(File.Create(Tmp(name))))
            {
                // Byte order mark 0x4949, magic number 42, first directory at offset 8, and four
                // entries in that directory.
                w.Write((ushort)0x4949); w.Write((ushort)42); w.Write(8u); w.Write((ushort)4);
                // Entries: tags 256 and 257 are SHORT values (20) stored inline; tag 33550 points
                // to 3 DOUBLEs at 62 and tag 33922 to the tiepoint DOUBLEs at 86. Each entry is 12
                // bytes, so the directory ends at 8 + 2 + 48 + 4 = 62.
                foreach (uint[] tag in new[] { new uint[] { 256, 3, 1, 20 }, new uint[] { 257, 3, 1, 20 }, new uint[] { 33550, 12, 3, 62 }, new uint[] { 33922, 12, (uint)tiepoints.Length, 86 } })
                {
                    w.Write((ushort)tag[0]); w.Write((ushort)tag[1]); w.Write(tag[2]); w.Write(tag[3]);
                }
                // A next-directory offset of 0 marks this as the only directory.
                w.Write(0u);
                // 62 + 3 × 8 = 86, which is why the tiepoints start where the directory entry
                // says.
                foreach (double d in new[] { 0.5, 0.5, 0 }.Concat(tiepoints)) w.Write(d);
            }
            return Tmp(name);
        }

        /// <summary>
        /// Reads the tiepoints back from offset 86, so it relies on the output keeping the same
        /// layout as WriteGeoTiff.
        /// </summary>
        static double[] ReadTiepoints(string file, int count)
        {
            using (var r = new BinaryReader(File.OpenRead(file)))
            {
                r.BaseStream.Seek(86, SeekOrigin.Begin);
                return Enumerable.Range(0, count).Select(i => r.ReadDouble()).ToArray();
            }
        }

        /// <summary>
        /// Builds a fresh option array each call; the test below also reuses one array on purpose.
        /// </summary>
        static object[] GeoTiffOptions(string file)
        {
            return new object[] { "GeoTIFF", new dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings(new dortavel.geodesy.geosuite.transformer.formats.RasterImageDefinition(file),
                dortavel.geodesy.geosuite.transformer.formats.RasterTransformationSettings.RasterTransformationMode.Single, null, new double[2], false, false) };
        }

        [Fact]
        public void GeoTiffTiepointsAreShifted()
        {
            // several tiepoints, the first at the raster origin: each one is shifted
            string tif = WriteGeoTiff("fp_tie.tif", 0, 0, 0, 600000, 200000, 0, 10, 10, 0, 600005, 199995, 0);
            Assert.DoesNotContain(Process(tif, Tmp("fp_tie_out.tif"), GeoTiffOptions(tif)), w => w.Importance == MessageImportance.Error);
            Assert.Equal(new double[] { 0, 0, 0, 2600000, 1200000, 0, 10, 10, 0, 2600005, 1199995, 0 }, ReadTiepoints(Tmp("fp_tie_out.tif"), 12));

            // the same raster settings run again shift the input's tiepoints once, not those of the run before
            object[] options = GeoTiffOptions(tif);
            // The result of this first run is not checked; it only runs the shared options once
            // before the second run.
            Process(tif, Tmp("fp_tie_out.tif"), options);
            Assert.DoesNotContain(Process(tif, Tmp("fp_tie_out.tif"), options), w => w.Importance == MessageImportance.Error);
            // The values equal a single shift. A second shift applied to the output would give
            // 4600000 instead.
            Assert.Equal(new double[] { 0, 0, 0, 2600000, 1200000, 0, 10, 10, 0, 2600005, 1199995, 0 }, ReadTiepoints(Tmp("fp_tie_out.tif"), 12));

            // a tiepoint tag without tiepoints leaves no place for shifted ones: the run fails and writes no file over the TIFF header
            string bare = WriteGeoTiff("fp_notie.tif");
            // A tag with count 0 has no room for the shifted values, so the run must report an
            // error.
            Assert.Contains(Process(bare, Tmp("fp_notie_out.tif"), GeoTiffOptions(bare)), w => w.Importance == MessageImportance.Error);
            Assert.False(File.Exists(Tmp("fp_notie_out.tif")));

            // the image read for its georeference is closed again, so it can be written in place
            using (File.Open(tif, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void UnknownOutputFrameLeavesTheFilesClosed()
        {
            // a frame without id in degrees is refused before any line is written; input and output stay free
            File.WriteAllText(Tmp("fp_frame.csv"), "P1;600000.0;200000.0;500.0\r\n");
            // UnknownFrameTransformer reports frame -1 in degrees, which the processor must
            // reject.
            var fp = new FileProcessor("test", Tmp("fp_frame.csv"), null, Tmp("fp_frame_out.csv"), false, new List<Transformer> { new UnknownFrameTransformer() }, null, null, null, CultureInfo.InvariantCulture, false);
            fp.Run();
            Assert.Contains(fp.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All), w => w.Importance == MessageImportance.Error);
            // The output file exists but is empty, so the refusal came before any record was
            // written.
            Assert.Equal("", File.ReadAllText(Tmp("fp_frame_out.csv")));
            // Overwriting the input throws IOException if a handle left open on it denies write
            // sharing.
            File.WriteAllText(Tmp("fp_frame.csv"), "");
        }

        [Fact]
        public void ReframeRunsWhenTheCalculationIsDrawn()
        {
            // Tools > Options "Draw calculation settings": 003 hands every module the calculation's drawing file
            File.WriteAllText(Tmp("fp_draw.csv"), "P1;600000.0;200000.0;500.0\r\n");
            var reframe = new ReframeTransformer(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 });
            // The eighth argument is the drawing file path, which routes the run through the batch
            // Execute with a drawing.
            var fp = new FileProcessor("REFRAME", Tmp("fp_draw.csv"), null, Tmp("fp_draw_out.csv"), false, new List<Transformer> { reframe }, null, Tmp("fp_draw.gsd"), null, CultureInfo.InvariantCulture, false);
            fp.Run();
            Assert.Null(fp.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All));
            // Reframe output is written with four decimals; only the start of the line is
            // compared.
            Assert.StartsWith("P1;2600000.0000;1200000.0000", File.ReadAllText(Tmp("fp_draw_out.csv")));
        }

        [Fact]
        public void ReframeChecksTheLtopHeaderAgainstTheInputFrame()
        {
            // REFRAME's rules on the header line ("title", "Type"): a $$PK file read as ETRF93 degrees is reported, as LV03 it fits
            File.WriteAllText(Tmp("fp_hd.koo"), "$$PKtest\r\n" + "A1".PadRight(32) + "600000.1234".PadLeft(12) + "200000.5".PadLeft(12) + "\r\n");
            // The same file is run once per input frame, and each run counts its MetadataMissing
            // warnings that mention "$$ED".
            var counts = new[] { ReframeSettings.PlanimetricFrame.ETRF93_D, ReframeSettings.PlanimetricFrame.LV03_M }.Select(frame =>
            {
                var reframe = new ReframeTransformer(new ReframeSettings { InputPlaFrame = frame, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 });
                var fp = new FileProcessor("REFRAME", Tmp("fp_hd.koo"), null, Tmp("fp_hd_out.koo"), false, new List<Transformer> { reframe }, null, null, null, CultureInfo.InvariantCulture, false);
                fp.Run();
                return (fp.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All) ?? new WarningMessage[0]).Count(w => w.Type == MessageType.MetadataMissing && w.Message.Contains("$$ED"));
            });
            // One warning when the input is read as ETRF93_D, none as LV03_M.
            Assert.Equal(new[] { 1, 0 }, counts);
        }

        [Fact]
        public void ShapefileToKmlThroughReframe()
        {
            // the Tools menu's Shape -> KML: REFRAME from LV95 to WGS84 longitude/latitude
            string shp = ShpTests.WritePolygonShapefile("fp_bern", 2600000, 1200000);
            var reframe = new ReframeTransformer(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D });
            // The log path is passed where the other tests pass null; the run must still end with
            // no warnings.
            var fp = new FileProcessor("ReframeKML", shp, null, Tmp("fp_bern.kml"), false, new List<Transformer> { reframe }, Tmp("fp_bern.kml.log"), null, null, CultureInfo.InvariantCulture, false);
            fp.Run();
            Assert.Null(fp.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All));
            // The text after the first "<coordinates>" line is split on commas, giving the first
            // position's longitude and then its latitude, the KML order.
            var first = File.ReadAllText(Tmp("fp_bern.kml")).Split(new[] { "<coordinates>\r\n" }, System.StringSplitOptions.None)[1].Split(',');
            // Ranges are used because the exact decimals depend on the Reframe computation; only
            // the general area is checked.
            Assert.InRange(double.Parse(first[0], CultureInfo.InvariantCulture), 7.43, 7.45);
            Assert.InRange(double.Parse(first[1], CultureInfo.InvariantCulture), 46.94, 46.96);
        }
    }
}
