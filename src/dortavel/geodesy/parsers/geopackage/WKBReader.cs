/*
 * Decodes WKB bytes into geometry objects by recursive descent over one shared stream. Each
 * stream-level read takes the order byte, picks a reader for that order and reads the type code.
 * It then either reads counted coordinates or rings directly, or reads a member count and calls
 * itself once per member.
 */
using System;
using System.IO;
using System.Linq;
using dortavel.geodesy.parsers.geopackage.Geometry;

namespace dortavel.geodesy.parsers.geopackage
{
    /// <summary>
    /// Reads ISO WKB (2D and Z) into the geometry model; the counterpart of <see cref="WKBWriter"/>.
    /// Each geometry, nested ones included, is read in the byte order its own first byte names.
    /// </summary>
    public class WKBReader
    {
        /// <summary>
        /// Wraps the array in a stream that is disposed after the one geometry is read; any bytes
        /// after it are ignored.
        /// </summary>
        public Geometry.Geometry Read(byte[] wkb)
        {
            using (var stream = new MemoryStream(wkb))
                return Read(stream);
        }

        protected Geometry.Geometry Read(Stream stream)
        {
            // Byte 0 selects the BEBinaryReader; any other value falls back to the little-endian
            // BinaryReader.
            BinaryReader reader = (ByteOrder)stream.ReadByte() == ByteOrder.BigEndian ? new BEBinaryReader(stream) : new BinaryReader(stream);
            uint type = reader.ReadUInt32();
            // Codes above 1000 carry a third double per coordinate, and the remainder after % 1000
            // gives the base type; for example, 1002 becomes a LineString with Z.
            bool hasZ = type > 1000;
            switch ((WKBGeometryTypes)(type % 1000))
            {
                case WKBGeometryTypes.Point: return new Point(ReadCoordinate(reader, hasZ));
                case WKBGeometryTypes.LineString: return new LineString(ReadCoordinates(reader, hasZ));
                case WKBGeometryTypes.CircularString: return new CircularString(ReadCoordinates(reader, hasZ));
                case WKBGeometryTypes.Curve: return new Curve(ReadCoordinates(reader, hasZ));
                // The first ring is the shell and the rest are holes. With zero rings, the shell
                // is null and the hole array is empty.
                case WKBGeometryTypes.Polygon:
                    LinearRing[] rings = ReadRings(reader, hasZ);
                    return new Polygon(rings.FirstOrDefault(), rings.Skip(1).ToArray());
                case WKBGeometryTypes.Surface:
                    LinearRing[] surfaceRings = ReadRings(reader, hasZ);
                    return new Surface(surfaceRings.FirstOrDefault(), surfaceRings.Skip(1).ToArray());
                // Members are read as whole geometries and then cast, so a member of another type
                // throws InvalidCastException.
                case WKBGeometryTypes.MultiPoint: return new MultiPoint(ReadGeometries(stream, reader).Cast<Point>().ToArray());
                case WKBGeometryTypes.MultiLineString: return new MultiLineString(ReadGeometries(stream, reader).Cast<LineString>().ToArray());
                case WKBGeometryTypes.MultiPolygon: return new MultiPolygon(ReadGeometries(stream, reader).Cast<Polygon>().ToArray());
                case WKBGeometryTypes.GeometryCollection: return new GeometryCollection(ReadGeometries(stream, reader));
                case WKBGeometryTypes.CompoundCurve: return new CompoundCurve(ReadGeometries(stream, reader));
                case WKBGeometryTypes.CurvePolygon: return new CurvePolygon(ReadGeometries(stream, reader));
                case WKBGeometryTypes.MultiCurve: return new MultiCurve(ReadGeometries(stream, reader));
                case WKBGeometryTypes.MultiSurface: return new MultiSurface(ReadGeometries(stream, reader));
                // Reached for codes such as 0 or 1000, whose remainder names no type.
                default: throw new ArgumentException("Geometry type not recognized: " + type);
            }
        }

        private static Coordinate ReadCoordinate(BinaryReader reader, bool hasZ)
        {
            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            return hasZ ? new Coordinate(x, y, reader.ReadDouble()) : new Coordinate(x, y);
        }

        private static Coordinate[] ReadCoordinates(BinaryReader reader, bool hasZ)
        {
            var coordinates = new Coordinate[reader.ReadInt32()];
            for (int i = 0; i < coordinates.Length; i++)
                coordinates[i] = ReadCoordinate(reader, hasZ);
            return coordinates;
        }

        private static LinearRing[] ReadRings(BinaryReader reader, bool hasZ)
        {
            var rings = new LinearRing[reader.ReadInt32()];
            for (int i = 0; i < rings.Length; i++)
                rings[i] = new LinearRing(ReadCoordinates(reader, hasZ));
            return rings;
        }

        private Geometry.Geometry[] ReadGeometries(Stream stream, BinaryReader reader)
        {
            var geometries = new Geometry.Geometry[reader.ReadInt32()];
            // Recursing with the stream, not this reader, lets each member choose its own byte
            // order; the reader and the stream share the same position.
            for (int i = 0; i < geometries.Length; i++)
                geometries[i] = Read(stream);
            return geometries;
        }
    }
}
