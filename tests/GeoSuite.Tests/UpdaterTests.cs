/*
 * Tests the online update check and installer download against a local Python server, started once
 * per test class through an xUnit class fixture and killed on dispose. The server constructor
 * reads two lines of the server's output in order: the address used as HTTP proxy, then a
 * certificate path handed to cert-sync so that https requests to it are accepted. Check sets
 * private static fields of OnlineUpdate by reflection, then calls its private isUpToDate and
 * returns its result and out message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using dortavel.geodesy.updater;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>The loopback stand-in of the update server (stubs/loopback), offering version 4.2.10 of this build's id, over
    /// https with the stand-in's own CA, which Mono is made to trust.</summary>
    public sealed class UpdateServer : IDisposable
    {
        /// <summary>
        /// The server process, whose standard output is read in the constructor.
        /// </summary>
        private readonly Process _server;

        public UpdateServer()
        {
            Version version = typeof(OnlineUpdate).Assembly.GetName().Version;
            // Major and minor are joined without a separator, so version 4.2 on a 64-bit process
            // gives geosuite_42_x64.
            string software = "geosuite_" + version.Major + version.Minor + (IntPtr.Size == 8 ? "_x64" : "_x86");
            // With port 0 the server picks a free port and prints it.
            _server = Programs.Start("python3", Path.Combine(Programs.RepoRoot, "stubs", "loopback", "loopback.py")
                + " --port 0 --latest 4.2.10 --software " + software);
            // ReadLine blocks until the server prints, and the fourth space-separated word of the
            // first line is taken as host and port.
            Proxy = "http://" + _server.StandardOutput.ReadLine().Split(' ')[3] + "/";
            // The third word of the second line goes to cert-sync --user, so the server's
            // certificate is trusted for https.
            Programs.Run("cert-sync", "--user " + _server.StandardOutput.ReadLine().Split(' ')[2]);
        }

        public string Proxy { get; private set; }

        public void Dispose()
        {
            _server.Kill();
            _server.Dispose();
        }
    }

    /// <summary>
    /// The class fixture shares one server across all tests of this class.
    /// </summary>
    public class UpdaterTests : IClassFixture<UpdateServer>
    {
        private readonly UpdateServer _server;

        public UpdaterTests(UpdateServer server)
        {
            _server = server;
        }

        /// <summary>
        /// The answer of the update check for an installed version, as CheckForUpdate gets it before it shows it: true
        /// when there is nothing to install, and the message.
        /// </summary>
        private static bool Check(string proxy, string installedVersion, out string message)
        {
            const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            // Every request goes through the proxy, so the local server answers.
            OnlineUpdate.SetProxy(new WebProxy(proxy));
            typeof(OnlineUpdate).GetMethod("setUILanguage", statics).Invoke(null, new object[] { "EN" });
            typeof(OnlineUpdate).GetField("_assembly", statics).SetValue(null, typeof(OnlineUpdate).Assembly);
            // _curVersion stands for the installed version being compared.
            typeof(OnlineUpdate).GetField("_curVersion", statics).SetValue(null, new Version(installedVersion));
            // Slot 0 receives the out message, because Invoke writes out parameters back into the
            // args array.
            var args = new object[] { null };
            bool upToDate = (bool)typeof(OnlineUpdate).GetMethod("isUpToDate", statics).Invoke(null, args);
            message = (string)args[0];
            return upToDate;
        }

        [Fact]
        public void CheckAnswersUpdateNoUpdateAndConnectionError()
        {
            string message;
            Assert.False(Check(_server.Proxy, "4.2.9", out message));
            Assert.StartsWith("A new version of GeoSuite", message);
            // The message contains today's date in dd.MM.yyyy format.
            Assert.Contains("version 4.2.10 of " + DateTime.Today.ToString("dd.MM.yyyy"), message);
            Assert.Contains("- Version 4.2.10", message);

            Assert.True(Check(_server.Proxy, "4.2.10", out message));
            Assert.Equal("Your version is up to date.", message);

            // The port is bound and then released, so nothing listens on it. The failed connection
            // still returns true with an error message.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            Assert.True(Check("http://127.0.0.1:" + port + "/", "4.2.9", out message));
            Assert.StartsWith("The update server could not be reached", message);
        }

        [Fact]
        public void VersionComparisonCountsMajorMinorAndBuildOnly()
        {
            string message;
            Assert.False(Check(_server.Proxy, "4.1.99", out message));
            Assert.False(Check(_server.Proxy, "3.99.99", out message));
            Assert.True(Check(_server.Proxy, "4.3.0", out message));
            Assert.True(Check(_server.Proxy, "5.0.0", out message));
            Assert.True(Check(_server.Proxy, "4.2.10.9", out message));
        }

        [Fact]
        public void InstallerIsDownloadedFromAnHttpsAddressOnly()
        {
            string message;
            Assert.False(Check(_server.Proxy, "4.2.9", out message));
            // _uri is filled by the check above.
            string url = (string)typeof(OnlineUpdate).GetField("_uri", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string file = Path.GetTempFileName();
            Func<string, bool> download = u => (bool)typeof(OnlineUpdate).GetMethod("DownloadFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { u, file, null, null });
            Assert.True(download(url));
            File.Delete(file);
            // The same address with the http scheme makes the download return false, and no file
            // is left behind.
            Assert.False(download("http" + url.Substring("https".Length)));
            Assert.False(File.Exists(file));
        }
    }
}
