/*
 * Posts a crash report to a local Python server through the program's proxy settings and checks
 * that the server stored it. The server's output gives the proxy address and a CA file, which is
 * added to the user's certificate store. The private send method is then called by reflection, and
 * finally puts the proxy settings back and kills the server, even after a failed assertion.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using dortavel.geodesy.geosuite;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>The crash report (CrashReportWindow) is posted to the report server, here the loopback stand-in. It
    /// sets the program's proxy, as the graphical view's map tests do: they don't run at the same time.</summary>
    [Collection("graphical view")]
    public class CrashReportTests
    {
        [Fact]
        public void CrashReportIsPostedThroughTheProxy()
        {
            using (Process server = Programs.Start("python3", Path.Combine(Programs.RepoRoot, "stubs", "loopback", "loopback.py") + " --port 0"))
            {
                // Settings.Default is shared with the rest of the program, so both proxy values
                // are saved here for the finally block.
                var settings = dortavel.geodesy.drawing.Properties.Settings.Default;
                bool useProxy = settings.UseProxy;
                string proxyUrl = settings.ProxyUrl;
                try
                {
                    // Port 0 leaves the address unknown beforehand, so the fourth space-separated
                    // word of the server's first line is taken as host:port.
                    string proxy = "http://" + server.StandardOutput.ReadLine().Split(' ')[3] + "/";
                    string ca = server.StandardOutput.ReadLine().Substring("loopback CA ".Length);
                    Programs.Run("cert-sync", "--user " + ca);
                    settings.UseProxy = true;
                    settings.ProxyUrl = proxy;
                    var window = new CrashReportWindow(new CrashReportWindow.CrashReport("Linux", "4.8", "GeoSuite 1.0", new[] { "MainForm" }, new string[0], "test crash", "at Test()"));
                    bool sent = (bool)typeof(CrashReportWindow).GetMethod("SendCrashReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
                    Assert.True(sent);
                    // The newest file in the crashreports folder beside the CA file is taken as
                    // this run's report.
                    FileInfo report = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(ca), "crashreports")).GetFiles().OrderBy(f => f.LastWriteTime).Last();
                    Assert.Contains("test crash", File.ReadAllText(report.FullName));
                }
                finally
                {
                    settings.UseProxy = useProxy;
                    settings.ProxyUrl = proxyUrl;
                    server.Kill();
                }
            }
        }
    }
}
