/*
 * Exercises the INTERLIS 1 classes on a small model and a matching transfer. The model has a
 * coordinate domain, a point table and a polyline table. The model file is parsed first, because
 * every ITF1File takes it by ref. A transfer is read in open, parse, close order and written in
 * open, set contents, set values, save, close order. The other tests split a transfer per table
 * and merge it back, and add, find and delete a model-name rule.
 */
using System.IO;
using System.Linq;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.parsers.ili;
using Xunit;

namespace GeoSuite.Tests
{
    public class IliTests
    {
        internal const string Model =
            "TRANSFER Test;\r\n\r\nDOMAIN\r\n  LKoord = COORD2 480000.000 70000.000\r\n                  850000.000 310000.000;\r\n\r\n" +
            "MODEL Test\r\n  TOPIC Points =\r\n    TABLE Fixpoint =\r\n      Number: TEXT*12;\r\n      Position: LKoord;\r\n    IDENT Number;\r\n    END Fixpoint;\r\n" +
            "    TABLE Border =\r\n      Line: POLYLINE WITH (STRAIGHTS) VERTEX LKoord;\r\n    NO IDENT\r\n    END Border;\r\n  END Points.\r\nEND Test.\r\n\r\n" +
            "FORMAT FREE;\r\nCODE\r\n  BLANK = DEFAULT, UNDEFINED = DEFAULT, CONTINUE = DEFAULT;\r\n  TID = ANY;\r\nEND.\r\n";

        /// <summary>
        /// Three coordinates in all: the Fixpoint object's position, then the Border line's start
        /// point and line point, and GetCoordinates returns them in that order.
        /// </summary>
        internal const string Transfer =
            "SCNT\r\ntest data\r\n////\r\nMTID Test\r\nMODL Test\r\nTOPI Points\r\nTABL Fixpoint\r\nOBJE 1 A1 600000.123 200000.456\r\nETAB\r\n" +
            "TABL Border\r\nOBJE 2\r\nSTPT 600000.000 200000.000\r\nLIPT 600010.000 200010.000\r\nELIN\r\nETAB\r\nETOP\r\nEMOD\r\nENDE\r\n";

