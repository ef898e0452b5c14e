using System.IO;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Polygon record: stored like the PolyLine record, its parts are closed rings.
    /// </summary>
    public class ShpPolygon : ShpPolyLine
    {
        public ShpPolygon()
        { }

        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            WritePolygonKML(ref sw, id, name, description, parts, points);
        }
    }
}
