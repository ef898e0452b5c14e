using System.Diagnostics;
using System.IO;

namespace GeoSuite.Tests
{
    /// <summary>Runs the programs that the tests start: the repository's own and Debian's.</summary>
    internal static class Programs
    {
        /// <summary>The repository's root folder, above the test assembly's bin folder.</summary>
        internal static string RepoRoot
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "GeoSuite.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        /// <summary>The main program's output folder of this build configuration (as tests/.../bin/Debug/net48).</summary>
        internal static string InstallDir
        {
            get
            {
                DirectoryInfo testDir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
                return Path.Combine(RepoRoot, "bin", testDir.Parent.Name, testDir.Name);
            }
        }

        internal static Process Start(string fileName, string arguments)
        {
            return Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        /// <summary>Runs a program to its end and returns what it printed.</summary>
        internal static string Run(string fileName, string arguments)
        {
            using (Process process = Start(fileName, arguments))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
