namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Shape type codes of the shape file header and of every record.
    /// </summary>
    public enum ShpShape
    {
        Null = 0,
        Point = 1,
        Polyline = 3,
        Polygon = 5,
        Multipoint = 8,
        PointZ = 11,
        PolylineZ = 13,
        PolygonZ = 15,
        MultipointZ = 18,
        PointM = 21,
        PolylineM = 23,
        PolygonM = 25,
        MultipointM = 28,
        MultiPatch = 31
    }
}
