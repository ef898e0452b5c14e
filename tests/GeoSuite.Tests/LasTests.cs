/*
 * Builds a small LAS file byte by byte, reads it through LasFile, writes it again with new
 * offsets, scales and GeoKeys, and reads the result back. Both reading and writing follow the file
 * order: header, variable length records, point records until null, then the trailing bytes. A
 * second test checks the WKT and GeoKey helpers for given EPSG codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.parsers.las;
using Xunit;

namespace GeoSuite.Tests
{
    public class LasTests
    {
        // LAS 1.2, point layout 1 stored in 30-byte records (2 extra bytes), a GeoKey directory
        // naming LV03 (21781), two points, and 3 bytes after the points.
        internal static string WriteLasFile(string name)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            using (var w = new BinaryWriter(File.Create(file)))
            {
                w.Write(Encoding.ASCII.GetBytes("LASF")); w.Write(new byte[20]);
                w.Write((byte)1); w.Write((byte)2); w.Write(new byte[68]);
                w.Write((ushort)227); w.Write(227u + 54 + 16); w.Write(1u); w.Write((byte)1); w.Write((ushort)30);
                w.Write(2u); w.Write(new byte[20]);
                foreach (double d in new double[] { 0.01, 0.01, 0.01, 600000, 200000, 0, 600001, 600000, 200002, 200000, 501, 500 }) w.Write(d);
                w.Write((ushort)0); w.Write(Encoding.ASCII.GetBytes("LASF_Projection".PadRight(16, '\0')));
                w.Write((ushort)34735); w.Write((ushort)16); w.Write(new byte[32]);
                foreach (ushort u in new ushort[] { 1, 1, 0, 1, 3072, 0, 1, 21781 }) w.Write(u);
                for (int i = 0; i < 2; i++)
                {
                    // Each record is three int coordinates, 8 attribute bytes, a double time and
                    // two extra bytes, 12 + 8 + 8 + 2 = 30; the extra bytes are 7 and 8 + i.
                    w.Write(100 * i); w.Write(200 * i); w.Write(50000 + i);
                    w.Write(new byte[8]); w.Write(1.5 * i); w.Write((byte)7); w.Write((byte)(8 + i));
                }
                // Three bytes after the last point, which
                // ReadExtendedVariableLengthRecordsAndWaveformData returns as the tail.
                w.Write(Encoding.ASCII.GetBytes("END"));
            }
            return file;
        }

        [Fact]
        public void LasFileIsReadAndWrittenWithNewScaleOffsetAndGeoKeys()
        {
            var input = new LasFile(WriteLasFile("in.las"));
            input.OpenFile(FileMode.Open);
            LasFile.LasHeader header = input.ReadHeader();
            Assert.Equal(2UL, header.NumberOfPointRecords);
            List<byte> remain;
            var vlrs = input.ReadVariableLengthRecords(ref header, out remain);
            var points = new[] { input.ReadNextPointDataRecord(header.pointDataRecordFormat), input.ReadNextPointDataRecord(header.pointDataRecordFormat) };
            // After NumberOfPointRecords points, a further read returns null.
            Assert.Null(input.ReadNextPointDataRecord(header.pointDataRecordFormat));
            List<byte> tail = input.ReadExtendedVariableLengthRecordsAndWaveformData();
            input.CloseFile();
            // Coordinates come back as the raw integers: the second point's X 100 times 0.01 plus
            // the 600000 offset gives 600001.
            Assert.Equal(600001.0, points[1].GetCoordinates().E * header.xScaleFactor + header.xOffset, 6);

            // LV95 output: new offsets and scale, GeoKeys for 2056, as AsprsLasFile does
            var vlr = vlrs[0];
            ushort[] keys = LasFile.GetGeoKeyDirectoryTag(2056);
            vlr.SetData(keys.SelectMany(BitConverter.GetBytes).ToArray());
            vlrs[0] = vlr;
            // The old key data was 8 ushorts, 16 bytes, so the point data start moves by the byte
            // length of the new keys minus 16.
            header.offsetToPointData += (uint)(keys.Length * 2 - 16);
            header.xOffset = 2600000; header.yOffset = 1200000; header.xScaleFactor = header.yScaleFactor = header.zScaleFactor = 0.001;
            // The raw values are multiplied by 10 to match the tenfold finer scale; with the new
            // offset the second X becomes 1000 × 0.001 + 2600000 = 2600001, i.e. 600001 shifted by
            // 2000000.
            foreach (var p in points)
            {
                Point c = p.GetCoordinates();
                p.SetCoordinates(new Point(c.E * 10, c.N * 10, c.H * 10));
            }
            var output = new LasFile(Path.Combine(Path.GetTempPath(), "out.las"));
            output.OpenFile(FileMode.Create);
            output.WriteHeader(header);
            output.WriteVariableLengthRecords(ref vlrs, ref remain);
            foreach (var p in points) output.WritePointDataRecord(p);
            output.WriteExtendedVariableLengthRecordsAndWaveformData(ref tail);
            output.CloseFile();

            var back = new LasFile(Path.Combine(Path.GetTempPath(), "out.las"));
            back.OpenFile(FileMode.Open);
            LasFile.LasHeader h2 = back.ReadHeader();
            Assert.Equal(2600000.0, h2.xOffset);
            Assert.Equal(0.001, h2.zScaleFactor);
            var vlrs2 = back.ReadVariableLengthRecords(ref h2, out remain);
            Assert.Contains((ushort)2056, Enumerable.Range(0, vlrs2[0].data.Length / 2).Select(i => BitConverter.ToUInt16(vlrs2[0].data, 2 * i)));
            back.ReadNextPointDataRecord(h2.pointDataRecordFormat);
            Point second = back.ReadNextPointDataRecord(h2.pointDataRecordFormat).GetCoordinates();
            // The raw values read back as written, e.g. Z 50001 × 10 = 500010, which is 500.01 at
            // the 0.001 scale.
            Assert.Equal(new[] { 1000.0, 2000.0, 500010.0 }, new[] { second.E, second.N, second.H });
            Assert.Equal("END", Encoding.ASCII.GetString(back.ReadExtendedVariableLengthRecordsAndWaveformData().ToArray()));
            back.CloseFile();
            byte[] bytes = File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "out.las"));
            // The file ends with the second point's extra bytes 7 and 9 followed by the three tail
            // bytes, so they sit five and four bytes from the end.
            Assert.Equal(new byte[] { 7, 9 }, bytes.Skip(bytes.Length - 5).Take(2));   // extra bytes of the second point
        }

        [Fact]
        public void OgcWktNamesTheOutputSystem()
        {
            // The WKT for 2056 carries the 2600000 false easting, and the one for 25832 names its
            // EPSG authority.
            Assert.Contains("PARAMETER[\"false_easting\",2600000]", LasFile.GetOgcWkt(2056));
            Assert.Contains("AUTHORITY[\"EPSG\",\"25832\"]]", LasFile.GetOgcWkt(25832));
            // An unknown code such as -1 yields no GeoKey array.
            Assert.Null(LasFile.GetGeoKeyDirectoryTag(-1));
        }
    }
}
