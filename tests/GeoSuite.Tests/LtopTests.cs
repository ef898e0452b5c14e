/*
 * Round-trips LTOP point files between coordinate files and measures files through LTopParser,
 * then checks the results by parsing them again and reading each record's coordinates. Each test
 * writes a short fixed-column $$PK file to the temp folder, converts it with ToMeasuresFile,
 * reparses the measures and exports them with ToCoordinatesFile into geographic ($$EM, $$EN, $$EL,
 * $$ED) or projected ($$PE, $$PK) types. Other checks cover appended files, a decimal-comma
 * culture, a measures file built in code and exports into a folder that does not exist.
 */
using System.Collections;
using System.IO;
using System.Linq;
using dortavel.geodesy.parsers.ltop;
using Xunit;

namespace GeoSuite.Tests
{
    public class LtopTests
    {
        /// <summary>
        /// Every file goes to the shared temp folder under a fixed name, so a rerun overwrites the
        /// previous run's files.
        /// </summary>
        static string Tmp(string name) { return Path.Combine(Path.GetTempPath(), "ltop_" + name); }

        /// <summary>
        /// Parses the file afresh and returns the x, y, z of the record at that index; the 2D flag
        /// is passed but never checked.
        /// </summary>
        static double[] Coords(string file, int record = 0)
        {
            var p = new LTopParser();
            Assert.Equal(0, p.ParseFile(file));
            double x = 0, y = 0, z = 0; bool only2d = true;
            Assert.True(((LTopLine)p.Lines[record]).GetCoordinates(ref x, ref y, ref z, ref only2d));
            return new[] { x, y, z };
        }