        /// <summary>
        /// Writes the file only when text is given, otherwise just returns the path; test.itf
        /// written here is read again in the de-DE block further down.
        /// </summary>
        static string Tmp(string name, string text = null)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            if (text != null) File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void TransferFileCoordinatesAreReadAndRewritten()
        {
            var ili = new ILI1File();
            ili.ParseFile(Tmp("test.ili", Model));
            Assert.Equal("Test", ili.GetTransferName());
            Model model = null; Topic topic = null; Table table = null;
            // The && chain runs left to right, so model and topic are filled before the lookups
            // that take them by ref.
            Assert.True(ili.GetModelByName("Test", ref model) && ili.GetTopicByName("Points", ref model, ref topic) && ili.GetTableByName("Border", ref topic, ref table));
            Assert.Equal("POLYLINE", table.GetGeomAttributeByType("POLYLINE").GetDomain().GetGeometry());

            var input = new ITF1File(Tmp("test.itf", Transfer), ref ili);
            Assert.Equal("Test", input.GetInterlisModelName(false));
            input.OpenFile(FileMode.Open, FileAccess.Read);
            input.ParseFile(false);
            input.CloseFile();
            bool limited;
            Point[] points = input.GetCoordinates(int.MaxValue, out limited);
            Assert.Equal(new[] { 600000.123, 600000.0, 600010.0 }, points.Select(p => p.E));

            var output = new ITF1File(Tmp("out.itf"), ref ili);
            output.OpenFile(FileMode.Create, FileAccess.Write);
            output.SetContents(input.GetContents());
            output.SetModelName("Test95");
            // Each point moves 2000000 east and 1000000 north, e.g. 600000.123 becomes
            // 2600000.123, and is written in the same order over the contents copied from the
            // input.
            output.SetCoordinates(points.Select(p => new Point(p.E + 2000000, p.N + 1000000, p.H)).ToArray());
            output.SaveFile();
            output.CloseFile();
            string text = File.ReadAllText(Tmp("out.itf"));
            Assert.Contains("MODL Test95\r\n", text);
            Assert.Contains("OBJE 1 A1 2600000.123 1200000.456\r\n", text);
            Assert.Contains("LIPT 2600010.000 1200010.000\r\n", text);

            // The six values are east, north and height of the lower bound, then of the upper
            // bound; the zero heights do not appear in the rewritten COORD2 line.
            Assert.Equal(0, ili.UpdateFile(Tmp("test95.ili"), "Test95", new double[] { 2480000, 1070000, 0, 2850000, 1310000, 0 }));
            string model95 = File.ReadAllText(Tmp("test95.ili"));
            Assert.Contains("COORD2 2480000.000 1070000.000 2850000.000 1310000.000;", model95);
            Assert.Contains("MODEL Test95", model95);

            // the same transfer on a machine whose culture writes a decimal comma
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes a decimal comma, yet the same values must be parsed and the OBJE line
            // written with a point, so reading and writing may not follow the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var de = new ITF1File(Tmp("test.itf"), ref ili);
                de.OpenFile(FileMode.Open, FileAccess.Read);
                de.ParseFile(false);
                de.CloseFile();
                Assert.Equal(new[] { 600000.123, 600000.0, 600010.0 }, de.GetCoordinates(int.MaxValue, out limited).Select(p => p.E));
                var deOut = new ITF1File(Tmp("out_de.itf"), ref ili);
                deOut.OpenFile(FileMode.Create, FileAccess.Write);
                deOut.SetContents(de.GetContents());
                deOut.SetCoordinates(points.Select(p => new Point(p.E + 2000000, p.N + 1000000, p.H)).ToArray());
                deOut.SaveFile();
                deOut.CloseFile();
                Assert.Contains("OBJE 1 A1 2600000.123 1200000.456\r\n", File.ReadAllText(Tmp("out_de.itf")));
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave later code running
                // under de-DE.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TransferFilesAreSplitPerTableAndMergedBack()
        {
            // FileModelTopicTable names each part after the input file, model, topic and table,
            // one file per table, in the order the tables appear.
            string[] parts = ItfMergeSplit.Split(new[] { Tmp("split.itf", Transfer) }, Path.Combine(Path.GetTempPath(), "itfsplit"), ItfMergeSplit.NamingRule.FileModelTopicTable, true);
            Assert.Equal(new[] { "split_Test_Points_Fixpoint.itf", "split_Test_Points_Border.itf" }, parts.Select(Path.GetFileName));
            Assert.DoesNotContain("Border", File.ReadAllText(parts[0]));
            ItfMergeSplit.Merge(parts, Tmp("merged.itf"));
            // Merging the parts gives back the original text character for character, headers and
            // end markers included.
            Assert.Equal(Transfer, File.ReadAllText(Tmp("merged.itf")));
        }

        [Fact]
        public void ModelNameRulesAreAddedFoundAndDeleted()
        {
            string rules = Tmp("ilimodelnames.xml");
            File.Delete(rules);
            ILITransformationRule.SetRulesFilePath(new[] { rules, Tmp("nolocal.xml") });
            Assert.True(ILITransformationRule.AddModelRule(new ILITransformationRule("test", "Test", "Test95", "", "test95.ili", "de", false, rules, "reframe"), true));
            var rule = ILITransformationRule.GetModelRules("reframe").Single(r => r.NameInput == "Test");
            // The bare output name test95.ili comes back as a full path in the temp directory that
            // holds the rules file.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "test95.ili"), rule.FileOutput);
            Assert.True(ILITransformationRule.DeleteModelRule("Test", "Test95", rules, "reframe", false));
            // Deleting the one added rule leaves no reframe rule.
            Assert.Empty(ILITransformationRule.GetModelRules("reframe"));
        }
    }
}
