/*
 * Feeds hand-made points into DataExtractor one at a time and checks which ones it keeps, under
 * which keys and in what order. The first test varies only the dimension; the second combines
 * three filters.
 */
using System.Collections;
using dortavel.geodesy.geosuite.transformer;
using Xunit;

namespace GeoSuite.Tests
{
    public class DataExtractorTests
    {
        /// <summary>
        /// Execute takes the point by ref, so the helper passes its own parameter copy; the last
        /// argument is always null here.
        /// </summary>
        private static void Feed(DataExtractor extractor, Point point, int id, string name)
        {
            extractor.Execute(ref point, id, name, null);
        }

        [Fact]
        public void ExtractsPointsByDimensionAndKeepsDuplicates()
        {
            var extractor = new DataExtractor(3);
            Feed(extractor, new Point("A", 2600000.0, 1200000.0, 500.0), 0, "A");
            Feed(extractor, new Point("H1", 412.5), 1, "H1");
            Feed(extractor, new Point("A", 2600010.0, 1200010.0), 2, "A");
            // A point with no name and no coordinates is not extracted: it appears neither in the
            // names nor in ExtractionOrder.
            Feed(extractor, new Point(), 3, "empty");

            // A height-only point keeps empty planimetry, a repeated name gets a suffixed key
            Assert.Equal(new[] { "A", "H1" }, extractor.GetExtractedPointsNames());
            Assert.Equal(new[] { 2600000.0, 1200000.0, 500.0 }, extractor.GetExtractedPointById("A"));
            Assert.Equal(new[] { 0.0, 0.0, 412.5 }, extractor.GetExtractedPointById("H1"));
            // The second A is stored under the key A_1 with its missing height read as 0.0, yet
            // GetExtractedPointsNames lists A only once while ExtractionOrder repeats it.
            Assert.Equal(new[] { 2600010.0, 1200010.0, 0.0 }, extractor.GetExtractedPointById("A_1"));
            Assert.Equal(new object[] { "A", "H1", "A" }, extractor.ExtractionOrder.ToArray());

            // Planimetric extraction skips height-only points and drops the height
            var planar = new DataExtractor((int)Dimension.Position_2D);
            Feed(planar, new Point("H1", 412.5), 0, "H1");
            Feed(planar, new Point("B", 2600000.0, 1200000.0, 500.0), 1, "B");
            Assert.Equal(new[] { "B" }, planar.GetExtractedPointsNames());
            Assert.Equal(new[] { 2600000.0, 1200000.0, 0.0 }, planar.GetExtractedPointById("B"));
        }

        [Fact]
        public void FiltersAreCombined()
        {
            var ids = new SortedList { { 1, "P1" }, { 2, "P2" }, { 4, "Q4" } };
            var extractor = new DataExtractor(3, new[] {
                new DataFilter(FilterType.ObjectId, ids),
                new DataFilter(FilterType.ObjectName, "^P"),
                new DataFilter(FilterType.Coordinates, new object[] { 2600000.0, 1200000.0, null, 2601000.0, 1201000.0, null }) });
            // Of these four, only P1 passes all three filters: P2's east 2602000 lies past the
            // 2601000 bound, P3's id 3 is not in the list, and Q4 fails the ^P pattern.
            Feed(extractor, new Point("P1", 2600500.0, 1200500.0), 1, "P1");
            Feed(extractor, new Point("P2", 2602000.0, 1200500.0), 2, "P2");
            Feed(extractor, new Point("P3", 2600500.0, 1200500.0), 3, "P3");
            Feed(extractor, new Point("Q4", 2600500.0, 1200500.0), 4, "Q4");
            // A 3D point is tested on H as well: a missing height bound rejects it
            Feed(extractor, new Point("P1", 2600500.0, 1200500.0, 400.0), 1, "P1");

            Assert.Equal(new[] { "P1" }, extractor.GetExtractedPointsNames());
            // A count of 1 shows that the rejected 3D copy of P1 was not added under a suffixed
            // key.
            Assert.Equal(1, extractor.ExtractedPoints.Count);
        }
    }
}