        [Fact]
        public void CoordinatesToMeasuresAndBackToEachGeographicType()
        {
            // $$PK record: name, type, date, order, map (32 columns), E and N (12 each), source, height
            File.WriteAllText(Tmp("a.pk"), "$$PKtest\r\n" + "A1".PadRight(32) + "7.5".PadLeft(12) + "46.25".PadLeft(12) + "    " + "500.0".PadLeft(10) + "\r\n");
            var koo = new LTopParser();
            Assert.Equal(0, koo.ParseFile(Tmp("a.pk")));
            // The 6 is the number of decimals written for each measure, which the "7.500000" check
            // further down depends on.
            Assert.Equal(0, koo.ToMeasuresFile("$$ME_EE", Tmp("a.mes"), 6));
            var mes = new LTopParser();
            Assert.Equal(0, mes.ParseFile(Tmp("a.mes")));
            // The one point becomes a station line followed by one EE, one NN and one HH line.
            Assert.Equal(new[] { "LineME_ST", "LineME_EE", "LineME_NN", "LineME_HH" }, ((IList)mes.Lines).Cast<object>().Select(l => l.GetType().Name));

            Assert.Equal(0, mes.ToCoordinatesFile("$$EM", Tmp("a.em")));
            Assert.Contains("7.3000000000", File.ReadAllText(Tmp("a.em")));    // 7 deg 30 min
            Assert.Equal(160, File.ReadAllLines(Tmp("a.em"))[1].Length);           // records keep their 160 columns
            Assert.Equal(new[] { 7.5, 46.25, 500 }, Coords(Tmp("a.em")), new DoubleTolerance());
            Assert.Equal(0, mes.ToCoordinatesFile("$$EN", Tmp("a.en")));
            // $$EN holds gons, where one degree is 10/9 gon: 7.5 becomes 8.3333 and 46.25 becomes
            // 51.3889, while the height stays 500.
            Assert.Equal(new[] { 7.5 / 0.9, 46.25 / 0.9, 500 }, Coords(Tmp("a.en")), new DoubleTolerance());
            Assert.Equal(0, mes.ToCoordinatesFile("$$EL", Tmp("a.el")));
            Assert.Equal(new[] { 7.5, 46.25, 500 }, Coords(Tmp("a.el")), new DoubleTolerance());

            // back from gons: the measures of an $$EN file are degrees again
            var en = new LTopParser();
            en.ParseFile(Tmp("a.en"));
            // Setting the type after parsing marks the values as gons, so the measures come out in
            // degrees: 8.3333 gon × 0.9 = 7.5.
            en.SetFileType("$$EN");
            Assert.Equal(0, en.ToMeasuresFile("$$ME_EE", Tmp("b.mes"), 6));
            Assert.Contains("EEA1", File.ReadAllText(Tmp("b.mes")));
            Assert.Contains("7.500000", File.ReadAllText(Tmp("b.mes")));

            // geographic files appended to the measures are exported with them, in the target's unit
            var em = new LTopParser();
            Assert.Equal(0, em.ParseFile(Tmp("a.em")));
            // The measures now carry em's and en's records after their own, so each export below
            // has three records: the first from the measures, then em's, then en's.
            Assert.Equal(0, mes.AppendFile(em));
            Assert.Equal(0, mes.AppendFile(en));
            Assert.Equal(0, mes.ToCoordinatesFile("$$ED", Tmp("b.ed")));
            Assert.Equal(0, mes.ToCoordinatesFile("$$EN", Tmp("b.en")));
            // Each record must give the same position in the target's unit, whatever unit its
            // source file used.
            for (int record = 0; record < 3; record++)
            {
                Assert.Equal(new[] { 7.5, 46.25, 500 }, Coords(Tmp("b.ed"), record), new DoubleTolerance());
                Assert.Equal(new[] { 7.5 / 0.9, 46.25 / 0.9, 500 }, Coords(Tmp("b.en"), record), new DoubleTolerance());
            }

            // west of Greenwich and south of the equator, the angles keep their sign
            File.WriteAllText(Tmp("w.pk"), "$$PKtest\r\n" + "W1".PadRight(32) + "-0.5".PadLeft(12) + "-46.25".PadLeft(12) + "    " + "500.0".PadLeft(10) + "\r\n");
            var west = new LTopParser();
            Assert.Equal(0, west.ParseFile(Tmp("w.pk")));
            Assert.Equal(0, west.ToMeasuresFile("$$ME_EE", Tmp("w.mes"), 6));
            var wmes = new LTopParser();
            Assert.Equal(0, wmes.ParseFile(Tmp("w.mes")));
            Assert.Equal(0, wmes.ToCoordinatesFile("$$EL", Tmp("w.el")));
            // A negative easting and northing must come back negative, not folded into positive
            // values.
            Assert.Equal(new[] { -0.5, -46.25, 500 }, Coords(Tmp("w.el")), new DoubleTolerance());
        }

        [Fact]
        public void ProjectedMeasuresToPeAndSaveWithDecimals()
        {
            File.WriteAllText(Tmp("c.pk"), "$$PKtest\r\n" + "B2".PadRight(32) + "2600000.1234".PadLeft(12) + "1200000.5".PadLeft(12) + "\r\n");
            var koo = new LTopParser();
            Assert.Equal(0, koo.ParseFile(Tmp("c.pk")));
            // Four decimals keep .1234 in the measures.
            Assert.Equal(0, koo.ToMeasuresFile("$$ME_YY", Tmp("c.mes"), 4));
            var mes = new LTopParser();
            Assert.Equal(0, mes.ParseFile(Tmp("c.mes")));
            // The third argument sets the output decimals, so 2600000.1234 is rounded to
            // 2600000.12.
            Assert.Equal(0, mes.ToCoordinatesFile("$$PE", Tmp("c.pe"), 2));
            Assert.StartsWith("$$PE", File.ReadAllText(Tmp("c.pe")));
            Assert.Equal(new[] { 2600000.12, 1200000.5, 0 }, Coords(Tmp("c.pe")), new DoubleTolerance());

            // the same files on a machine whose culture writes a decimal comma
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE formats numbers with a decimal comma, yet the file must still be read and
            // written with a point.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { 2600000.12, 1200000.5, 0 }, Coords(Tmp("c.pe")), new DoubleTolerance());
                Assert.Equal(0, mes.ToCoordinatesFile("$$PE", Tmp("c_de.pe"), 2));
                Assert.Contains("2600000.12", File.ReadAllText(Tmp("c_de.pe")));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            // a coordinates file appended to the measures is exported with them
            Assert.Equal(0, mes.AppendFile(koo));
            Assert.Equal(0, mes.ToCoordinatesFile("$$PK", Tmp("c2.pk"), 4));
            Assert.Equal(0, mes.ToCoordinatesFile("$$PE", Tmp("c2.pe"), 4));
            // Expects a header line and two point lines: the measures' point and the appended
            // file's point. Record 1 is the appended one, with all four decimals, and its z is 0
            // because the source gave no height.
            Assert.Equal(3, File.ReadAllLines(Tmp("c2.pk")).Length);
            Assert.Equal(new[] { 2600000.1234, 1200000.5, 0 }, Coords(Tmp("c2.pk"), 1), new DoubleTolerance());
            Assert.Equal(new[] { 2600000.1234, 1200000.5, 0 }, Coords(Tmp("c2.pe"), 1), new DoubleTolerance());
        }

