using System;
using System.Collections.Generic;
using System.IO;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.lnaus;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>LNAUS (014): the option file, and a run through bin/lnaus.exe whose protocol and fascicle become HTML reports.</summary>
    public class LnausTests
    {
        /// <summary>An option file as LnausSettings.WriteOptionFile writes it (key in 20 columns, value).</summary>
        const string Options =
            "LANGUAGE            GER\n" +
            "BEROP               5:INGV:DH(Hin/Rueck)\n" +
            "PRIOP               3:Laser(A4hoch)\n" +
            "HOEOP               3:def.\n" +
            "INFILE              lnaus.inp\n" +
            "MPROT               lnaus.pro\n" +
            "EKONST              lnaus.lat\n" +
            "STF                 lnaus.stf\n" +
            "FASZ                lnaus.fas\n" +
            "LOG                 lnaus.log\n" +
            "PLOTF               lnaus.gra\n" +
            "LTOPM               lnaus.mes\n" +
            "RESF                lnaus.res\n" +
            "DATF                lnaus.int\n" +
            "IKONST              lnaus.ins\n" +
            "ISEL                lnaus.sel\n" +
            "KMGRZ               2\n" +
            "IRUND               4\n" +
            "LATK                4:L+T-neu\n" +
            "OPTZ                0:keine\n" +
            "MFAPRI              0.0045\n" +
            "SINK                3:p.UP/Asph.UP\n" +
            "IOPSEL              0:keine\n" +
            "MFLTOP              0.1\n" +
            "MSIUP               -9\n" +
            "MSIAUP              -12\n";

        /// <summary>Seven runs between two fixed (A1201, A1204) and two new points; the third run, the only one from A1202 to A1203, has a 5 mm blunder.</summary>
        const string Measures =
            "LN  Testlinie A12                       GeoSuite 12.05.2024\n" +
            " 1 1  512  2024  12  ABCD   $INVsw\n" +
            " 2 185 20  AS $sonnig   \n" +
            " 11   800  A1201  0512  0   $\n" +
            " 21  1   110  2107   206  5966  5967  2109  250  240 \n" +
            " 21  2   223  3834   119  7696  7697  3831  260  240 \n" +
            " 31   830  A1202  0512  200   $\n" +
            " 11   900  A1202  0512  0   $\n" +
            " 21  1   120  7426   224  3563  3566  7428  250  240 \n" +
            " 21  2   215  6146   119  2283  2282  6143  260  240 \n" +
            " 31   930  A1201  0512  200   $\n" +
            " 11  1000  A1202  0512  0   $\n" +
            " 21  1   121  4211   227  7191  7192  4209  250  240 \n" +
            " 21  2   211  4163   117  7141  7139  4164  260  240 \n" +
            " 31  1030  A1203  0512  200   $\n" +
            " 11  1100  A1203  0512  0   $\n" +
            " 21  1   110  7070   204  3833  3833  7072  250  240 \n" +
            " 21  2   225  6902   119  3668  3667  6895  260  240 \n" +
            " 31  1130  A1202  0512  200   $\n" +
            " 11  1200  A1203  0512  0   $\n" +
            " 21  1   119  5962   213  2728  2729  5963  250  240 \n" +
            " 21  2   216  5270   110  2034  2034  5269  260  240 \n" +
            " 31  1230  A1202  0512  200   $\n" +
            " 11  1300  A1203  0512  0   $\n" +
            " 21  1   125  3386   219  6953  6954  3387  250  240 \n" +
            " 21  2   217  3666   111  7243  7243  3663  260  240 \n" +
            " 31  1330  A1204  0512  200   $\n" +
            " 11  1400  A1204  0512  0   $\n" +
            " 21  1   118  7749   224  4178  4180  7747  250  240 \n" +
            " 21  2   215  6412   121  2837  2834  6411  260  240 \n" +
            " 31  1430  A1203  0512  200   $\n";

        const string Topology = ".* STF Testlinie A12\n" + "A12 01   H1H BOLZ  452.31840\n" + "A12 02   H1H BOLZ    0.00000\n" + "A12 03   H1H BOLZ    0.00000\n" + "A12 04   H1H BOLZ  452.90500\n";

        static string Folder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "lnaus_" + name);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void OptionFileIsReadAndWrittenBackUnchanged()
        {
            string dir = Folder("options"), opt = Path.Combine(dir, "lnaus.OPT");
            File.WriteAllText(opt, Options);
            var settings = new LnausSettings();
            Assert.True(settings.ParseOptionFile(opt));
            Assert.Equal(Path.Combine(dir, "lnaus.stf"), settings.Files.TopologyFile);
            Assert.Equal(new[] { 3, 4, 0 }, new[] { settings.AdjustmentSettings.InterpolAltType, settings.AdjustmentSettings.CorrLevelPoleType, settings.AdjustmentSettings.SelectionType });
            // the outputs of adjustment type 5 come from the option catalogue (Resources.XML_LnausOptions)
            Assert.Equal(new[] { true, true, true, true, false }, new[] { settings.Results.ProtFile, settings.Results.FascFile, settings.Results.ResFile, settings.Results.LtopFile, settings.Results.PlotFile });
            Assert.True(settings.WriteOptionFile(Path.Combine(dir, "copy.OPT"), settings.Files, false));
            Assert.Equal(File.ReadAllLines(opt), File.ReadAllLines(Path.Combine(dir, "copy.OPT")));
        }

        /// <summary>
        /// The job: the option file written by the code, bin/lnaus.exe run on it, its protocol and fascicle turned into
        /// HTML, its result file into the differences file, and the rejected run listed for the measurement selection.
        /// The report header shows the version of the running program (Assembly.GetEntryAssembly), which the test's
        /// domain does not have: the run goes in a domain whose program is bin/lnaus.exe, started without arguments
        /// (it only prints its usage).
        /// </summary>
        [Fact]
        public void RunWritesProtocolAndFascicleReportsAndTheDifferencesFile()
        {
            AppDomain domain = AppDomain.CreateDomain("lnaus", null, AppDomain.CurrentDomain.SetupInformation);
            domain.ExecuteAssembly(Path.Combine(Transformer.GetInstallDir(), "bin", "lnaus.exe"));
            domain.DoCallBack(Run);
            string[] results = (string[])domain.GetData("results");

            Assert.Contains("ProtId3", results[0]);                          // a page per run, linked from the sections
            Assert.Contains("<b>-125.958</b>", results[0]);                   // the blunder run's DH [cm], from its summary line
            Assert.Contains("<b>453.0412</b>", results[1]);                   // adjusted height of A1202
            Assert.Contains("id=\"MeasId3\"", results[1]);                    // the rejected run, marked for the selection
            Assert.Contains("berbestimmung</td>\n\t\t<td width=\"15%\">4</td>", results[1]);   // redundancy, from the statistics
            Assert.Contains("Ne;A12 03;0;0;451.7765;0;0;0;", results[2]);
            Assert.Equal("1", results[3]);
            Assert.Equal("True True True", results[4]);                      // output in the measurement folder: the inputs stay, the report is written
        }

        static void Run()
        {
            string dir = Folder("run"), output = Path.Combine(dir, "out");
            Directory.CreateDirectory(output);
            File.WriteAllText(Path.Combine(dir, "lnaus.inp"), Measures);
            File.WriteAllText(Path.Combine(dir, "lnaus.stf"), Topology);
            File.WriteAllText(Path.Combine(dir, "lnaus.OPT"), Options.Replace("5:INGV:DH(Hin/Rueck)", "2:LN:Standard").Replace("3:def.", "0:prov"));
            var settings = new LnausSettings();
            settings.ParseOptionFile(Path.Combine(dir, "lnaus.OPT"));
            var lnaus = new LnausTransformer(settings);
            string report = Path.Combine(output, "report.html"), differences = Path.Combine(output, "lnaus.diff");
            Point[] points;
            object[] info;
            lnaus.Execute(report, null, new object[] { Path.Combine(dir, "lnaus.inp"), report }, true, out points, out info);

            File.WriteAllText(differences, "");
            var warnings = new List<WarningMessage>();
            lnaus.WriteDifferencesFile(differences, settings.Files.ResultFile, ref warnings);
            var window = new ParametersWindow(new MainForm());
            window.ParseFascicleOrSelFile(settings.Files.FascicleFile);
            string[] results = new[] { File.ReadAllText(settings.Files.MeasureProtFileHtml), File.ReadAllText(report),
                File.ReadAllText(differences), window.AdjustmentSettings.AcceptedMeas.Count.ToString(), null };

            settings = new LnausSettings();
            settings.ParseOptionFile(Path.Combine(dir, "lnaus.OPT"));
            report = Path.Combine(dir, "report.html");
            new LnausTransformer(settings).Execute(report, null, new object[] { Path.Combine(dir, "lnaus.inp"), report }, true, out points, out info);
            results[4] = File.Exists(Path.Combine(dir, "lnaus.inp")) + " " + File.Exists(Path.Combine(dir, "lnaus.stf")) + " " + File.Exists(report);
            AppDomain.CurrentDomain.SetData("results", results);
        }
    }
}
