/*
 * Checks the point-on-line calculation, which drops perpendicular feet from points onto a line
 * that may be turned and shifted. Also checks how a coordinates file is read into the extractors a
 * dialog offers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dortavel.geodesy.drawing;
using dortavel.geodesy.geosuite.topometric;
using dortavel.geodesy.geosuite.transformer;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>Calculation > Topometric > Point on line (021).</summary>
    public class TopometricTests
    {
        [Fact]
        public void PointsAreProjectedOnTheRotatedAndShiftedLine()
        {
            List<DrawLine> lines;
            Point[] feet = BaseCalculations.ProjectPointsOnLine(new Point("A", 0, 0), new Point("B", 100, 0), 0, 0, new[] { new Point("P", 50, 20), new Point("Q", 130, -5) }, out lines);
            // Q lies beyond B, yet its foot is at E 130, so the line is extended past its end
            // points.
            Assert.Equal(new[] { 50.0, 0.0, 130.0, 0.0 }, new[] { feet[0].E, feet[0].N, feet[1].E, feet[1].N }.Select(v => System.Math.Round(v, 6)));
            Assert.Equal(20.0, BaseCalculations.GetDistance(feet[0], new Point("P", 50, 20)), 6);
            // the line turned by 100 gon about A (to the south), then shifted 10 m to its right (west)
            feet = BaseCalculations.ProjectPointsOnLine(new Point("A", 0, 0), new Point("B", 100, 0), 100, 10, new[] { new Point("P", 50, -20) }, out lines);
            Assert.Equal(new[] { -10.0, -20.0 }, new[] { feet[0].E, feet[0].N }.Select(v => System.Math.Round(v, 6)));
        }

        [Fact]
        public void PointsOfTheCoordinatesFileAreOffered()
        {
            string file = Path.Combine(Path.GetTempPath(), "topo_points.csv");
            File.WriteAllText(file, "A;600000.000;200000.000;500.000\r\nB;600100.000;200000.000;501.000\r\n");
            List<DataExtractor> extractors = null;
            FileProcessor processor = null;
            // extractors and processor start as null and are filled through ref.
            Assert.True(ProjPointOnLine.ReadCoordinatesFile(file, ref extractors, ref processor));
            Assert.Equal(2, extractors[0].ExtractionOrder.Count);
            // a file that can't be read leaves nothing to choose (the dialog's lists stay empty)
            ProjPointOnLine.ReadCoordinatesFile(Path.Combine(Path.GetTempPath(), "no_such_points.csv"), ref extractors, ref processor);
            Assert.Empty(extractors[0].ExtractionOrder);
        }
    }
}
