/*
 * Redirects the console into a StringWriter, calls Output's info, warning and error writers with
 * the debug flag off and on, restores the real console, and then checks the captured text line by
 * line. The trailing blanks of "loaded  " do not reach the line end, and the reason follows the
 * warning on lines of its own.
 */
using System;
using System.IO;
using dortavel.geodesy.geosuite.transformer;
using Xunit;

namespace GeoSuite.Tests
{
    public class OutputTests
    {
        [Fact]
        public void ConsoleLogWritesOnlyInDebugWithKindAndReason()
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Output.WriteInfo(false, "hidden");
                Output.WriteInfo(true, "loaded  ");
                Output.WriteWarning(true, "no grid", "at X");
                Output.WriteError(true, "failed", "");
            }
            finally
            {
                // Restoring the console in finally stops the redirect from reaching other tests,
                // even when one of the writes throws.
                Console.SetOut(console);
            }
            string nl = Environment.NewLine;
            // Other tests may write to the console meanwhile, so each line is looked for on its own
            Assert.DoesNotContain("hidden", log.ToString());
            Assert.Contains("  INFO: loaded" + nl, log.ToString());
            Assert.Contains("WARNING: no grid" + nl + "Reason (sequence) of exception:" + nl + "at X" + nl, log.ToString());
            Assert.Contains("****ERROR**** failed" + nl, log.ToString());
        }
    }
}
