/*
 * Builds small GeoPackage files in the temp folder with raw SQLite. It checks that GeoPackage
 * reads their geometry blobs, writes shifted coordinates back, and checks a file's requirements.
 * Blob writes each geometry byte by byte, so the tests fix byte order, WKB type codes and nested
 * parts themselves. CreateGeoPackage stores two such blobs in table pts, together with a
 * geometry-columns row and an update trigger. The tests then get the table, column and key from
 * GetGeometryColumns and GetPrimaryKeyColumn and pass them on to GetGeometries and SetGeometries.
 */
using System;
using System.IO;
using System.Linq;
using dortavel.geodesy.parsers.geopackage;
using dortavel.geodesy.parsers.geopackage.Geometry;
using Mono.Data.Sqlite;
using Xunit;

namespace GeoSuite.Tests
{
    public class GeoPackageTests
    {
        // GeoPackage blob: "GP", version, flags (bit 0 = little-endian, no envelope), srs id, then ISO WKB
        static byte[] Blob(bool bigEndian, uint type, params object[] values)
        {
            var ms = new MemoryStream();
            // BitConverter gives host byte order, so reversing gives big-endian on a little-endian
            // host; the srs id, the type and every value pass through here, but bytes sent with
            // WriteByte do not.
            Action<byte[]> put = b => { if (bigEndian) Array.Reverse(b); ms.Write(b, 0, b.Length); };
            // The flags byte and the WKB byte-order byte written below are both taken from
            // bigEndian, so a blob's header and its outer geometry always agree.
            ms.Write(new byte[] { 0x47, 0x50, 0, (byte)(bigEndian ? 0 : 1) }, 0, 4);
            // The srs id takes four bytes, which makes the header eight bytes long; 2056 matches
            // the srs_id of the gpkg_geometry_columns row.
            put(BitConverter.GetBytes(2056));
            ms.WriteByte((byte)(bigEndian ? 0 : 1));
            put(BitConverter.GetBytes(type));
            // A boxed byte gives one byte (a nested part's byte order), an int gives four (a type
            // or a count), and anything else is cast to double; so counts must be int literals and
            // coordinates written as 0.0.
            foreach (var v in values)
                put(v is byte ? new[] { (byte)v } : v is int ? BitConverter.GetBytes((int)v) : BitConverter.GetBytes((double)v));
            return ms.ToArray();
        }

        internal static string CreateGeoPackage(string name, bool gp10)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            // File.Delete does nothing when the file is absent and otherwise drops a file left by
            // an earlier run, so each call starts from an empty database.
            File.Delete(file);
            using (var cn = new SqliteConnection("Data Source=" + file + ";version=3;"))
            {
                cn.Open();
                var cmd = cn.CreateCommand();
                cmd.CommandText = (gp10 ? "PRAGMA application_id=1196437808;" : "") +
                    "CREATE TABLE gpkg_geometry_columns (table_name TEXT, column_name TEXT, geometry_type_name TEXT, srs_id INTEGER, z TINYINT, m TINYINT);" +
                    "INSERT INTO gpkg_geometry_columns VALUES ('pts', 'geom', 'GEOMETRY', 2056, 2, 0);" +
                    "CREATE TABLE pts (fid INTEGER PRIMARY KEY, name TEXT, geom BLOB);" +
                    "CREATE TRIGGER pts_upd AFTER UPDATE OF geom ON pts BEGIN SELECT ST_IsEmpty(NEW.geom); END;";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO pts (fid, name, geom) VALUES (7, 'a', @a), (8, 'b', @b)";
                // Type 1001 with three doubles: a little-endian point with E 2600000, N 1200000
                // and a height of 500.
                cmd.Parameters.AddWithValue("@a", Blob(false, 1001, 2600000.0, 1200000.0, 500.0));
                // Type 3, big-endian: one ring (int 1) of four points (int 4), then the x,y pairs
                // (0,0), (1,0), (1,1), (0,0), with no Z, so the reader reports NaN.
                cmd.Parameters.AddWithValue("@b", Blob(true, 3, 1, 4, 0.0, 0.0, 1.0, 0.0, 1.0, 1.0, 0.0, 0.0));
                cmd.ExecuteNonQuery();
            }
            return file;
        }

