using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>LTOP (015): the .dat option file, a run through bin/ltop.exe to the report and drawing, its errors, and the parameter checks.</summary>
    public class LtopNetworkTests
    {
        /// <summary>Three control points and two new points (E, N, H); the coordinates file gives the new points 5 to 8 cm off.</summary>
        static readonly Dictionary<string, double[]> Points = new Dictionary<string, double[]>
        {
            { "A1", new[] { 2600000.0, 1200000.0, 500.0 } }, { "A2", new[] { 2601000.0, 1200000.0, 510.0 } }, { "A3", new[] { 2600500.0, 1200900.0, 520.0 } },
            { "N1", new[] { 2600400.0, 1200300.0, 505.0 } }, { "N2", new[] { 2600700.0, 1200450.0, 512.0 } },
        };

        /// <summary>A whole number in a field of the option file (4 implied decimals), as LtopSettings writes it.</summary>
        static string N(int value, int length) { return (value + "    ").PadLeft(length); }

        /// <summary>The option file: constrained planimetry and altimetry, N1 and N2 new, errors 10 cc (group 1: 15 cc), 1 mm + 1 ppm, 1 mm.</summary>
        static readonly string Dat = string.Join("\n", new[] {
            "IF net.koo net.mes", "OF net.prn net.res net.ipl", "00test network", "00second title",
            "02LAGEITER      5", "03HOEHEITE      8", "04LAGE ABB" + N(1, 11), "05HOEHEABB" + N(1, 11),
            "06RI            1     " + N(15, 11),
            "07MF RI+AZ" + N(10, 11) + " " + N(20, 11),
            "08DIST.RED" + N(1, 11) + "       0     " + N(1, 11) + "    DI2002  " + N(0, 6),
            "13        " + N(2, 11) + " " + N(1, 11) + "       0",
            "14PLOT          3",
            "17PROGVERS      2           0           3                62",
            "17ELLIPSOI      0" + new string(' ', 31) + "CH",
            "30N1", "30N2", "35N1", "35N2", "97ENDE" });

        static string Folder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ltop_" + name);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The coordinates ($$PK) and exact measures (directions, distances, height differences) of the network, and the option file.</summary>
        static string WriteNetwork(string dir, string dat)
        {
            Func<double, string> f = v => v.ToString("0.0000", CultureInfo.InvariantCulture);
            File.WriteAllLines(Path.Combine(dir, "net.koo"), new[] { "$$PKtest network" }.Concat(Points.Select(p =>
                p.Key.PadRight(32) + f(p.Value[0] + (p.Key.StartsWith("N") ? 0.08 : 0)).PadLeft(12) + f(p.Value[1] - (p.Key.StartsWith("N") ? 0.05 : 0)).PadLeft(12) + "    " + f(p.Value[2] + (p.Key.StartsWith("N") ? 0.06 : 0)).PadLeft(10))));
            List<string> mes = new List<string> { "$$MEtest measures" };
            foreach (string station in new[] { "A1", "A2", "N1", "N2" })
            {
                mes.Add("ST" + station.PadRight(14));
                double[] s = Points[station];
                foreach (var t in Points.Where(p => p.Key != station))
                {
                    double dE = t.Value[0] - s[0], dN = t.Value[1] - s[1], azimuth = (Math.Atan2(dE, dN) * 200 / Math.PI + 400 - 37.5) % 400;
                    mes.Add("RI" + t.Key.PadRight(21) + f(azimuth).PadLeft(13));
                    mes.Add("DP" + t.Key.PadRight(21) + f(Math.Sqrt(dE * dE + dN * dN)).PadLeft(13));
                    mes.Add("DH" + t.Key.PadRight(21) + f(t.Value[2] - s[2]).PadLeft(13));
                }
            }
            File.WriteAllLines(Path.Combine(dir, "net.mes"), mes);
            File.WriteAllText(Path.Combine(dir, "net.dat"), dat);
            return Path.Combine(dir, "net.dat");
        }

        static LtopSettings ReadDat(string datFile)
        {
            new LtopTransformer().SetUILanguage("en");
            var settings = new LtopSettings();
            Assert.True(settings.FromDat(datFile));
            return settings;
        }

        [Fact]
        public void DatFileIsReadAndWrittenBackTheSame()
        {
            string dir = Folder("dat");
            LtopSettings settings = ReadDat(WriteNetwork(dir, Dat));
            Assert.Equal(Path.Combine(dir, "net.koo"), settings.Datum.CoordinatesFilePath);
            Assert.Equal(new[] { "A1", "A2", "A3" }, settings.Datum.ControlPointsNames[0]);   // the points of the coordinates file that aren't new
            Assert.Equal(new[] { "N1", "N2" }, settings.Datum.VariablePointsNames[1]);
            Assert.Equal("CH", settings.Datum.ReferenceSystemCode);
            Assert.Equal(15.0, settings.StochasticModel.GroupsDirectionsArray.Single().StdDev);
            Assert.Equal(LtopSettings.SurveyType.EngineeringSurvey, settings.SurveyApplication);

            string copy = Path.Combine(dir, "copy.dat"), copy2 = Path.Combine(dir, "copy2.dat");
            Assert.True(settings.ToDat(copy, null, null, Path.Combine(dir, "net.res"), false));
            Assert.True(ReadDat(copy).ToDat(copy2, null, null, Path.Combine(dir, "net.res"), false));
            Assert.Equal(File.ReadAllLines(copy), File.ReadAllLines(copy2));
            // the values read are written again: iterations, errors, ellipsoid, new points (and the files, relative)
            string[] given = Dat.Split('\n');
            foreach (string line in given.Where(l => !l.StartsWith("00") && !l.StartsWith("OF")))
                Assert.Contains(File.ReadAllLines(copy), l => l.StartsWith(line.TrimEnd()));

            // a user ellipsoid (Bessel: a 6377397.155 m, e² 0.006674372231) as ToDat writes it
            string bessel = "17ELLIPSOI      1     6377397155  006674372231";
            settings = ReadDat(WriteNetwork(dir, Dat.Replace("17ELLIPSOI      0" + new string(' ', 31) + "CH", bessel)));
            Assert.Equal(new[] { 6377397.155, 0.006674372231 }, settings.Datum.EllipsoidDefinition);
            Assert.True(settings.ToDat(copy, null, null, Path.Combine(dir, "net.res"), false));
            Assert.Contains(bessel, File.ReadAllLines(copy));
        }

        /// <summary>The job as the main program runs it: the file processor on the measures file, LTOP adjusting them into the result file, the report (HTML and PDF) and the drawing;
        /// then a run of planimetry alone.</summary>
        [Fact]
        public void RunAdjustsTheNetworkIntoResultReportAndDrawing()
        {
            string dir = Folder("run"), output = Path.Combine(dir, "out");
            Directory.CreateDirectory(output);
            LtopSettings settings = ReadDat(WriteNetwork(dir, Dat));
            FileProcessor.FileProcessingStatus status = FileProcessor.FileProcessingStatus.Inactive;
            var processor = new FileProcessor("LTOP", settings.MeasuresFile, settings.Datum.CoordinatesFilePath, null, Path.Combine(output, "net_LTOP.res"), false,
                                              new List<Transformer> { new LtopTransformer(settings) }, null, Path.Combine(output, "net.gsd"), "1", CultureInfo.InvariantCulture, true);
            processor.Terminated += (s, e) => status = e.Status;
            processor.Run();

            Assert.Equal(FileProcessor.FileProcessingStatus.Success, status);
            string n1 = File.ReadAllLines(Path.Combine(output, "net_LTOP.res")).Single(l => l.StartsWith("N1"));
            Assert.Equal(Points["N1"], new[] { n1.Substring(32, 12), n1.Substring(44, 12), n1.Substring(60, 10) }.Select(v => double.Parse(v, CultureInfo.InvariantCulture)), new Tolerance(0.0002));
            string report = File.ReadAllText(Path.Combine(output, "net_LTOP.html"));
            Assert.Contains("Final coordinates", report);
            Assert.Contains("<td>N2</td><td>New point</td>", report);
            Assert.Contains("PLANIMETRIC NET", report);   // the protocol of the run
            Assert.Contains("VARIABLE_PTS_H", File.ReadAllText(Path.Combine(output, "net.gsd")));

            // planimetry only, every point new in altimetry (as the parameters window leaves it): the report types the points by planimetry
            settings = ReadDat(WriteNetwork(dir, Dat.Replace("35N1", "35A1\n35A2\n35A3\n35N1")));
            Point[] points;
            new LtopTransformer(settings).Execute(Path.Combine(dir, "net.html"), null, new object[] { settings.MeasuresFile, Path.Combine(dir, "net_LTOP.res") }, false, out points);
            report = File.ReadAllText(Path.Combine(dir, "net.html"));
            Assert.Contains("<td>A1</td><td>Control point</td>", report);
            Assert.Contains("<td>N2</td><td>New point</td>", report);
        }

        /// <summary>A new point without measures makes the normal equations singular: LTOP writes no result, and the error of its
        /// protocol becomes a warning.</summary>
        [Fact]
        public void ErrorsOfTheProtocolBecomeWarnings()
        {
            string dir = Folder("error");
            string dat = WriteNetwork(dir, Dat.Replace("30N1", "30N3\n30N1"));
            File.AppendAllText(Path.Combine(dir, "net.koo"), "N3".PadRight(32) + "2600900.0000".PadLeft(12) + "1200100.0000".PadLeft(12) + "\r\n");
            LtopSettings settings = ReadDat(dat);
            var ltop = new LtopTransformer(settings);
            var warnings = new List<Transformer.TransformerWarningEventArgs>();
            ltop.ExecutionWarning += (s, e) => warnings.Add(e);
            Point[] points;
            ltop.Execute(Path.Combine(dir, "net.html"), null, new object[] { settings.MeasuresFile, Path.Combine(dir, "net_LTOP.res") }, false, out points);

            Assert.False(File.Exists(Path.Combine(dir, "net_LTOP.res")));
            var error = Assert.Single(warnings);
            Assert.Equal(MessageType.CalculationNotPossible, error.WarningType);
            Assert.Equal(MessageImportance.Error, error.WarningImportance);
            Assert.StartsWith("LTOP: the adjustment is not possible: Singular normal equations", error.Message);
            Assert.Contains("Singular normal equations", File.ReadAllText(Path.Combine(dir, "net.html")));

            // a missing file (1026) of station N3: the hint searches the measures for the station the message names
            object hint = typeof(LtopTransformer).GetMethod("GetKernelErrorSearchHint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ltop, new object[] { 1026, "N3" });
            Assert.Equal(new object[] { "N3" }, hint.GetType().GetField("_attributeValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hint));
        }

        /// <summary>The checks of the parameters window before it accepts a dataset.</summary>
        [Fact]
        public void ParameterChecksRefuseMissingSurveyTypeAndTooFewControlPoints()
        {
            string dir = Folder("checks");
            LtopSettings settings = ReadDat(WriteNetwork(dir, Dat));
            var main = (MainForm)Activator.CreateInstance(typeof(MainForm), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { new LtopTransformer(), "en", false }, null);
            var window = new ParametersWindow(main);
            Func<string, object[], object> call = (name, args) => typeof(ParametersWindow).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, args);
            call("SetMeasuresFiles", new object[] { new[] { settings.MeasuresFile } });
            call("SetCoordinatesFiles", new object[] { new[] { settings.Datum.CoordinatesFilePath } });
            settings.DatasetName = "net";
            window.SetSettingsToGui(settings);
            Func<object> check = () => call("CheckFormInputs", null);
            Func<string, object> field = name => typeof(ParametersWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);

            Assert.Equal(new object[] { true, "" }, Answering(check));
            ((ComboBox)field("cboSurveyType")).SelectedIndex = -1;
            Assert.Equal(new object[] { false, "A value is missing: Application / survey type.\nPlease complete it." }, Answering(check));
            ((ComboBox)field("cboSurveyType")).SelectedIndex = 2;
            // one control point left in planimetry: a constrained adjustment needs two
            call("SetControlPoints", new object[] { new[] { "A1" }, 2, true });
            Assert.Equal(new object[] { false, "At least 2 control point(s) in planimetry are needed." }, Answering(check));
            Assert.Same(field("tabDatum"), ((TabControl)field("tabParameters")).SelectedTab);
            Assert.Equal(new[] { "A1" }, window.GetSettingsFromGui().Datum.ControlPointsNames[0]);
            window.Dispose();
        }

        /// <summary>A free adjustment on a fixed point without a station in the measures file: the parameters window writes its station and fictive azimuth
        /// after the title and comments out the other fixed azimuth, not the line above it.</summary>
        [Fact]
        public void FreeAdjustmentDefinitionIsWrittenIntoTheMeasuresFile()
        {
            string mes = Path.Combine(Folder("free"), "net.mes");
            File.WriteAllLines(mes, new[] { "$$MEtest measures", "STA1", "RIA2".PadRight(23) + "37.5000".PadLeft(13), "AZA3".PadRight(23) + "100.0000".PadLeft(13) + "F".PadLeft(6) });
            var definition = new LtopSettings.LtopAdjustment.FreeAdjustDef(false, true, LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi,
                                                                           LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt, new[] { "N1", "N1" }, "A2", "AZ", 50.0);
            var main = (MainForm)Activator.CreateInstance(typeof(MainForm), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { new LtopTransformer(), "en", false }, null);
            var window = new ParametersWindow(main);
            Assert.True((bool)typeof(ParametersWindow).GetMethod("SetLtopFreeAdjustDefInMeasFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { definition, mes, mes }));
            window.Dispose();

            string[] lines = File.ReadAllLines(mes);
            Assert.Equal(new[] { "STN1", "**Definition of the free adjustment (AZ)", "AZA2", "STA1", "RIA2", "**AZA3" },
                         lines.Skip(1).Select(l => l.StartsWith("**D") ? l : l.Substring(0, l.StartsWith("**") ? 6 : 4)));
            Assert.EndsWith("F", lines[3]);
            Assert.Equal(7, lines.Length);
        }

        /// <summary>A free adjustment stored with a fictive azimuth of type AZ: the parameters window shows AZ and gives it back.</summary>
        [Fact]
        public void StoredFreeAdjustmentKeepsItsAzimuthType()
        {
            LtopSettings settings = ReadDat(WriteNetwork(Folder("freetype"), Dat));
            settings.AdjustmentConfiguration = new LtopSettings.LtopAdjustment(settings.AdjustmentConfiguration.AdjustType,
                new LtopSettings.LtopAdjustment.FreeAdjustDef(false, false, LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi,
                    LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt, new[] { "A1", "A1" }, "A2", "AZ", 50.0),
                false, new double[2], new[] { 5, 8 }, new double[] { 20, 20 });
            var main = (MainForm)Activator.CreateInstance(typeof(MainForm), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { new LtopTransformer(), "en", false }, null);
            var window = new ParametersWindow(main);
            typeof(ParametersWindow).GetMethod("SetMeasuresFiles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { new[] { settings.MeasuresFile } });
            window.SetSettingsToGui(settings);
            Assert.Equal("AZ", ((ComboBox)typeof(ParametersWindow).GetField("cboFreeAziType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).Text);
            Assert.Equal("AZ", window.GetSettingsFromGui().AdjustmentConfiguration.FreeAdjustDefinition.RefAziType);
            window.Dispose();
        }

        /// <summary>Point lines of the .ipl without a height (cut after the north, at 56 columns) are drawn, at height 0.</summary>
        [Fact]
        public void PlotPointLinesWithoutHeightAreDrawn()
        {
            string dir = Folder("ipl"), ipl = Path.Combine(dir, "net.ipl"), blank = new string(' ', 30);
            LtopSettings settings = ReadDat(WriteNetwork(dir, Dat));
            var lines = Points.Keys.Select((name, i) => (name.StartsWith("N") ? "1" : "0") + name.PadRight(14) + "     " + (i + 1).ToString().PadLeft(8)
                + Points[name][0].ToString("0.0000", CultureInfo.InvariantCulture).PadLeft(14) + Points[name][1].ToString("0.0000", CultureInfo.InvariantCulture).PadLeft(14));
            File.WriteAllLines(ipl, new[] { " IPL test", " ", "PLANIMETRIC NET  test", " ", " ", " ", " " }.Concat(lines)
                                    .Concat(new[] { blank, blank, blank, blank, blank, new string(' ', 56) + "ENDE", "DAT: 01.01.2024" }));
            object[] args = { ipl, new dortavel.geodesy.drawing.DrawingFile(Path.Combine(dir, "net.gsd"), "LTOP: net") };
            typeof(LtopTransformer).GetMethod("WriteToDrawingFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new LtopTransformer(settings), args);

            var drawn = ((dortavel.geodesy.drawing.DrawingFile)args[1]).Collections.Single(c => c.Name == "CONTROL_PTS_H").Entities.Cast<dortavel.geodesy.drawing.DrawPoint>();
            Assert.Equal(new[] { "A1", "A2", "A3" }, drawn.Select(p => p.name.Trim()));
            Assert.Equal(new[] { 2601000.0, 1200000.0, 0 }, new[] { drawn.ElementAt(1).x, drawn.ElementAt(1).y, drawn.ElementAt(1).z });
        }

        /// <summary>Runs the call, closing the message boxes it shows (Mono's MessageBoxForm); gives its result and their texts.</summary>
        internal static object[] Answering(Func<object> call)
        {
            List<string> texts = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            object result = call();
            timer.Dispose();
            return new[] { result, string.Join("|", texts) };
        }

        class Tolerance : IEqualityComparer<double>
        {
            readonly double _limit;
            public Tolerance(double limit) { _limit = limit; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) < _limit; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
