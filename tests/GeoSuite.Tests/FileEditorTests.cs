/*
 * Exercises the grid-based file editor end to end on small files written into a per-test temporary
 * directory. Templates picks a format template and format name from each file's extension and
 * content, and GridEdit opens the file with them. The tests then check the parsed attributes, the
 * grid rows, saved output, clipboard text, imports, content warnings, comparisons and expression
 * updates. Pk builds fixed-column point lines, Write saves lines with CRLF endings, Open chains
 * format detection to GridEdit.OpenFile, and Row maps a file line to its grid row. xUnit builds
 * one instance per test, so each test gets its own directory, created by the constructor and
 * deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.parsers.ltop;
using dortavel.geodesy.geosuite.transformer;
using Xunit;
using FileFormats = dortavel.geodesy.fileeditor.formats.FileFormats;

namespace GeoSuite.Tests
{
    /// <summary>
    /// The file editor (008) through GridEdit, as the program's file window hosts it, on the shipped
    /// format templates.
    /// </summary>
    public class FileEditorTests : IDisposable
    {
        /// <summary>
        /// Used both to format the numbers in Pk and to parse and write the files, so decimals are
        /// always written with '.' whatever the machine's culture.
        /// </summary>
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        /// <summary>
        /// "fe" followed by the 32 hex digits of a new GUID without dashes, so parallel test
        /// instances never share files.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "fe" + Guid.NewGuid().ToString("N"));

        public FileEditorTests() { Directory.CreateDirectory(_dir); }
        /// <summary>
        /// The recursive delete also removes the .out copies, the converted files and the modified
        /// template that the tests write here.
        /// </summary>
        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// Fixed columns: the name is padded to 10 characters, then 22 blanks, E and N
        /// right-aligned in 12 characters each with four decimals, 4 blanks, and H in 10. A null
        /// value becomes blanks of the same width, so later values keep their columns. TrimEnd
        /// drops trailing blanks, so a missing height gives a 60-character line. Pk("P1", 1, 2, 3)
        /// has E in columns 33 to 44, N in 45 to 56 and H in 61 to 70.
        /// </summary>
        static string Pk(string name, double? e, double? n, double? h)
        {
            return (name.PadRight(10) + new string(' ', 22) + (e == null ? new string(' ', 12) : e.Value.ToString("0.0000", Invariant).PadLeft(12))
                + (n == null ? new string(' ', 12) : n.Value.ToString("0.0000", Invariant).PadLeft(12)) + new string(' ', 4)
                + (h == null ? new string(' ', 10) : h.Value.ToString("0.0000", Invariant).PadLeft(10))).TrimEnd();
        }

        string Write(string name, params string[] lines)
        {
            string path = Path.Combine(_dir, name);
            // Lines are joined with CRLF and the last one is terminated too, so round-trip tests
            // can compare a saved file to this text exactly.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        static GridEdit Open(string path)
        {
            string formatName;
            // Extension and content choose both the template path and the format name. Only files
            // of a detected format are passed here.
            string template = Templates.GetTemplateForFile(path, Invariant, out formatName);
            var grid = new GridEdit();
            grid.OpenFile(path, template, formatName, Invariant);
            return grid;
        }

        /// <summary>The grid row of a file line: its row header holds the 1-based line number.</summary>
        static int Row(GridEdit grid, int fileLine)
        {
            // Scans every row and compares the header with Equals. The header must therefore hold
            // a boxed int equal to fileLine + 1. Returns -1 when no row carries that line.
            for (int row = 0; row < grid.Grid.RowsCount; row++)
                if (grid.Grid[row, 0] != null && Equals(grid.Grid[row, 0].Value, fileLine + 1)) return row;
            return -1;
        }

        [Fact]
        public void LtopEmFileOfTheConverterReadsInItsTemplate()
        {
            // File > Convert: $$PK -> $$ME_EE -> $$EM, then opened in the editor (d.mm packed angles)
            var koo = new LTopParser();
            // ParseFile and the two conversions report success with 0; the 6 is passed to
            // ToMeasuresFile as it stands.
            Assert.Equal(0, koo.ParseFile(Write("g.pk", "$$PK", Pk("G1", 7.51, 46.25, 500))));
            Assert.Equal(0, koo.ToMeasuresFile("$$ME_EE", Path.Combine(_dir, "g.mes"), 6));
            var mes = new LTopParser();
            Assert.Equal(0, mes.ParseFile(Path.Combine(_dir, "g.mes")));
            Assert.Equal(0, mes.ToCoordinatesFile("$$EM", Path.Combine(_dir, "g.em")));
            GridEdit grid = Open(Path.Combine(_dir, "g.em"));
            Assert.Equal(7.306, Convert.ToDouble(grid.FileManager.GetAttribute(1, "LonDeg")), 6);
            Assert.Equal(46.15, Convert.ToDouble(grid.FileManager.GetAttribute(1, "LatDeg")), 6);
            Assert.Equal(500.0, Convert.ToDouble(grid.FileManager.GetAttribute(1, "Height")), 6);
        }

        [Fact]
        public void TemplatesDetectTheFormatByExtensionAndContent()
        {
            string formatName;
            // A .koo file with a $$PK header maps to the ltop.xml template and the format name
            // "LTOP_PK".
            Assert.EndsWith("ltop.xml", Templates.GetTemplateForFile(Write("a.koo", "$$PK points", Pk("P1", 1, 2, 3)), Invariant, out formatName));
            Assert.Equal("LTOP_PK", formatName);
            Templates.GetTemplateForFile(Write("a.mes", "$$ME measures", "RIP1                  12.34567"), Invariant, out formatName);
            Assert.Equal("LTOP_ME", formatName);
            // Found by the ".23o" extension with the "RINEX VERSION / TYPE" label starting at
            // column 61.
            Assert.EndsWith("rinex.xml", Templates.GetTemplateForFile(Write("site.23o", "     2.11".PadRight(60) + "RINEX VERSION / TYPE"), Invariant, out formatName));
            // An unknown extension with unknown content yields a null template.
            Assert.Null(Templates.GetTemplateForFile(Write("a.xyz", "x"), Invariant, out formatName));
            // LTOP and LNAUS write their results as .res: the adjusted coordinates resp. the adjusted heights.
            Templates.GetTemplateForFile(Write("net_LTOP.res", "$$PK points", Pk("P1", 1, 2, 3)), Invariant, out formatName);
            Assert.Equal("LTOP_PK", formatName);
            Templates.GetTemplateForFile(Write("lnaus.res", ".* STF line A12", "$$HH ADJUSTED HEIGHTS: POINT, SIGN, HEIGHT BEFORE, HEIGHT ADJUSTED", "A12 01   H1H BOLZ   452.3184                         452.3190"), Invariant, out formatName);
            Assert.Equal("LNAUS_STF", formatName);
            // REFRAME writes its LTOP degree outputs under .koo too: the header tells them apart
            Templates.GetTemplateForFile(Write("ed.koo", "$$ED points", "P1".PadRight(32) + "7.4386324953".PadLeft(16) + "46.9510828767".PadLeft(16)), Invariant, out formatName);
            Assert.Equal("LTOP_ED", formatName);

            var formats = new FileFormats();
            // Reads one template directly, without detection, to check its group flags and
            // extension list.
            formats.ReadFromTemplate(Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), Invariant);
            Assert.True(formats.GroupAvailableForNew);
            Assert.Contains(".mes", formats.FormatExtensions);
            // A 70-character PK point line plus an "x" in column 80; MatchAll detection must not
            // report this file as "LTOP_ME".
            Assert.False(formats.DetectFileFormat(Write("b.koo", "$$PK", Pk("P1", 1, 2, 3) + "x".PadLeft(10)), FileFormats.DetectionMode.MatchAll, out formatName) && formatName == "LTOP_ME");
            // Asking a template for a format name it does not define throws rather than returning
            // an empty format.
            Assert.Throws<FileFormatParsingException>(() => new FileFormat().ReadFromTemplate(formats.TemplateFile, "NO_SUCH_FORMAT", Invariant));
        }

        [Fact]
        public void GridEditShowsTheRowsOfAnOpenedFileAndWritesThemBackUnchanged()
        {
            // Four lines: header, P1, a "**" comment and P2. Lines counts the header and the
            // comment as well as the points.
            string path = Write("pts.koo", "$$PK test points", Pk("P1", 2600000.1234, 1200000.5678, 500.1234), "** comment", Pk("P2", 2600100, 1200100, 501));
            GridEdit grid = Open(path);
            Assert.Equal("LTOP_PK", grid.FileFormat.Name);
            Assert.Equal(4, grid.FileManager.Lines.Count);
            // every line type gets its header row in the grid stand-in: header, comment, coordinate
            Assert.Equal("P1", grid.Grid[Row(grid, 1), 1].Value);
            Assert.Equal(2600100.0, grid.GetRowAttribute(Row(grid, 3), "East"));

            grid.SaveFile(path + ".out", Invariant);
            // Saving must reproduce the input text exactly: padding, four decimals, the comment
            // and the trailing CRLF.
            Assert.Equal(File.ReadAllText(path), File.ReadAllText(path + ".out"));
        }

        [Fact]
        public void InsertedRowsKeepTheGridInStepWithTheFile()
        {
            GridEdit grid = Open(Write("i.koo", "$$PK", Pk("P1", 1, 2, 3), "** comment", Pk("P3", 4, 5, 6)));
            grid.InsertRows(new[] { Row(grid, 3) }, false, "Point");   // above a point that follows a comment
            grid.InsertRows(new[] { Row(grid, 4) }, true, "Point");    // below the last row
            Assert.Equal(6, grid.FileManager.Lines.Count);
            Assert.Equal("P3", grid.FileManager.Lines[4].Attributes[0]);
            // Each line, inserted or not, must show its first attribute in column 1 of the row
            // that Row finds for it. Inserted rows have no name, so null is treated as "".
            for (int line = 0; line < grid.FileManager.Lines.Count; line++)
                Assert.Equal(grid.FileManager.Lines[line].Attributes[0] ?? "", grid.Grid[Row(grid, line), 1].Value ?? "");

            // a point handed back by a calculation (Point on line) keeps its name in a separated format
            grid = Open(Write("p.csv", "A;600000.000;200000.000;500.000"));
            // The point is handed over as KeyAttribute values; its name must land in the first
            // attribute and E in the second.
            grid.AddPointObjects(new[] { new Dictionary<KeyAttribute, object> { { KeyAttribute.Ident, "P1" }, { KeyAttribute.CoordE_X_Lon, 600050.0 }, { KeyAttribute.CoordN_Y_Lat, 200000.0 } } });
            Assert.Equal(new object[] { "P1", 600050.0 }, grid.FileManager.Lines[1].Attributes.Take(2));
        }

        [Fact]
        public void CutAndCopyTakeTheSelectedRows()
        {
            // whole rows with a comment line among them: its row has grid positions without a cell
            GridEdit grid = Open(Write("c.koo", "$$PK", Pk("P1", 1, 2, 3), "** comment", Pk("P2", 4, 5, 6)));
            grid.SetSelection(new[] { 1, 2, 3 }, true, true, false);
            grid.CopyToClipboard();
            string[] rows = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The first field of every copied row is its row header (line number plus one), and
            // the second is the name or the comment text.
            Assert.Equal(new[] { "2\tP1", "3\t** comment", "4\tP2" }, rows.Select(r => string.Join("\t", r.Split('\t').Take(2))));
            // The comment row has fewer cells, but it is still padded to the full column count
            // with tabs.
            Assert.All(rows, r => Assert.Equal(grid.Grid.ColumnsCount, r.Split('\t').Length));

            // cutting a whole row removes it, also when the format hides a column (here the height)
            string template = Path.Combine(_dir, "hidden.xml");
            // A copy of the coordinates template in which the H key gets visibility 2; the result
            // shows that height is left out of the clipboard text.
            File.WriteAllText(template, File.ReadAllText(Path.Combine(Templates.GetTemplatesDir(), "coordinates.xml")).Replace("<key>H</key>", "<key>H</key><visibility>2</visibility>"));
            grid = new GridEdit();
            // Opened with an explicit template and format name, so detection is not involved; the
            // file has no header line, so row 1 is line B.
            grid.OpenFile(Write("h.csv", "A;600000.000;200000.000;500.000", "B;600001.000;200001.000;501.000", "C;600002.000;200002.000;502.000"), template, "CSV", Invariant);
            grid.SetSelection(new[] { 1 }, true, true, false);
            grid.CutToClipboard();
            Assert.Equal(new object[] { "A", "C" }, grid.FileManager.Lines.Select(l => l.Attributes[0]));
            // A single row carries no trailing CRLF: header 2, name, E and N with four decimals,
            // and no height column.
            Assert.Equal("2\tB\t600001.0000\t200001.0000", Clipboard.GetText());
        }

        [Fact]
        public void SeparatedAndHeaderOnlyFormatsRoundTrip()
        {
            // Three line types of a semicolon-separated levelling file; the date, remark and
            // five-decimal fields must be written back exactly as read.
            string niv = Write("l.niv", "LN;Test line", "1;12.05.2023;1;A;B;2;R;S;12.5;3.0;D;remark", "21;1;A;1;2;1.23456;0.00000;1.11111;0.00000;25.0;25.0");
            GridEdit grid = Open(niv);
            grid.SaveFile(niv + ".out", Invariant);
            Assert.Equal(File.ReadAllText(niv), File.ReadAllText(niv + ".out"));

            // RINEX header labels start at column 61 and each header line is padded to 80
            // characters.
            string hdr = "     2.11           OBSERVATION DATA    G (GPS)".PadRight(60) + "RINEX VERSION / TYPE";
            string rnx = Write("site.obs", hdr, "SITE".PadRight(60) + "MARKER NAME".PadRight(20), "".PadRight(60) + "END OF HEADER".PadRight(20), " 23  5 12  8  0  0.0000000  0  1G01", "  20000000.123");
            grid = Open(rnx);
            Assert.Equal("SITE", grid.FileManager.GetAttribute(1, "Name"));
            grid.SaveFile(rnx + ".out", Invariant);
            Assert.Equal(File.ReadAllText(rnx), File.ReadAllText(rnx + ".out"));
        }

        [Fact]
        public void LeicaGsi8And16PointsImportIntoANewCoordinatesCsv()
        {
            // the ALL/TARGET/STATION choice is answered with OK on its default (ALL); an error box is closed (this thread's only)
            var timer = new Timer { Interval = 100 };
            // Only forms of this thread (InvokeRequired false) are touched. ToList takes a copy
            // first because closing a form changes OpenForms.
            timer.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
                if (box is dortavel.geodesy.geosuite.InputBox) box.GetType().GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { null, null });
                else if (box.GetType().Name == "MessageBoxForm") box.Close(); };
            timer.Start();
            var gsi = new Dictionary<string, object[]> {
                { "110001+0000P101 81..10+12345678 82..10+23456789 83..10+00500123 ", new object[] { "P101", 12345.678, 23456.789, 500.123 } },
                { "*110001+000000000000P201 81..10+0000002600000123 82..10+0000001200000456 83..10+0000000000500789 ", new object[] { "P201", 2600000.123, 1200000.456, 500.789 } },
                // unit 1: feet, last digit 1/1000 ft
                { "110001+0000P301 81..11+00010000 82..11+00020000 83..11+00001000 ", new object[] { "P301", 3.048, 6.096, 0.3048 } } };
            foreach (var file in gsi)
            {
                var grid = new GridEdit();
                // A null path starts a new, empty CSV file from the coordinates template, which
                // the import then fills.
                grid.OpenFile(null, Path.Combine(Templates.GetTemplatesDir(), "coordinates.xml"), "CSV", Invariant);
                string format = "CSV";
                WarningMessage[] warnings;
                // The file is named after its expected point, and format is passed by ref to the
                // import.
                grid.ImportFile(Write(file.Value[0] + ".gsi", file.Key), null, ref format, Invariant, out warnings);
                Assert.Empty(warnings);
                // Each import must give exactly one line whose attributes are the name, E, N and
                // H.
                Assert.Equal(file.Value, grid.FileManager.Lines.Single().Attributes);
            }
            timer.Dispose();
        }

        [Fact]
        public void LeicaGsiZenithAnglesInDegreesImportAsHeightAngles()
        {
            // code 22 in unit 4 (360 degrees, ddd.mmss): zenith angle -> height angle 90 - z, packed d.mmss in 0..360
            var grid = new GridEdit();
            // A new, empty measures file that receives the converted angles.
            grid.OpenFile(null, Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), "LTOP_ME", Invariant);
            string format = "LTOP_ME";
            WarningMessage[] warnings;
            // +10015000 reads as 100 deg 15' 00" and +08030000 as 80 deg 30' 00".
            grid.ImportFile(Write("z.gsi", "110001+0000P101 22.104+10015000 ", "110002+0000P102 22.104+08030000 "), null, ref format, Invariant, out warnings);
            // Only the "HA" lines are kept; their fourth attribute holds the packed angle.
            var ha = grid.FileManager.Lines.Where(l => Equals(l.Attributes[0], "HA")).Select(l => Convert.ToDouble(l.Attributes[3])).ToList();
            Assert.Equal(2, ha.Count);
            // 90 - 100 deg 15' = -10 deg 15', brought into 0..360 by adding 360, which gives 349
            // deg 45' or 349.45.
            Assert.Equal(349.45, ha[0], 6);   // 100 deg 15' -> -10 deg 15' = 349 deg 45'
            Assert.Equal(9.30, ha[1], 6);     // 80 deg 30' 00" -> 9 deg 30' 00"
        }

        [Fact]
        public void ContentCheckReportsMissingNamesHeightsAndDuplicates()
        {
            GridEdit grid = Open(Write("c.koo", "$$PK", Pk("P1", 1, 2, 3), Pk("", 4, 5, 6), Pk("P3", 7, 8, null), Pk("P1", 9, 9, 9)));
            WarningMessage[] warnings;
            grid.CheckFileContent(true, true, out warnings);
            Assert.Contains(warnings, w => w.Type == MessageType.ValueMissing && w.FileObjectId == 2);
            Assert.Contains(warnings, w => w.Type == MessageType.AltimetryMissing && w.FileObjectId == 3);
            Assert.Contains(warnings, w => w.Type == MessageType.Duplicate && w.FileObjectId == 1);
            // Every point has E and N, so no planimetry warning is expected.
            Assert.DoesNotContain(warnings, w => w.Type == MessageType.PlanimetryMissing);

            // a GNSS session with an LY observation of P2 but no LX: planimetry is incomplete
            grid = Open(Write("c.mes", "$$ME", "SL" + "".PadRight(40) + "SESSION1", "LYP2                  1.50000", "LHP2                  3.00000"));
            grid.CheckFileContent(true, true, out warnings);
            Assert.Contains(warnings, w => w.Type == MessageType.PlanimetryMissing);
            Assert.DoesNotContain(warnings, w => w.Type == MessageType.AltimetryMissing);
            // the point of an LY/LX/LH set takes each value from its own line, also past a comment line
            grid = Open(Write("g.mes", "$$ME", "SL" + "".PadRight(40) + "SESSION1", "LYP2".PadRight(23) + "1.50000".PadLeft(13), "** comment",
                "LXP2".PadRight(23) + "2.50000".PadLeft(13), "LHP2".PadRight(23) + "3.00000".PadLeft(13)));
            Point point = grid.FileManager.GetGeometry(2).GetPoints()[0];
            Assert.Equal(new[] { 1.5, 2.5, 3.0 }, new[] { point.E, point.N, point.H });
        }

        [Fact]
        public void CompareWritesTheCoordinateDifferencesOfCommonPoints()
        {
            GridEdit reference = Open(Write("r.koo", "$$PK", Pk("P1", 100, 200, 10), Pk("P2", 300, 400, 20)));
            GridEdit source = Open(Write("s.koo", "$$PK", Pk("P1", 100.5, 199, 10.25), Pk("P9", 1, 1, 1)));
            var differences = new FileComparer.CoordinatesDifferences[0];
            string outFile = Path.Combine(_dir, "d.diff");
            // P1 is the only common point; the 0 and the zero vector are passed as they stand.
            WarningMessage[] warnings = reference.Compare(source, 0, new double[] { 0, 0, 0 }, outFile, "diff", ref differences);
            var p1 = differences.Single(d => d.Ident.Trim() == "P1");
            // Source minus reference: E 100.5 - 100 = 0.5 and N 199 - 200 = -1.0.
            Assert.Equal(0.5, Convert.ToDouble(p1.Differences[0]), 6);
            Assert.Equal(-1.0, Convert.ToDouble(p1.Differences[1]), 6);
            // P2 is only in the reference and P9 only in the source; the test requires at least
            // one warning.
            Assert.NotEmpty(warnings);
            GridEdit diff = new GridEdit();
            // The written .diff file must open in the internal template as coordinate differences.
            diff.OpenFile(outFile, Path.Combine(Templates.GetTemplatesDir(), "internal.xml"), "GeoSuite_DIFF", Invariant);
            Assert.Equal(FileType.CoordinateDifferences, diff.GetFileType());
        }

        [Fact]
        public void ExpressionsSelectAndUpdateRows()
        {
            GridEdit grid = Open(Write("e.koo", "$$PK", Pk("P1", 100, 200, 10), Pk("P2", 300, 400, 20), Pk("Q3", 500, 600, 30)));
            string where = "Double([East]) > 200 && [Name].StartsWith(\"P\")";
            List<KeyValuePair<string, object>>[] changes;
            // With false the update is applied, so P2's height goes from 20 to 21.
            int[] rows = grid.SelectRows("Point", ref where, "[Height] = Double([Height]) + 1", false, out changes);
            Assert.Equal(new[] { 2 }, rows);
            Assert.Equal(21.0, grid.FileManager.GetAttribute(2, "Height"));
            // a line put back by Undo/Redo is a copy with a copy of its line type: it is still queried
            Assert.True(grid.History.Undo() && grid.History.Redo());
            where = "true";
            // With true the rows are only selected: the heights stay 10, 21 and 30, as the undo
            // check below proves.
            Assert.Equal(new[] { 1, 2, 3 }, grid.SelectRows("Point", ref where, "[Height] = 0", true, out changes));
            // an update of several rows is one undo step, also when written without a space before "="
            grid.SelectRows("Point", ref where, "[Height]=0", false, out changes);
            Assert.True(grid.History.Undo());
            // One undo restores all three heights that "[Height]=0" changed.
            Assert.Equal(new object[] { 10.0, 21.0, 30.0 }, new[] { 1, 2, 3 }.Select(line => grid.FileManager.GetAttribute(line, "Height")));
            where = "[East] >";
            // An incomplete expression throws instead of selecting nothing.
            Assert.ThrowsAny<Exception>(() => grid.SelectRows("Point", ref where, "[Height] = 1", true, out changes));
        }

        [Fact]
        public void RinexSettingsCompareWithFieldsNeverSet()
        {
            var unset = new dortavel.geodesy.fileeditor.SpecialParsers.RinexSettings();
            // Two settings objects with no field set compare equal; setting MarkerName on only one
            // makes them differ.
            Assert.True(unset.Equals(new dortavel.geodesy.fileeditor.SpecialParsers.RinexSettings()));
            Assert.False(unset.Equals(new dortavel.geodesy.fileeditor.SpecialParsers.RinexSettings { MarkerName = "SITE" }));
        }

        [Fact]
        public void PctriSequenceExportGivesEachStationAndMeasuresSetItsOwnId()
        {
            // Three ST station lines, two of them followed by a measure line.
            GridEdit grid = Open(Write("s.seq", "ST;S1;1.500;H+V+D", "P1;100.00000;99.00000;50.0000;1;0.000;1", "ST;S2;1.600;H+V+D", "P2;200.00000;98.00000;60.0000;1;0.000;1", "ST;S3;1.700;H+V"));
            string tri = Path.Combine(_dir, "s.tri");
            Assert.Empty(grid.ConvertTriSeqToTriMeas(tri));
            var ids = System.Xml.Linq.XDocument.Load(tri).Descendants().Where(e => e.Name == "station" || e.Name == "measuresSet").Select(e => (string)e.Attribute("id")).ToList();
            // Station and measuresSet elements together carry six ids.
            Assert.Equal(6, ids.Count);
            // Each id is 16 decimal digits, and all of them differ.
            Assert.All(ids, id => Assert.Matches("^[0-9]{16}$", id));
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        [Fact]
        public void FocusedCoordinatesAreTheLv03PositionOrNone()
        {
            // A lies in the LV03 range and B does not.
            GridEdit grid = Open(Write("f.csv", "A;600000.000;200000.000;500.000", "B;3500000.000;5300000.000;500.000"));
            grid.FocusCell(Row(grid, 0), 1);
            // The focused cell's line gives its E and N as a two-element array.
            Assert.Equal(new[] { 600000.0, 200000.0 }, grid.GetFocusedCoordinates());
            grid.FocusCell(Row(grid, 1), 1);
            Assert.Null(grid.GetFocusedCoordinates());
            // no active cell (the selection was reset): no coordinates
            grid.ResetSelection();
            Assert.Null(grid.GetFocusedCoordinates());
            // degrees (ETRF93/WGS84, as REFRAME writes $$ED) give the LV03 position too
            grid = Open(Write("ed.koo", "$$ED points", "P1".PadRight(32) + "7.4386324953".PadLeft(16) + "46.9510828767".PadLeft(16)));
            grid.FocusCell(Row(grid, 1), 1);
            // Degree coordinates are converted, and rounding to the metre gives 600000 and 200000.
            Assert.Equal(new[] { 600000.0, 200000.0 }, grid.GetFocusedCoordinates().Select(v => Math.Round(v)));
        }
    }
}