        [Fact]
        public void ReadTransformAndWriteBackEveryGeometry()
        {
            string file = CreateGeoPackage("t.gpkg", true);
            // a compound curve of a circular arc and a line, each part with its own byte order and type
            using (var cn = new SqliteConnection("Data Source=" + file + ";version=3;"))
            {
                cn.Open();
                var cmd = new SqliteCommand("INSERT INTO pts (fid, name, geom) VALUES (9, 'c', @c)", cn);
                // Type 9 with two parts: type 8 with three points (0,0), (1,1), (2,0), and type 2
                // with two points (2,0), (3,0); their X values 0, 1, 2, 2, 3 become 10 to 13 after
                // the shift.
                cmd.Parameters.AddWithValue("@c", Blob(false, 9, 2, (byte)1, 8, 3, 0.0, 0.0, 1.0, 1.0, 2.0, 0.0, (byte)1, 2, 2, 2.0, 0.0, 3.0, 0.0));
                cmd.ExecuteNonQuery();
            }
            var gpkg = new GeoPackage(file, null);
            var column = gpkg.GetGeometryColumns().Single();
            Assert.Equal("pts", column.TableName);
            var pk = gpkg.GetPrimaryKeyColumn(column.TableName);
            Assert.Equal("fid", pk.ColumnName);

            var geometries = gpkg.GetGeometries(column.TableName, column.ColumnName, pk);
            Assert.IsType<Point>(geometries[0]);
            Assert.Equal(500.0, geometries[0].GetCoordinates()[0].Z);
            Assert.IsType<Polygon>(geometries[1]);      // big-endian blob
            Assert.Equal(new[] { 0.0, 1.0, 1.0, 0.0 }, geometries[1].GetCoordinates().Select(c => c.X));
            Assert.True(double.IsNaN(geometries[1].GetCoordinates()[0].Z));

            foreach (var g in geometries)
                g.SetCoordinates(g.GetCoordinates().Select(c => new Coordinate(c.X + 10, c.Y + 20, c.Z)).ToArray());
            // the AFTER UPDATE trigger calls a function this connection lacks: it is dropped and made again
            gpkg.SetGeometries(column.TableName, column.ColumnName, pk.ColumnName, geometries, true);

            var back = gpkg.GetGeometries(column.TableName, column.ColumnName, pk);
            // ObjectId holds the fid as a long, and the rows come back in key order.
            Assert.Equal(new object[] { 7L, 8L, 9L }, back.Select(g => g.ObjectId));
            Assert.Equal(2600010.0, back[0].GetCoordinates()[0].X);
            Assert.Equal(1200020.0, back[0].GetCoordinates()[0].Y);
            // Writing back keeps the big-endian order of the blob that was read.
            Assert.True(back[1].GpkgBinaryHeader.BigEndian);
            Assert.Equal(new[] { 20.0, 20.0, 21.0, 20.0 }, back[1].GetCoordinates().Select(c => c.Y));
            Assert.IsType<CircularString>(back[2].GetGeometries()[0]);
            Assert.Equal(new[] { 10.0, 11.0, 12.0, 12.0, 13.0 }, back[2].GetCoordinates().Select(c => c.X));
            using (var cn = new SqliteConnection(GeoPackage.CreateConnectionString(Path.Combine(Path.GetTempPath(), "t.gpkg"), null)))
            {
                cn.Open();
                // After SetGeometries exactly one trigger exists, so pts_upd was made again.
                Assert.Equal(1L, new SqliteCommand("SELECT count(*) FROM sqlite_master WHERE type='trigger'", cn).ExecuteScalar());
                // header 8 bytes + WKB polygon: 5 + ring count 4 + point count 4 + 4 points of 16
                Assert.Equal(85L, new SqliteCommand("SELECT length(geom) FROM pts WHERE fid = 8", cn).ExecuteScalar());
            }
        }

        [Fact]
        public void PointTableIsRead()
        {
            // a column declared POINT, the standard's type name: the reader gives it as an Int64
            string file = CreateGeoPackage("pt.gpkg", true);
            using (var cn = new SqliteConnection("Data Source=" + file + ";version=3;"))
            {
                cn.Open();
                // Copies fid 7's point blob into a column whose declared type is POINT.
                new SqliteCommand("CREATE TABLE p (fid INTEGER PRIMARY KEY, geom POINT); INSERT INTO p SELECT fid, geom FROM pts WHERE fid = 7", cn).ExecuteNonQuery();
            }
            var gpkg = new GeoPackage(file, null);
            Assert.Equal(2600000.0, gpkg.GetGeometries("p", "geom", gpkg.GetPrimaryKeyColumn("p")).Single().GetCoordinates()[0].X);
        }

        [Fact]
        public void CheckRequirementsWantsApplicationIdAndExtension()
        {
            GeoPackage.CheckRequirements(CreateGeoPackage("ok.gpkg", true));
            Assert.Throws<GeoPackageException>(() => GeoPackage.CheckRequirements(CreateGeoPackage("noid.gpkg", false)));
            // With the application id but a .sqlite extension, the file is refused as well.
            Assert.Throws<GeoPackageException>(() => GeoPackage.CheckRequirements(CreateGeoPackage("ok.sqlite", true)));
        }
    }
}
