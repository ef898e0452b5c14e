using System.IO;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// PolygonZ record: stored like the PolyLineZ record, its parts are closed rings.
    /// </summary>
    public class ShpPolygonZ : ShpPolyLineZ
    {
        public ShpPolygonZ()
        { }

        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            WritePolygonKML(ref sw, id, name, description, parts, points);
        }
    }
}
