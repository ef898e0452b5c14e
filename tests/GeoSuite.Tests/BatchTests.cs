/*
 * Runs the console program and GeoSuite.exe -batch as separate processes in a temporary folder and
 * checks their output files, logs, stat file and exit codes. A last test drives BatchWindow's
 * private members through reflection to save a batch job and open it again. The constructor fills
 * the folder with two input files and two dataset files, and Dispose deletes the folder. Run
 * starts the programs from Programs.InstallDir with _dir as the working directory, so relative
 * names such as a.csv or datasets/shift.dat resolve inside the test folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>The batch front ends: the console program (GeoSuiteConsole.exe) and GeoSuite.exe -batch (BatchWindow).</summary>
    public class BatchTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the random name gives each test its own
        /// folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid().ToString("N"));

        public BatchTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "datasets"));
            // The two inputs differ in separator, semicolon in a.csv and space in b.txt, and the
            // expected outputs keep each file's separator.
            File.WriteAllText(Path.Combine(_dir, "a.csv"), "P1;600000.000;200000.000;500.000\r\nP2;601234.567;201234.567;510.250\r\n");
            File.WriteAllText(Path.Combine(_dir, "b.txt"), "Q1 610000.000 210000.000 400.000\r\n");
            // a fixed 2-parameter TRANSINT dataset: every point is shifted by (2000000.5, 1000000.25)
            var transint = new TransintSettings { DatasetName = "shift" };
            transint.Transformation = new TransintSettings.TransintTransformation(true, 2, new double[2], new[] { 2.5, 0 }, true, new[] { 2000000.5, 1000000.25 }, null, null, new double[3], new double[3], false, false);
            Serialization.SetSettingToFile<TransintSettings>(Path.Combine(_dir, "datasets", "shift.dat"), transint, _dir);
            // A text that is not a serialized dataset, so loading -dataset bad ends with exit code
            // 13 in the refusal test.
            File.WriteAllText(Path.Combine(_dir, "datasets", "bad.dat"), "no dataset");
        }

        public void Dispose()
        {
            // The recursive delete also removes every file the programs wrote.
            Directory.Delete(_dir, true);
        }

        /// <summary>Runs a program in the test folder and returns its exit code.</summary>
        private int Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(Path.Combine(Programs.InstallDir, program), arguments) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = _dir };
            using (Process process = Process.Start(info))
            {
                // Standard output is drained before WaitForExit, so a program that writes more
                // than the pipe buffer holds cannot block while the test waits for it.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private string[] Read(string file)
        {
            return File.ReadAllLines(Path.Combine(_dir, file));
        }

        [Fact]
        public void ConsoleTransformsFilesWithReframeAndTransint()
        {
            // LV03 to LV95 adds 2000000 to the east and 1000000 to the north value, so P1 (600000,
            // 200000) becomes 2600000.0000;1200000.0000, written with four decimals and the height
            // unchanged.
            Assert.Equal(0, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out a95.csv -in b.txt -out b95.txt -calc reframe -pframes lv03,lv95 -log run.log -stat stat.txt"));
            Assert.Equal(new[] { "P1;2600000.0000;1200000.0000;500.0000", "P2;2601234.5670;1201234.5670;510.2500" }, Read("a95.csv"));
            Assert.Equal(new[] { "Q1 2610000.0000 1210000.0000 400.0000" }, Read("b95.txt"));
            string log = File.ReadAllText(Path.Combine(_dir, "run.log"));
            Assert.Contains(Path.Combine(_dir, "a95.csv"), log);
            Assert.Contains(Path.Combine(_dir, "b95.txt"), log);
            string[] stat = Read("stat.txt");
            Assert.Equal(3, stat.Length);
            // The second of the three stat lines is tab separated and holds the method, the frames
            // with a trailing 0, and the language.
            Assert.Contains("\tREFRAME\tlv03,lv95,0\ten\t", stat[1]);

            // a dataset named without folder and extension is datasets/<name>.dat of the current folder
            Assert.Equal(0, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out at.csv -calc TRANSINT -dataset shift"));
            // The shift dataset adds 2000000.5 and 1000000.25, so P1 goes from 600000 to
            // 2600000.5000 and from 200000 to 1200000.2500.
            Assert.Equal("P1;2600000.5000;1200000.2500;500.0000", Read("at.csv")[0]);
        }

        [Fact]
        public void ConsoleRefusesWrongArgumentsWithTheirExitCodes()
        {
            // Exit code 160 covers malformed command lines: an unknown option, -out before -in, a
            // repeated -calc, two -in without an -out between them, and transint without -dataset.
            Assert.Equal(160, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc reframe -unknown 1"));
            Assert.Equal(160, Run("GeoSuiteConsole.exe", "-lang en -out x.csv -in a.csv -calc reframe"));
            Assert.Equal(160, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc reframe -calc transint"));
            Assert.Equal(160, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -in b.txt -out x.csv -calc reframe"));
            Assert.Equal(160, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc transint"));
            // Exit code 87 covers values that are refused: the grid method and the auto frame.
            Assert.Equal(87, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc grid"));
            Assert.Equal(87, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc reframe -pframes lv03,auto"));
            // Exit code 2 means a missing file, 13 a dataset that cannot be read, and 80 an output
            // file that already exists without -overwrite.
            Assert.Equal(2, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc transint -dataset missing"));
            Assert.Equal(13, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out x.csv -calc transint -dataset bad"));
            Assert.Equal(2, Run("GeoSuiteConsole.exe", "-lang en -in none.csv -out x.csv -calc reframe"));
            Assert.Equal(80, Run("GeoSuiteConsole.exe", "-lang en -in a.csv -out b.txt -calc reframe"));
            // None of the refused runs may leave the output file behind.
            Assert.False(File.Exists(Path.Combine(_dir, "x.csv")));
            // a file that can't be read ends in the error code (1359, of which Linux keeps the low byte) and the result file
            File.WriteAllText(Path.Combine(_dir, "c.xyz"), "no coordinates");
            // Both sides are masked to the low byte so the check holds whether or not the platform
            // keeps the full exit code.
            Assert.Equal(1359 & 0xFF, Run("GeoSuiteConsole.exe", "-lang en -in c.xyz -out x.xyz -calc reframe -err err.txt") & 0xFF);
            Assert.StartsWith("ERROR|", File.ReadAllText(Path.Combine(_dir, "err.txt")));
            // the same output with -overwrite (and the flags without a value) runs
            Assert.Equal(0, Run("GeoSuiteConsole.exe", "--LANG en -batch -in a.csv -overwrite -out b.txt -calc reframe -logs"));
            Assert.StartsWith("P1;2600000.0000", Read("b.txt")[0]);
            Assert.True(File.Exists(Path.Combine(_dir, "b.log")));
        }

        [Fact]
        public void BatchScriptTransformsFilesAndExits()
        {
            Assert.Equal(0, Run("GeoSuite.exe", "-batch -nomessages -lang EN -in a.csv -out a95.csv -in b.txt -out b95.txt -calc REFRAME -pframes lv03,lv95 -log run.log"));
            Assert.Equal("P2;2601234.5670;1201234.5670;510.2500", Read("a95.csv")[1]);
            Assert.Equal("Q1 2610000.0000 1210000.0000 400.0000", Read("b95.txt")[0]);
            Assert.Contains(Path.Combine(_dir, "b95.txt"), File.ReadAllText(Path.Combine(_dir, "run.log")));
            // a refused argument ends the script with -1
            Assert.Equal(255, Run("GeoSuite.exe", "-batch -nomessages -in a.csv -out x.csv -calc GRID") & 0xFF);
            Assert.False(File.Exists(Path.Combine(_dir, "x.csv")));
        }

        private static object Call(object target, string method, params object[] args)
        {
            // The overload is chosen from the runtime types of the arguments, so every argument
            // must be non-null, and true selects a bool parameter.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        private static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void BatchJobIsSavedAndOpenedWithItsTransformers()
        {
            string job = Path.Combine(_dir, "job.gsj");
            new TransintTransformer().SetUILanguage("en");
            using (var window = new BatchWindow())
            {
                Call(window, "AddInputFile", Path.Combine(_dir, "a.csv"), true);
                var reframe = new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 };
                Call(window, "AddTransformer", new ReframeTransformer(reframe));
                Call(window, "AddTransformer", new TransintTransformer(Serialization.GetSettingFromFile<TransintSettings>(Path.Combine(_dir, "datasets", "shift.dat"), _dir)));
                // Unchecking the second transformer row lets the reopened window show that the
                // checked state was saved with the job.
                Field<ListView>(window, "lvProcModules").Items[1].Checked = false;
                Call(window, "SaveBatchJob", job);
            }
            using (var window = new BatchWindow())
            {
                Call(window, "OpenBatchJob", job);
                // Each input list item keeps the file's full path in its Name.
                Assert.Equal(Path.Combine(_dir, "a.csv"), Field<ListView>(window, "lvFilesInput").Items[0].Name);
                var transformers = Field<System.Collections.Generic.List<Transformer>>(window, "_transformers");
                Assert.IsType<ReframeTransformer>(transformers[0]);
                Assert.Equal(ReframeSettings.PlanimetricFrame.LV03_C, ((ReframeSettings)transformers[0].TransformerSettings).InputPlaFrame);
                // The reopened transformers keep their order, their type and their settings, here
                // the input frame and the dataset name.
                Assert.Equal("shift", Assert.IsType<TransintTransformer>(transformers[1]).TransformerSettings.GetDatasetName());
                Assert.False(Field<ListView>(window, "lvProcModules").Items[1].Checked);
            }
        }
    }
}