        [Fact]
        public void MeasuresBuiltInCodeAreSavedAsTheFileEditorExportDoes()
        {
            var file = new LTopParser();
            // No file is read here: the type and title are set directly before the lines are
            // added.
            file.SetFileType("$$ME");
            file.SetTitle("pctri");
            var st = new LineME_ST();
            st.SetPointAttributes("S1", "");
            st.SetInstrumentHeight(1.5);
            var ri = new LineME_RI();
            ri.SetPointAttributes("T1", "");
            ri.SetMeasure(123.4567);
            file.Lines.Add(st);
            file.Lines.Add(ri);
            // The title is trimmed on reading back because it may be padded to its field width.
            Assert.Equal(0, file.SaveFile(Tmp("d.mes"), LTopParser.FileTypes.LevelType0));
            var back = new LTopParser();
            Assert.Equal(0, back.ParseFile(Tmp("d.mes")));
            Assert.Equal("pctri", back.GetTitle().Trim());
            // The measure is compared to 6 decimal places.
            Assert.Equal(123.4567, (double)((LTopLine)back.Lines[1]).GetMeasure(), 6);
        }

        [Fact]
        public void ExportToAFolderThatIsMissingReportsTheFailure()
        {
            File.WriteAllText(Tmp("e.pk"), "$$PKtest\r\n" + "B2".PadRight(32) + "2600000.1234".PadLeft(12) + "1200000.5".PadLeft(12) + "\r\n");
            var koo = new LTopParser();
            Assert.Equal(0, koo.ParseFile(Tmp("e.pk")));
            string missing = Path.Combine(Tmp("missing_folder"), "e.mes");
            // The same call then succeeds in an existing folder, so the failure comes from the
            // missing folder alone.
            Assert.NotEqual(0, koo.ToMeasuresFile("$$ME_YY", missing, 4));
            Assert.Equal(0, koo.ToMeasuresFile("$$ME_YY", Tmp("e.mes"), 4));
            var mes = new LTopParser();
            Assert.Equal(0, mes.ParseFile(Tmp("e.mes")));
            Assert.NotEqual(0, mes.ToCoordinatesFile("$$PE", missing));
            // A failed export must not leave a partial file behind.
            Assert.False(File.Exists(missing));
        }

        /// <summary>
        /// Compares coordinates with an absolute tolerance of 1e-6, e.g. 2600000.1234 against
        /// 2600000.12340004 counts as equal.
        /// </summary>
        class DoubleTolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return System.Math.Abs(a - b) < 1e-6; }
            /// <summary>
            /// Any two values within tolerance must hash alike, and since this equality is not
            /// transitive, only a constant hash keeps that rule.
            /// </summary>
            public int GetHashCode(double d) { return 0; }
        }
    }
}
