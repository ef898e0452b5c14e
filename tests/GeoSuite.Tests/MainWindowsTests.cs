/*
 * Tests for four parts of the main program: the project folder, ILI transformation rules, the
 * print preview and the magnetic declination. Tests that touch files give them a fresh temporary
 * folder from NewDir and check what the component writes there or reads back. The project test is
 * a chain: saving, reopening, zipping and unzipping each work on what the step before produced, so
 * an early failure makes the later steps meaningless. The print preview and declination tests work
 * only in memory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.CoolPrintPreview;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.parsers.ili;
using Xunit;
using File = System.IO.File;

namespace GeoSuite.Tests
{
    /// <summary>The windows of the main program (003): project folder, ILI rules, print preview, magnetic declination.</summary>
    public class MainWindowsTests
    {
        static string NewDir(string name)
        {
            // Each call makes a new random parent folder, so runs and tests never share files;
            // callers use that parent for files that must sit beside the folder, such as the
            // source CSV and the zip.
            string dir = Path.Combine(Path.GetTempPath(), "gs_" + Guid.NewGuid().ToString("N").Substring(0, 8), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ProjectFolderIsSavedReadAgainAndRestoredFromItsZip()
        {
            string dir = NewDir("Bridge");
            string koo = Path.Combine(Path.GetDirectoryName(dir), "points.csv");
            File.WriteAllText(koo, "A1;600000.000;200000.000;500.000\r\n");
            string template = Path.Combine(Templates.GetTemplatesDir(), "coordinates.xml");
            var folder = new ProjectFolder();
            folder.SetProjectFolder(dir);
            // AddFile copies the source into the project's data subfolder and returns the copy,
            // whose path the calculation and the asserts below use.
            string copy = folder.AddFile(koo, template, FileType.Coordinates, false).Path;
            Assert.Equal(Path.Combine(dir, "data", "points.csv"), copy);
            string calcFolder = folder.GetNewCalculationFolder("REFRAME");
            string calcId = folder.AddCalculation("REFRAME", typeof(ReframeTransformer).FullName + ", GeoSuite", new DateTime(2024, 5, 6), calcFolder, new ReframeSettings());
            // The replacement records the copied file as input and an output file in the
            // calculation folder, and the read-back below expects exactly these.
            folder.ReplaceCalculation(calcId, "REFRAME", typeof(ReframeTransformer).FullName + ", GeoSuite", new DateTime(2024, 5, 6), calcFolder,
                new[] { copy }, new[] { Path.Combine(calcFolder, "points_lv95.csv") }, null, null, null, null);
            var history = new List<HistoryWindow.HistoryOperation> { new HistoryWindow.HistoryOperation(DateTime.Now, "opened", copy, null) };
            string[] warnings;
            Assert.True(folder.Save(history, new List<WarningMessage>(), null, false, null, out warnings));

            // Reading the folder again through a new instance checks what Save wrote to disk
            // rather than the first instance's memory.
            var read = new ProjectFolder(dir);
            Assert.False(read.IsTemporary);
            dortavel.geodesy.geosuite.project.File file = read.Files.Single();
            Assert.Equal(new object[] { copy, koo, template, FileType.Coordinates }, new object[] { file.Path, file.OriginalPath, file.FormatTemplate, file.FileType });
            Calculation calc = read.Calculations.Single();
            Assert.Equal(new object[] { calcId, calcFolder, copy, Path.Combine(calcFolder, "points_lv95.csv") }, new object[] { calc.Id, calc.SettingsFolder, calc.InputFiles.Single(), calc.OutputFiles.Single() });
            Assert.Equal("opened", read.HistoryOperations.Single().Description);

            string zip = Path.Combine(Path.GetDirectoryName(dir), "Bridge.zip");
            Assert.True(read.ZipFolder(zip));
            string restored;
            // NewDir gives the restore a separate random parent, so the unzipped copy cannot be
            // confused with the source folder.
            Assert.True(ProjectFolder.UnzipFolder(zip, NewDir("restore"), out restored));
            // The project is opened from the folder that contains the returned path, and its
            // single file must match the original CSV byte for byte.
            var again = new ProjectFolder(Path.GetDirectoryName(restored));
            Assert.Equal(File.ReadAllText(koo), File.ReadAllText(again.Files.Single().Path));
        }

        [Fact]
        public void IliRulesWindowAddsARuleAndRemovesIt()
        {
            // the user's settings folder does not exist yet on a first start
            string rules = Path.Combine(NewDir("settings"), "Transformers", "ilimodelnames.xml");
            // The folder under the rules file is not created here, so SaveRule must create the
            // path itself.
            var window = new IliRulesWindow("REFRAME");
            // a rule as the edit window gives it: source, names and files of both frames, language (its rules file in Tag)
            var item = new ListViewItem("cadastre") { Tag = rules };
            item.SubItems.AddRange(new[] { "Model03", "m03.ili", "Model95", "m95.ili", "Deutsch" });
            // SubItems[0] holds the source, so index 4 is "m95.ili". The rule's output file comes
            // from this sub-item's Tag, a full path beside the rules file, and not from its text.
            item.SubItems[4].Tag = Path.Combine(Path.GetDirectoryName(rules), "m95.ili");
            // GetModelRules finds the rule by its input model name, Model03. The language is
            // stored as an ID: "Deutsch" is read back as "de".
            Assert.True(window.SaveRule(item, false));
            ILITransformationRule rule = ILITransformationRule.GetModelRules(new[] { "Model03" }, rules, "REFRAME").Single();
            Assert.Equal(new[] { "cadastre", "Model95", "de", (string)item.SubItems[4].Tag }, new[] { rule.Source, rule.NameOutput, rule.LanguageId, rule.FileOutput });
            Assert.True(window.DeleteRule(item));
            Assert.Empty(ILITransformationRule.GetModelRules(new[] { "Model03" }, rules, "REFRAME"));
        }

        [Fact]
        public void PrintPreviewRendersEveryPage()
        {
            var document = new PrintDocument();
            int page = 0;
            // The handler counts calls and sets HasMorePages to false once page reaches 3, so the
            // document has exactly three pages.
            document.PrintPage += (sender, e) => { e.Graphics.DrawString("page " + ++page, SystemFonts.DefaultFont, Brushes.Black, 100, 100); e.HasMorePages = page < 3; };
            var preview = new CoolPrintPreviewControl { Document = document, Size = new Size(400, 600) };
            preview.RefreshPreview();
            Assert.Equal(3, preview.PageCount);
            // StartPage is clamped to the last page index: with three pages (0 to 2), 5 becomes 2.
            preview.StartPage = 5;
            Assert.Equal(2, preview.StartPage);
        }

        [Fact]
        public void MagneticDeclinationOfAPlaceAndDate()
        {
            string result = dortavel.geodesy.geosuite.transformer.magnetic_declination.Main.Compute(600000, 200000, new DateTime(2020, 6, 1), false, System.Globalization.CultureInfo.InvariantCulture);
            Assert.StartsWith("Declination D: 2.", result);
            // For the same place, the test expects a 2030 date to throw IndexOutOfRangeException
            // instead of returning text.
            Assert.Throws<IndexOutOfRangeException>(() => dortavel.geodesy.geosuite.transformer.magnetic_declination.Main.Compute(600000, 200000, new DateTime(2030, 1, 1), false, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
