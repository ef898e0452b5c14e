/*
 * Builds a polygon shapefile byte by byte, together with its .shx index and a .dbf attribute
 * table, then reads it with ShpFile, writes it back and converts it to KML. Header writes the
 * 100-byte header that the .shp and the .shx share. BigEndian serves the fields stored big-endian,
 * and WritePolygonShapefile lays out one record so that the rewritten copy can be compared byte
 * for byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using dortavel.geodesy.parsers.shp;
using Xunit;

namespace GeoSuite.Tests
{
    public class ShpTests
    {
        static void BigEndian(BinaryWriter w, int value) { var b = BitConverter.GetBytes(value); Array.Reverse(b); w.Write(b); }

        /// <summary>
        /// Lengths are counted in 16-bit words, so the 100-byte header counts as 50.
        /// </summary>
        static void Header(BinaryWriter w, int fileLengthWords, int shapeType)
        {
            BigEndian(w, 9994);
            for (int i = 0; i < 5; i++) w.Write(0);
            BigEndian(w, fileLengthWords);
            w.Write(1000);
            w.Write(shapeType);
            foreach (double d in new double[] { 0, 0, 10, 10, 0, 0, 0, 0 }) w.Write(d);
        }

        // A polygon with a hole (outer ring clockwise, hole counter-clockwise), its .shx and a .dbf with NAME and AREA
        internal static string WritePolygonShapefile(string name, double x0 = 0, double y0 = 0)
        {
            string shp = Path.Combine(Path.GetTempPath(), name + ".shp");
            // x0 is added to the even entries (E) and y0 to the odd entries (N).
            double[] xy = new double[] { 0, 0, 0, 10, 10, 10, 10, 0, 0, 0, 2, 2, 4, 2, 4, 4, 2, 4, 2, 2 }.Select((v, i) => v + (i % 2 == 0 ? x0 : y0)).ToArray();
            using (var w = new BinaryWriter(File.Create(shp)))
            {
                // The length is 50 words of header, 4 of record header and 106 of content. The
                // content is 4 bytes of type, 32 of box, 4 + 4 of counts, 2 part starts × 4 and 10
                // points × 16, which makes 212 bytes.
                Header(w, 50 + 4 + 106, 5);
                BigEndian(w, 1);
                BigEndian(w, 106);
                w.Write(5);
                foreach (double d in new double[] { 0, 0, 10, 10 }) w.Write(d);
                // The record has two parts over ten points, and the hole starts at point 5.
                w.Write(2); w.Write(10); w.Write(0); w.Write(5);
                foreach (double d in xy) w.Write(d);
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".shx"))))
            {
                Header(w, 54, 5);
                // The single index entry points to word offset 50, right after the header, and
                // repeats the 106-word length.
                BigEndian(w, 50);
                BigEndian(w, 106);
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".dbf"))))
            {
                // There is one record. The header length is 97 = 32 + 2 field descriptors × 32 + 1
                // terminator byte, and the record length is 19 = 1 deletion flag + 10 + 8.
                w.Write(new byte[] { 3, 124, 1, 1 }); w.Write(1); w.Write((short)97); w.Write((short)19); w.Write(new byte[20]);
                foreach (var field in new[] { new { Name = "NAME", Type = 'C', Width = 10, Dec = 0 }, new { Name = "AREA", Type = 'N', Width = 8, Dec = 2 } })
                {
                    var d = new byte[32];
                    Encoding.ASCII.GetBytes(field.Name).CopyTo(d, 0);
                    d[11] = (byte)field.Type; d[16] = (byte)field.Width; d[17] = (byte)field.Dec;
                    w.Write(d);
                }
                w.Write((byte)0x0D);
                // The row holds a blank deletion flag, NAME "Parcel 1" padded to 10 characters and
                // AREA "96.00" right-aligned in 8.
                w.Write(Encoding.ASCII.GetBytes(" Parcel 1     96.00"));
                w.Write((byte)0x1A);
            }
            return shp;
        }

        [Fact]
        public void ShapefileReadsWritesBackAndConvertsToKml()
        {
            string shp = WritePolygonShapefile("parcel");
            var file = new ShpFile(shp);
            Assert.Equal(0, file.ParseFile(true));
            string copy = Path.Combine(Path.GetTempPath(), "parcel_copy.shp");
            Assert.Equal(0, file.WriteFile(copy));
            // Byte equality shows that the writer reproduces every header field and length exactly
            // as they were read.
            Assert.Equal(File.ReadAllBytes(shp), File.ReadAllBytes(copy));

            string kml = Path.Combine(Path.GetTempPath(), "parcel.kml");
            Assert.Equal(0, file.WriteToKml(kml, "parcels"));
            string text = File.ReadAllText(kml);
            Assert.Contains("<name>Parcel 1</name>", text);
            Assert.Contains("AREA:&nbsp;&nbsp;</td><td>96.00", text);
            // There is exactly one Polygon element, so the hole is written as its innerBoundaryIs
            // and not as a second polygon.
            Assert.Single(text.Split(new[] { "<Polygon>" }, StringSplitOptions.None).Skip(1));
            Assert.Contains("<outerBoundaryIs><LinearRing><coordinates>\r\n0.000000,0.000000,0.000000\r\n0.000000,10.000000", text);
            Assert.Contains("<innerBoundaryIs><LinearRing><coordinates>\r\n2.000000,2.000000", text);
        }
    }
}
