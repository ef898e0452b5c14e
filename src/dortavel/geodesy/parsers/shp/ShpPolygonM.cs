using System.IO;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// PolygonM record: stored like the PolyLineM record, its parts are closed rings.
    /// </summary>
    public class ShpPolygonM : ShpPolyLineM
    {
        public ShpPolygonM()
        { }

        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            WritePolygonKML(ref sw, id, name, description, parts, points);
        }
    }
}
