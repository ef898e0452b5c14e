/*
 * Exercises the TRANSINT library and its GeoSuite transformers from end to end. The tests cover
 * Helmert fits against known parameters and scattered-data interpolators on a linear field. They
 * write grid files, merge them and interpolate through them, read a triangle network from text and
 * use it both ways, and run whole jobs that queue points or grid nodes and then write results.
 * Test files go to a fresh folder under the temp path, which finally removes. Settings whose
 * properties have non-public setters are filled by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.transint.transformation;
using Xunit;

namespace GeoSuite.Tests
{
    public class TransintLibTests
    {
        /// <summary>
        /// These reference points are given to every Helmert as its local and global origins.
        /// </summary>
        private static readonly double[] Local0 = { 600000, 200000 }, Global0 = { 2600000, 1200000 };

        /// <summary>
        /// Returns the four corners of a 5000 by 4000 m rectangle and two points inside it, all
        /// offset by Local0.
        /// </summary>
        private static List<double[]> Square()
        {
            var points = new List<double[]>();
            foreach (double[] d in new[] { new[] { 0.0, 0 }, new[] { 5000.0, 0 }, new[] { 0.0, 4000 }, new[] { 5000.0, 4000 }, new[] { 2000.0, 3000 }, new[] { 4000.0, 1000 } })
                points.Add(new[] { Local0[0] + d[0], Local0[1] + d[1] });
            return points;
        }

        private static List<double[]> Apply(Helmert h, List<double[]> points)
        {
            // Helmert.Apply maps one E/N pair, and the output list keeps the order of the input.
            return points.ConvertAll(p => { double e, n; h.Apply(p[0], p[1], out e, out n); return new[] { e, n }; });
        }

        [Fact]
        public void HelmertFitRecoversKnownParametersAndDownweightsOutlier()
        {
            var local = Square();
            // The points made with this reference transformation carry no noise, so the fit must
            // return these parameters to the stated precision.
            var truth = new Helmert(4, Local0, Global0, new[] { 1.5, -2.0 }, new[] { 0.01, 0 }, new[] { 25.0, 0 });
            var global = Apply(truth, local);
            var fit = new Helmert(4, Local0, Global0);
            // All six points get equal weights. The last argument is 0 here and 2.0 in the robust
            // fit below.
            fit.Fit(local, global, new double[] { 1e4, 1e4, 1e4, 1e4, 1e4, 1e4 }, 0);
            Assert.Equal(1.5, fit.Translations[0], 6);
            Assert.Equal(-2.0, fit.Translations[1], 6);
            Assert.Equal(0.01, fit.Rotations[0], 8);
            Assert.Equal(25.0, fit.Scales[0], 4);

            // affine: two rotations and scales; robust: the 0.5 m blunder loses most of its weight
            truth = new Helmert(6, Local0, Global0, new[] { 1.0, 2.0 }, new[] { 0.5, 0.7 }, new[] { 10.0, -20.0 });
            global = Apply(truth, local);
            // Point 4, at (602000, 203000) in local terms, gets a 0.5 m error in E only.
            global[4][0] += 0.5;
            fit = new Helmert(6, Local0, Global0);
            fit.Fit(local, global, new double[] { 1e4, 1e4, 1e4, 1e4, 1e4, 1e4 }, 2.0);
            // The blunder ends with a factor below 0.1, while the five clean points keep exactly
            // 1. The fit still recovers the second rotation to three decimals.
            Assert.True(fit.RobustFactors[4] < 0.1);
            Assert.All(new[] { 0, 1, 2, 3, 5 }, i => Assert.Equal(1.0, fit.RobustFactors[i]));
            Assert.Equal(0.7, fit.Rotations[1], 3);
        }

        [Fact]
        public void InterpolationMethodsReproduceSupportValuesAndFields()
        {
            // a linear residual field: dE = 1e-5 x, dN = -2e-5 y
            var positions = new List<double[]> { new[] { 0.0, 0 }, new[] { 100.0, 0 }, new[] { 0.0, 100 }, new[] { 100.0, 100 }, new[] { 40.0, 60 }, new[] { 70.0, 20 }, new[] { 20.0, 30 } };
            // At the seven support points the field gives dE from 0 to 1e-3 and dN from 0 to
            // −2e-3.
            var values = positions.ConvertAll(p => new[] { 1e-5 * p[0], -2e-5 * p[1] });
            Interpolation[] methods = {
                new WeightedMean(positions, values, 2, 0, 0, 0),
                new WeightedMean(positions, values, 2, 50, 20, 2),
                new Shepard(positions, values, -1, 0, 0, 200),
                new Shepard(positions, values, 1, 0, 0, 0),
                new Shepard(positions, values, 3, 6, 0, 0) };
            // Each method must return a support value unchanged at its own point and stay within a
            // band elsewhere. At (55,45) the true dE is 5.5e-4, inside the band from 2e-4 to 8e-4.
            foreach (Interpolation method in methods)
            {
                Assert.Equal(values[4], method.Correction(40, 60));
                double[] c = method.Correction(55, 45);
                Assert.InRange(c[0], 1e-5 * 20, 1e-5 * 80);
            }
            // the linear nodal function reproduces a linear field exactly
            Assert.Equal(-2e-5 * 45, methods[3].Correction(55, 45)[1], 10);
            // within the radius only the two nearest points count (equal distances: their mean)
            Assert.Equal((values[4][1] + values[6][1]) / 2, methods[1].Correction(30, 45)[1], 10);
        }

        [Fact]
        public void GridRoundTripThroughGeosuiteGridFile()
        {
            // A unique folder for each run keeps repeated or parallel runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "transint-grid-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // cubic in E, quadratic in N: the bicubic function is exact, bilinear is not
                Func<double, double, double[]> field = (e, n) => new[] { 1e-9 * e * e * e, 1e-6 * n * n };
                var corrections = new List<double[]>();
                // Nodes are added row by row with increasing N: six columns by five rows, 100 m
                // apart.
                for (int r = 0; r <= 4; r++)
                    for (int c = 0; c <= 5; c++)
                        corrections.Add(field(c * 100.0, r * 100.0));
                // The perimeter ends at E 450. Read back from the merged file, the item's upper
                // right corner is 500,400, the position of the last of its six columns.
                var item = new InterpolationGridItem("fine", "test", new[] { 0.0, 0, 450, 400 }, 100, 0, 2, ref corrections);
                string fine = Path.Combine(dir, "fine.gsg");
                item.WriteToFile(fine, 1);

                corrections = new List<double[]>();
                // Nine constant nodes with values (1, 2) cover 0..2000 on both axes at a spacing
                // of 1000 m.
                for (int k = 0; k < 9; k++) corrections.Add(new[] { 1.0, 2.0 });
                string coarse = Path.Combine(dir, "coarse.gsg");
                // This item passes 1 where the fine one passed 0, and the merged set then reports
                // InterpolationFunction.Various.
                new InterpolationGridItem("coarse", "", new[] { 0.0, 0, 2000, 2000 }, 1000, 1, 2, ref corrections).WriteToFile(coarse, 1);

                var set = new InterpolationGridSet("merged", "two grids");
                foreach (string file in new[] { fine, coarse })
                {
                    var read = new InterpolationGridItem();
                    read.ReadFromFile(file);
                    // Each file is read into a fresh item before it joins the set, and the first
                    // sub-item keeps the fine file's name.
                    set.AddGridItem(ref read);
                }
                string merged = Path.Combine(dir, "merged.gsg");
                set.WriteToGeosuiteGrid(merged);

                var back = new InterpolationGridSet();
                back.ReadFromBinaryFile(merged);
                Assert.Equal(2, back.SubItemsCount);
                Assert.Equal(fine, back.GetSubItem(0).FileName);
                Assert.Equal(new[] { 500.0, 400 }, back.GetSubItem(0).UpperRightCorner);
                Assert.Equal(InterpolationGridSet.InterpolationFunction.Various, back.InterpolFunction);
                // The merged set file is not a single grid file, so reading it as an item fails
                // with FileLoadException.
                Assert.Throws<FileLoadException>(() => new InterpolationGridItem().ReadFromFile(merged));

                var dll = new dortavel.geodesy.dll.Transint();
                // Bicubic is used with 5 and 6, which come back as the deltas for a point outside
                // every grid.
                dll.CreateGridInterpolation(merged, dortavel.geodesy.dll.GridInterpolationFunction.Bicubic, 5, 6);
                double x = 250, y = 150;
                double[] deltas;
                dll.InterpolatePoint(ref x, ref y, out deltas);
                Assert.Null(deltas);
                // Inside the fine grid, deltas stays null and x and y change in place. The field
                // at (250,150) is 0.015625 and 0.0225, and the bicubic function reproduces it
                // exactly.
                Assert.Equal(250 + field(250, 150)[0], x, 9);
                Assert.Equal(150 + field(250, 150)[1], y, 9);
                x = 1500; y = 1500;   // only the coarse grid covers it
                dll.InterpolatePoint(ref x, ref y, out deltas);
                // (1500,1500) lies outside the fine grid's 0..500 by 0..400, so the coarse shift
                // (1, 2) applies.
                Assert.Equal(new[] { 1501.0, 1502 }, new[] { x, y });
                x = 5000;             // outside both: the translation for points outside
                // y is still 1502 from the previous call, so only x moves outside.
                dll.InterpolatePoint(ref x, ref y, out deltas);
                Assert.Equal(new[] { 5.0, 6 }, deltas);
                dll.CreateGridInterpolation(merged, dortavel.geodesy.dll.GridInterpolationFunction.Bilinear);
                // Created again without the outside values, the same point throws instead.
                Assert.Throws<ArgumentOutOfRangeException>(() => dll.InterpolatePoint(ref x, ref y, out deltas));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FineltraNetworkTransformsAffinelyPerTriangleBothWays()
        {
            string dir = Path.Combine(Path.GetTempPath(), "transint-fineltra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // two triangles over a square; system 2 = system 1 + (2000000, 1000000) and A moved by 1 m east
                string[] corners = { "A", "B", "C", "D" };
                // A, B, C and D are the corners of a 10 km square, counter-clockwise from the
                // south-west.
                double[][] pts = { new[] { 600000.0, 200000 }, new[] { 610000.0, 200000 }, new[] { 610000.0, 210000 }, new[] { 600000.0, 210000 } };
                // The file has a title, a description and the triangle keyword, then triangles
                // given by corner names in 14-character columns. -999 closes each block, and each
                // $$PK block lists the corners in one system.
                var lines = new List<string> { "Test network", "two triangles", "DREIECKSVERMASCHUNGSDEFINITION",
                    "T1     " + "A".PadRight(14) + " " + "B".PadRight(14) + " " + "C".PadRight(14),
                    "T2     " + "A".PadRight(14) + " " + "C".PadRight(14) + " " + "D".PadRight(14), "-999", "$$PK LV03" };
                for (int i = 0; i < 4; i++) lines.Add(corners[i].PadRight(15) + pts[i][0].ToString("0.000").PadLeft(12) + pts[i][1].ToString("0.000").PadLeft(12));
                lines.Add("-999");
                lines.Add("$$PK LV95");
                // The second system adds 2000000/1000000 to every corner and one more metre to A's
                // E.
                for (int i = 0; i < 4; i++) lines.Add(corners[i].PadRight(15) + (pts[i][0] + 2000000 + (i == 0 ? 1 : 0)).ToString("0.000").PadLeft(12) + (pts[i][1] + 1000000).ToString("0.000").PadLeft(12));
                string file = Path.Combine(dir, "net.txt");
                File.WriteAllLines(file, lines);

                var dataset = new FineltraDataset();
                string error;
                dataset.ReadFromFile(file, out error);
                Assert.Null(error);
                Assert.Equal("LV03", dataset.InputSystemName);
                Assert.Equal(2, dataset.GetTriangles().Length);
                // Reading the text file also writes net.bin next to it.
                Assert.True(File.Exists(Path.Combine(dir, "net.bin")));

                var dll = new dortavel.geodesy.dll.Transint();
                dll.CreateTriangularNetworkInterpolation(Path.Combine(dir, "net.bin"), true, 0);
                // Relative to A, (8000,1000) in triangle A-B-C has weights 0.2 for A, 0.7 for B
                // and 0.1 for C. A's extra metre therefore adds 0.2 to E.
                double x = 608000, y = 201000;   // in T1, weight of A = 0.2
                double[] deltas;
                dll.InterpolatePoint(ref x, ref y, out deltas);
                Assert.Equal(2608000.2, x, 6);
                Assert.Equal(1201000.0, y, 6);
                // Loaded from the text file with false, the network is used the other way and
                // takes the result back to its start.
                dll.CreateTriangularNetworkInterpolation(file, false, 0);
                dll.InterpolatePoint(ref x, ref y, out deltas);
                Assert.Equal(608000.0, x, 6);
                Assert.Equal(201000.0, y, 6);
                x = 590000;
                // x = 590000 lies west of every triangle.
                Assert.Throws<ArgumentOutOfRangeException>(() => dll.InterpolatePoint(ref x, ref y, out deltas));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    
        [Fact]
        public void TransintTransformerComputesQueuedPointsWithHelmertAndTransintInterpolation()
        {
            string dir = Path.Combine(Path.GetTempPath(), "transint-job-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // support points in KOO columns; the global ones carry a 4-parameter Helmert and one 2 cm residual
                var local = Square();
                var truth = new Helmert(4, Local0, Global0, new[] { 1.5, -2.0 }, new[] { 0.01, 0 }, new[] { 25.0, 0 });
                var global = Apply(truth, local);
                global[4][0] += 0.02;
                var localLines = new List<string>();
                var globalLines = new List<string>();
                for (int i = 0; i < local.Count; i++)
                {
                    // KOO rows hold the name padded to 10, then 22 blanks, then E and N in
                    // 12-character columns with four decimals.
                    localLines.Add(("P" + i).PadRight(10) + new string(' ', 22) + local[i][0].ToString("0.0000").PadLeft(12) + local[i][1].ToString("0.0000").PadLeft(12));
                    globalLines.Add(("P" + i).PadRight(10) + new string(' ', 22) + global[i][0].ToString("0.0000").PadLeft(12) + global[i][1].ToString("0.0000").PadLeft(12));
                }
                File.WriteAllLines(Path.Combine(dir, "local.koo"), localLines);
                File.WriteAllLines(Path.Combine(dir, "global.koo"), globalLines);

                var settings = new TransintSettings { InputSupportPointsFile = Path.Combine(dir, "local.koo"), OutputSupportPointsFile = Path.Combine(dir, "global.koo"), DatasetName = "test" };
                settings.Transformation = new TransintSettings.TransintTransformation(true, 4, new double[2], new[] { 2.5, 0 }, false, null, null, null, new double[3], new double[3], true, true);
                object interpolation = new TransintSettings.TransintInterpolation();
                foreach (var value in new Dictionary<string, object> { { "Execute", true }, { "Method", "0" } })
                    interpolation.GetType().GetProperty(value.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(interpolation, value.Value);
                settings.Interpolation = (TransintSettings.TransintInterpolation)interpolation;

                var transformer = new TransintTransformer(settings);
                transformer.SetUILanguage("en");
                // The transformer is not on the fly: Execute with a point only queues it, and the
                // later call with a report path computes all queued points.
                Assert.False(transformer.IsOnTheFly());
                Point queued;
                // P4 carries a support point's name and local coordinates. Its index is 0, and the
                // next point's index is 1.
                transformer.Execute(new Point("P4", local[4][0], local[4][1]), 0, false, out queued);
                transformer.Execute(new Point("X", 601000.0, 201000.0, 432.1), 1, false, out queued);
                Point[] results;
                string report = Path.Combine(dir, "report.html");
                transformer.Execute(report, null, new object[] { "in.koo", "out.koo" }, false, out results);

                // Both queued points come back, in queue order.
                Assert.Equal(2, results.Length);
                Assert.Equal(global[4][0], results[0].E, 3);   // a support point takes its global coordinates
                Assert.Equal(global[4][1], results[0].N, 3);
                // The height of X passes through unchanged.
                Assert.Equal(432.1, results[1].H);
                double e, n;
                truth.Apply(601000, 201000, out e, out n);
                Assert.InRange(results[1].E - e, -0.001, 0.02);   // the 2 cm residual spreads partly
                // N carries no residual, so it matches the Helmert result to the millimetre.
                Assert.Equal(n, results[1].N, 3);
                // The HTML report lists the support point by name.
                Assert.Contains("P4", File.ReadAllText(report));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    

        [Fact]
        public void GridTransformerWritesTheGridOfATransintDataset()
        {
            string dir = Path.Combine(Path.GetTempPath(), "transint-gridjob-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // a fixed 2-parameter TRANSINT dataset: every node is shifted by (2000000.5, 1000000.25)
                var transint = new TransintSettings();
                transint.Transformation = new TransintSettings.TransintTransformation(true, 2, new double[2], new[] { 2.5, 0 }, true, new[] { 2000000.5, 1000000.25 }, null, null, new double[3], new double[3], false, false);
                var grid = new dortavel.geodesy.geosuite.transformer.grid.GridSettings();
                string output = Path.Combine(dir, "shift.gsg");
                // GridSettings has non-public setters. The perimeter 600000..602000 by
                // 200000..201000 at a 500 m cell size gives 5 columns by 3 rows of nodes.
                foreach (var value in new Dictionary<string, object> { { "Name", "shift" }, { "Description", "test" }, { "OutputFile", output }, { "OutputFormat", 1 },
                    { "TransformationSettings", transint }, { "Perimeter", new[] { 600000.0, 200000, 602000, 201000 } }, { "CellSize", 500.0 }, { "InterpolationFunction", 1 } })
                    grid.GetType().GetProperty(value.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid, value.Value);

                var transformer = new dortavel.geodesy.geosuite.transformer.grid.GridTransformer(grid);
                new TransintTransformer().SetUILanguage("en");
                Point node;
                for (int r = 0; r <= 2; r++)
                    for (int c = 0; c <= 4; c++)
                        transformer.Execute(new Point(r + "," + c, 600000.0 + c * 500, 200000.0 + r * 500, 0), r * 5 + c, false, out node);
                Point[] points;
                // The call with no report and no files ends the job and writes shift.gsg.
                transformer.Execute(null, null, null, false, out points);

                var set = new InterpolationGridSet();
                set.ReadFromBinaryFile(output);
                Assert.Equal("shift", set.GridName);
                Assert.Equal(new[] { 602000.0, 201000 }, set.UpperRightCorner);
                // InterpolationFunction 1 was stored as Bilinear.
                Assert.Equal(InterpolationGridSet.InterpolationFunction.Bilinear, set.InterpolFunction);
                var dll = new dortavel.geodesy.dll.Transint();
                dll.CreateGridInterpolation(output, dortavel.geodesy.dll.GridInterpolationFunction.Bilinear);
                double x = 601234, y = 200567;
                double[] deltas;
                dll.InterpolatePoint(ref x, ref y, out deltas);
                // Bilinear interpolation reproduces a constant shift exactly: 601234 + 2000000.5
                // and 200567 + 1000000.25.
                Assert.Equal(2601234.5, x, 6);
                Assert.Equal(1200567.25, y, 6);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
