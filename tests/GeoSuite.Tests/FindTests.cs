using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using Xunit;
using MainForm = dortavel.geodesy.geosuite.MainForm;

namespace GeoSuite.Tests
{
    /// <summary>
    /// The main window's find box (003) and its panes on the ObjectListView stand-in; the find in the HTML view goes
    /// through the mshtml interfaces of the document that the WebBrowser hands in.
    /// </summary>
    [Collection("main window")]
    public class FindTests
    {
        private static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static string[] Row(ListView list, int index)
        {
            return list.Items[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void PanesListHistoryFindResultsAndWarningsAndTheHtmlViewFindsNothingOnMono()
        {
            string dir = Path.Combine(Path.GetTempPath(), "find-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string txt = Path.Combine(dir, "notes.txt"), html = Path.Combine(dir, "report.html");
            File.WriteAllText(txt, "first line Bern\nsecond line\nthird Bern line\n");
            File.WriteAllText(html, "<html><body><p>Bern</p></body></html>");
            Program.Options.LangId = "en";
            MainForm main = new MainForm { StartupFiles = new[] { txt } };
            typeof(Program).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, main);
            main.Show();
            Application.DoEvents();
            // the history pane lists the opening of the file
            ListView history = Get<ListView>(main.HistoryWindow, "flvOperations");
            Assert.Contains("notes.txt", Row(history, history.Items.Count - 1));

            main.mnuEditFindFind_Click(null, EventArgs.Empty);
            FindBox box = Get<FindBox>(main, "_findBox");
            // the activation a window manager gives the shown box (Xvfb has none)
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
            Get<ComboBox>(box, "cboFind").Text = "Bern";
            Get<Button>(box, "btnFindList").PerformClick();
            ListView results = Get<FastObjectListView>(main.ResultsWindow, "flvResults");
            Assert.Equal(2, results.Items.Count);
            Assert.Equal(new[] { "", "1", "first line Bern" }, Row(results, 0).Take(3));
            Assert.Equal("third Bern line", Row(results, 1)[2]);
            Assert.Equal("notes.txt", Row(results, 1)[5]);

            // a failed save shows in the warning pane (all files)
            main.WarningsWindow.SetMessagesDisplayMode(1);
            Assert.False(main.GetActiveFileWindow().SaveFile(Path.Combine(dir, "none", "notes.txt"), false, false, true, false));
            ListView warnings = Get<FastObjectListView>(main.WarningsWindow, "flvMessages");
            Assert.Contains(Path.Combine(dir, "none", "notes.txt"), Row(warnings, warnings.Items.Count - 1)[3]);

            // a calculation's result window lists every file, also one after an error (missing input) and a warning (a line of w.k not read)
            File.WriteAllText(Path.Combine(dir, "w.k"), "* points\r\n" + " K A1".PadRight(30) + "600000.000".PadLeft(11) + "!" + "200000.000".PadLeft(11) + new string(' ', 10) + "500.000".PadLeft(8) + "\r\n" + " K A2".PadRight(30) + "60x000.000".PadLeft(11) + "!" + "200000.000".PadLeft(11) + "\r\n");
            File.WriteAllText(Path.Combine(dir, "a.csv"), "P1;600000.0;200000.0;500.0\r\n");
            var reframe = new ReframeTransformer(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 });
            var calc = new CalculationResultWindow(main, reframe);
            Assert.NotEqual(IntPtr.Zero, calc.Handle);   // the results are shown through Invoke
            foreach (string input in new[] { "missing.csv", "w.k", "a.csv" })
            {
                var fp = new FileProcessor("REFRAME", Path.Combine(dir, input), null, Path.Combine(dir, "out_" + input), false, new List<Transformer> { reframe }, null, null, null, CultureInfo.InvariantCulture, false);
                calc.AttachFileProcessor(ref fp, false, true);
                fp.Run();
            }
            Assert.Equal(3, Get<FastObjectListView>(calc, "flvResults").Items.Count);
            calc.Close();

            // Mono's WebBrowser hands in no document, so the HTML view's find ends without a hit
            main.OpenFiles(new[] { html });
            Application.DoEvents();
            FileWindow report = main.GetActiveFileWindow();
            Assert.Null(Get<WebBrowser>(report, "webBrowser1").Document);
            Assert.Null(report.Find("Bern", FindInMode.CurrentFile, null, false, false, false, false, null));
            main.Close();
            Directory.Delete(dir, true);
        }
    }
}
