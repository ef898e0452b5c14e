/*
 * Holds one plain point shape record as a single Point and converts it between the binary file,
 * the transformer's Point type, a text log and KML. Derived point types reuse the stored point and
 * the log and KML output, and replace only how the point is read, written and exchanged.
 */
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// One point record: X/Y. The M and Z records derive from it.
    /// </summary>
    public class ShpPoint : ShpRecordContent
    {
        protected Point point = new Point();

        public ShpPoint()
        { }

        public override double[] GetBounds()
        {
            // A point's bounds collapse to min equal to max in each of X, Y, Z and M.
            return new double[] { point.x, point.y, point.x, point.y, point.z, point.z, point.m, point.m };
        }

        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            this.br = br;
            ParsePoint(ref point);
            return readLength;
        }

        public override dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            // Only X and Y go to the transformer and come back through SetCoordinates, so Z and M
            // stay as they were through a round trip.
            return new dortavel.geodesy.geosuite.transformer.Point[] { new dortavel.geodesy.geosuite.transformer.Point(point.x, point.y) };
        }

        public override void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] oPoints)
        {
            // Only the first element is used, and at least one is required.
            point.x = oPoints[0].E;
            point.y = oPoints[0].N;
        }

        public override int WriteToFile(ref BinaryWriter bw)
        {
            this.bw = bw;
            WritePoint(point);
            return 0;
        }

        public override void WriteToLog(ref StreamWriter sw)
        {
            sw.WriteLine("\t\tPOINT (x/y/z/m):");
            sw.WriteLine("\t\t" + point.x.ToString() + ", " + point.y.ToString() + ", " + point.z.ToString() + ", " + point.m.ToString());
        }

        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            sw.Write("  <Placemark id=\"" + id.ToString() + "\">\r\n");
            if (name != null) sw.Write("    <name>" + System.Security.SecurityElement.Escape(name) + "</name>\r\n");
            if (description != null) sw.Write("    <description><![CDATA[" + description.Replace("]]>", "]]]]><![CDATA[>") + "]]></description>\r\n");
            sw.Write("    <Point>\r\n");
            sw.Write("      <coordinates>" + point.x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + point.y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + point.z.ToString("0.000000", CultureInfo.InvariantCulture) + "</coordinates>\r\n");
            // This class never reads Z, so a plain point is written with whatever height the point
            // holds, and clamped to the ground when that height is 0.
            sw.Write("      <altitudeMode>" + (point.z != 0 ? "absolute" : "clampToGround") + "</altitudeMode>\r\n");
            sw.Write("    </Point>\r\n");
            sw.Write("  </Placemark>\r\n");
        }
    }
}
