/*
 * Names the WKB header values the reader decodes: the byte order byte that opens every geometry,
 * and the four-byte type code that follows it.
 */
namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// WKB byte-order byte: 0 big-endian (XDR), 1 little-endian (NDR).
    /// </summary>
    public enum ByteOrder : byte
    {
        BigEndian = 0,
        LittleEndian = 1
    }

    /// <summary>
    /// ISO WKB geometry type codes; the Z variants add 1000.
    /// </summary>
    public enum WKBGeometryTypes : uint
    {
        Point = 1,
        LineString = 2,
        Polygon = 3,
        MultiPoint = 4,
        MultiLineString = 5,
        MultiPolygon = 6,
        GeometryCollection = 7,
        CircularString = 8,
        CompoundCurve = 9,
        CurvePolygon = 10,
        MultiCurve = 11,
        MultiSurface = 12,
        Curve = 13,
        Surface = 14,
        /// <summary>
        /// The reader splits a code into type % 1000 and a Z flag for codes above 1000, so 1003
        /// reads as a Polygon whose coordinates carry three doubles.
        /// </summary>
        PointZ = 1001,
        LineStringZ = 1002,
        PolygonZ = 1003,
        MultiPointZ = 1004,
        MultiLineStringZ = 1005,
        MultiPolygonZ = 1006,
        GeometryCollectionZ = 1007,
        CircularStringZ = 1008,
        CompoundCurveZ = 1009,
        CurvePolygonZ = 1010,
        MultiCurveZ = 1011,
        MultiSurfaceZ = 1012,
        CurveZ = 1013,
        SurfaceZ = 1014
    }
}
