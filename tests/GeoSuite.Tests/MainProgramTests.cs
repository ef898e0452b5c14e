using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.SingleInstancing;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using MainForm = dortavel.geodesy.geosuite.MainForm;
using Settings = dortavel.geodesy.geosuite.Properties.Settings;
using TransformerSettings = dortavel.geodesy.geosuite.transformer.Properties.Settings;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>The start of the main program (003): one instance per user, later starts hand their files over.
    /// Alone: Mono's forms do not take windows of two test threads at once.</summary>
    [Collection("main window")]
    public class MainProgramTests
    {
        /// <summary>Shows the main window as Program.Main does, with the files given on the command line.</summary>
        static MainForm ShowMain(bool saveSession, params string[] files)
        {
            Program.Options.LangId = "en";
            Settings.Default.SaveSession = saveSession;
            MainForm main = new MainForm { StartupFiles = files };
            typeof(Program).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, main);
            main.Show();
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void LaterStartHandsItsArgumentsToTheRunningInstance()
        {
            string name = "GeoSuite.Tests." + Guid.NewGuid();
            string[] received = null;
            Assert.True(ApplicationInstanceManager.CreateSingleInstance(name, (sender, e) => received = e.CommandLineArgs));

            Assert.False(ApplicationInstanceManager.CreateSingleInstance(name, (sender, e) => { }));
            string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            Assert.Equal(args.Length, received.Length);
            // File names arrive with their full paths.
            for (int i = 0; i < args.Length; i++)
                Assert.Equal(File.Exists(args[i]) ? Path.GetFullPath(args[i]) : args[i], received[i]);
        }

        [Fact]
        public void MainWindowOpensItsFilesTakesThoseOfALaterStartAndSavesTheSessionOnClosing()
        {
            string dir = Path.Combine(Path.GetTempPath(), "main-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string koo = Path.Combine(dir, "a.koo"), csv = Path.Combine(dir, "b.csv");
            File.WriteAllText(koo, "$$PK points\r\nP1" + new string(' ', 30) + " 600000.0000 200000.0000        500.0000\r\n");
            File.WriteAllText(csv, "P1;2600000.0;1200000.0;500.0\r\n");
            MainForm main = ShowMain(true, koo);
            Assert.Equal(new[] { koo }, main.GetOpenedFiles().Select(w => w.Filename));
            // The window's activation offers its line types: a new row is a point, the main type, not the template's first (comment).
            typeof(FileWindow).GetMethod("FileWindow_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main.GetActiveFileWindow(), new object[] { null, EventArgs.Empty });
            Assert.Equal("Point", main.tsGridLineType.SelectedItem);
            // A conversion, as File > Convert's items run it, opens its result in a new window shown before its grid is loaded; Convert stays offered there.
            main.ConvertLtopFile(null, "LTOP_ED");
            FileWindow converted = main.GetActiveFileWindow();
            bool convertOffered = main.mnuFileConvert.Enabled;
            converted.Text = converted.Text.TrimEnd('*');   // closes without asking to save
            converted.Close();
            Assert.Equal("LTOP_ED", converted.Format);
            Assert.True(convertOffered);

            // A later start hands its files to Program's callback, on the instance manager's thread.
            MethodInfo callback = typeof(Program).GetMethod("SingleInstanceCallback", BindingFlags.NonPublic | BindingFlags.Static);
            Task later = Task.Run(() => callback.Invoke(null, new object[] { null, new InstanceCallbackEventArgs(new[] { csv }) }));
            while (!later.IsCompleted) { Application.DoEvents(); Thread.Sleep(20); }
            later.Wait();
            Assert.Equal(new[] { koo, csv }, main.GetOpenedFiles().Select(w => w.Filename));
            Assert.Equal("CSV", main.GetActiveFileWindow().Format);

            main.Close();
            Assert.True(main.IsDisposed);
            // read back from the saved settings
            Assert.Equal(new[] { koo, csv }, new Settings().LastSession.Cast<string>());
            Directory.Delete(dir, true);
        }

        /// <summary>Two grid windows are compared also when one is not shown (the dock panel hides a background tab), as a calculation compares its input and result.</summary>
        [Fact]
        public void OpenCoordinateFilesAreComparedAlsoAsBackgroundTabs()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string a = Path.Combine(dir, "a.koo"), b = Path.Combine(dir, "b.koo"), gsv = Path.Combine(dir, "a.gsv");
            File.WriteAllText(a, "$$PK points\r\nP1" + new string(' ', 30) + " 600000.0000 200000.0000        500.0000\r\n");
            File.WriteAllText(b, "$$PK points\r\nP1" + new string(' ', 30) + " 600000.0100 200000.0000        500.0000\r\n");
            MainForm main = ShowMain(false, a, b);
            FileWindow back = main.GetOpenedFiles()[0], front = main.GetOpenedFiles()[1];
            front.Activate();
            back.Hide();
            Application.DoEvents();
            Assert.False(back.Visible);
            object[] args = { front, 0, new double[3], gsv, "back<=>front", null };
            typeof(FileWindow).GetMethod("Compare", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(back, args);
            string[] fields = File.ReadAllLines(gsv).Single().Split(';');
            Assert.Equal("P1", fields[1]);
            Assert.Equal(0.01, Math.Abs(double.Parse(fields[5], System.Globalization.CultureInfo.CurrentCulture)), 6);
            main.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>The calculation result window: a double-click on a successful row (as Open report) opens the run's report also when
        /// no result or report window is open; a row without a report opens its output.</summary>
        [Fact]
        public void CalculationResultWindowOpensTheReportOrTheOutputOfASuccessfulRow()
        {
            string dir = Path.Combine(Path.GetTempPath(), "calcres-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string csv = Path.Combine(dir, "a.csv");
            File.WriteAllText(csv, "P1;600000.000;200000.000;500.000\r\n");
            MainForm main = ShowMain(false);
            // a fixed 2-parameter TRANSINT shift writes a report; REFRAME writes none
            var shift = new TransintSettings();
            shift.Transformation = new TransintSettings.TransintTransformation(true, 2, new double[2], new[] { 2.5, 0 }, true, new[] { 2000000.5, 1000000.25 }, null, null, new double[3], new double[3], false, false);
            var transint = new TransintTransformer(shift);
            transint.SetUILanguage("en");
            Transformer[] transformers = { transint, new ReframeTransformer(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 }) };
            foreach (Transformer transformer in transformers)
            {
                var window = new CalculationResultWindow(main, transformer);
                Assert.NotEqual(IntPtr.Zero, window.Handle);   // the results are shown through Invoke
                var fp = new FileProcessor(transformer.ToString(), csv, null, Path.Combine(dir, "a_" + transformer + ".csv"), false, new List<Transformer> { transformer }, null, null, null, CultureInfo.InvariantCulture, false);
                var status = FileProcessor.FileProcessingStatus.Inactive;
                fp.Terminated += (sender, e) => status = e.Status;
                window.AttachFileProcessor(ref fp, false, true);
                fp.Run();
                Assert.Equal(FileProcessor.FileProcessingStatus.Success, status);
                var list = (ListView)typeof(CalculationResultWindow).GetField("flvResults", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                list.Items[0].Selected = true;
                typeof(CalculationResultWindow).GetMethod("flvResults_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { list, EventArgs.Empty });
                window.Close();
            }
            Assert.Equal(new[] { Path.Combine(dir, "a_TRANSINT.html"), Path.Combine(dir, "a_REFRAME.csv") }, main.GetOpenedFiles().Select(w => w.Filename));
            main.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>Tools > Options > OK: the program's language is the list's, the manual's the combo's; the company name is kept under the program's.</summary>
        [Fact]
        public void OptionsOkStoresTheListsLanguageAndTheCombosHelpLanguage()
        {
            MainForm main = ShowMain(false);
            // Tools > Options opens its window as a dialog; the user's clicks run once it shows.
            OptionsWindow options = new OptionsWindow();
            typeof(MainForm).GetField("_optionsWindow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, options);
            Func<string, object> control = name => typeof(OptionsWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
            options.Shown += (sender, e) =>
            {
                ((ListView)control("lvLang")).Items.Cast<ListViewItem>().Single(i => i.Text == "Deutsch").Selected = true;
                typeof(OptionsWindow).GetMethod("lvLang_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { null, EventArgs.Empty });
                ((ComboBox)control("cboLangHelp")).SelectedItem = "Français";
                ((TextBox)control("txtLangCompanyName")).Text = "Vermessung AG";
                ((Button)control("btnOk")).PerformClick();
            };
            typeof(MainForm).GetMethod("mnuToolsOptions_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
            Assert.Equal(new[] { "de", "fr", "de|Vermessung AG|" },
                new[] { Settings.Default.Language, Settings.Default.LanguageHelp, TransformerSettings.Default.ReportCompanyName });
            Program.Options.LangId = "en";
            Settings.Default.Language = Settings.Default.LanguageHelp = "auto";
            TransformerSettings.Default.ReportCompanyName = "";
            TransformerSettings.Default.Save();
            main.Close();
        }

        /// <summary>Tools > Options > OK with no manual language chosen saves the rest and keeps the stored manual language.</summary>
        [Fact]
        public void OptionsOkWithNoHelpLanguageKeepsTheStoredOne()
        {
            MainForm main = ShowMain(false);
            Settings.Default.LanguageHelp = "fr";
            OptionsWindow options = new OptionsWindow();
            typeof(MainForm).GetField("_optionsWindow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, options);
            Func<string, object> control = name => typeof(OptionsWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
            options.Shown += (sender, e) =>
            {
                ((ComboBox)control("cboLangHelp")).SelectedIndex = -1;
                ((CheckBox)control("chkOnlyKnownFormats")).Checked = !Settings.Default.OpenOnlyKnownFormats;
                ((Button)control("btnOk")).PerformClick();
            };
            bool known = Settings.Default.OpenOnlyKnownFormats;
            typeof(MainForm).GetMethod("mnuToolsOptions_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
            Assert.Equal(new object[] { "fr", !known }, new object[] { Settings.Default.LanguageHelp, Settings.Default.OpenOnlyKnownFormats });
            Settings.Default.OpenOnlyKnownFormats = known;
            Settings.Default.Language = Settings.Default.LanguageHelp = "auto";
            Settings.Default.Save();
            main.Close();
        }

        /// <summary>The history pane: "Current file" lists the active file's operations, "All files" every file's.</summary>
        [Fact]
        public void HistoryListsTheActiveFilesOperationsOrAllFiles()
        {
            var history = new HistoryWindow(new MainForm());
            var group = (ToolStripComboBox)typeof(HistoryWindow).GetField("tsCboGroup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(history);
            var list = (ListView)typeof(HistoryWindow).GetField("flvOperations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(history);
            history.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, "opened", "a.csv", null), false);
            group.SelectedItem = "All files";
            history.RefreshDisplay();
            Assert.Equal(1, list.Items.Count);
            group.SelectedItem = "Current file";
            history.RefreshDisplay();
            Assert.Equal(0, list.Items.Count);
        }

        /// <summary>Cleaning up for an LNAUS run deletes the open files but the option file, also one with a lower-case extension.</summary>
        [Fact]
        public void LnausCleanUpKeepsTheOptionFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "clean-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string opt = Path.Combine(dir, "lnaus.opt"), txt = Path.Combine(dir, "notes.txt");
            File.WriteAllText(opt, "LANGUAGE            GER\n");
            File.WriteAllText(txt, "notes\n");
            MainForm main = ShowMain(false, opt, txt);
            main.CleanProjectFiles(new dortavel.geodesy.geosuite.transformer.lnaus.LnausSettings());
            Assert.Equal(new[] { true, false }, new[] { File.Exists(opt), File.Exists(txt) });
            main.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>A file that failed its format check is shown as text and saved as text, not through the template's empty grid.</summary>
        [Fact]
        public void FileOpenedAsTextAfterAFailedFormatCheckSavesItsEditedText()
        {
            string koo = Path.Combine(Path.GetTempPath(), "bad-" + Guid.NewGuid().ToString("N") + ".koo");
            File.WriteAllText(koo, "$$PK points\r\nP1" + new string(' ', 30) + "         abc 200000.0000        500.0000\r\n");
            MainForm main = ShowMain(false, koo);
            FileWindow window = main.GetActiveFileWindow();
            Assert.Null(window.Format);
            Assert.False(main.mnuFileConvert.Enabled);
            ((RichTextBox)typeof(FileWindow).GetField("richTextBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).AppendText("** edited");
            Assert.True(window.SaveFile());
            Assert.Equal(new[] { "$$PK points", "** edited" }, new[] { File.ReadAllLines(koo)[0], File.ReadAllLines(koo).Last() });
            main.Close();
            File.Delete(koo);
        }
    }

    [CollectionDefinition("main window", DisableParallelization = true)]
    public class MainWindowCollection { }
}
