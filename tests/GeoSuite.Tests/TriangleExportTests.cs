/*
 * Writes a two-triangle network to a text file and loads it into TRANSINT's ExportWindow by
 * setting the window's file box. The private shapefile export is then called for both frames. Each
 * returned file must exist, and the LV95 triangle layer is parsed back with ShpFile to check its
 * record count, shape type and bounding box.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.parsers.shp;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>TRANSINT's ExportWindow: the triangle network as shapefiles, written through the MapTools stand-in (libshp).</summary>
    public class TriangleExportTests
    {
        [Fact]
        public void ExportWritesTheTrianglesOfBothFramesAsShapefiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tinexport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string net = Path.Combine(dir, "net.txt");
            // Point rows hold the name padded to 15, then E and N in 12-character columns with
            // three decimals.
            Func<string, double, double, string> point = (name, e, n) => name.PadRight(15) + e.ToString("0.000").PadLeft(12) + n.ToString("0.000").PadLeft(12);
            // The triangle rows here put the corner names in 15-character columns with no
            // separator.
            File.WriteAllLines(net, new[] { "Test network", "two triangles", "DREIECKSVERMASCHUNGSDEFINITION",
                "T1     " + "A".PadRight(15) + "B".PadRight(15) + "C", "T2     " + "A".PadRight(15) + "C".PadRight(15) + "D", "-999",
                "$$PK LV03", point("A", 600000, 200000), point("B", 610000, 200000), point("C", 610000, 210000), point("D", 600000, 210000), "-999",
                "$$PK LV95", point("A", 2600000, 1200000), point("B", 2610000, 1200000), point("C", 2610000, 1210000), point("D", 2600000, 1210000) });

            string[] files;
            using (var window = new ExportWindow())
            {
                // typing the file name loads the network
                ((TextBox)typeof(ExportWindow).GetField("txtFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).Text = net;
                files = (string[])typeof(ExportWindow).GetMethod("ExportTinToShapefile", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(window, new object[] { Path.Combine(dir, "tin.shp"), true, true });
            }
            // Twelve paths come back, and each must exist on disk.
            Assert.Equal(12, files.Length);
            Assert.All(files, f => Assert.True(File.Exists(f), f));
            var triangles = new ShpFile(Path.Combine(dir, "tin_lv95_triangle.shp"));
            Assert.Equal(0, triangles.ParseFile(false));
            Assert.Equal(2, triangles.Records.Count);
            Assert.Equal(5, triangles.Header.shapeType);
            // The LV95 corners span 2600000..2610000 by 1200000..1210000, and the header's xmin
            // and ymax match them.
            Assert.Equal(2600000, triangles.Header.xmin);
            Assert.Equal(1210000, triangles.Header.ymax);
            Directory.Delete(dir, true);
        }
    }
}
