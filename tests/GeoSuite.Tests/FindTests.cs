using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using dortavel.geodesy.geosuite;
using Xunit;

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
