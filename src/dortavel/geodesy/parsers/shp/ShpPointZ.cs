/*
 * Reads and writes a point record with a height and a measure, and includes the height in
 * transformation.
 */
using System.IO;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Point record with a height and a measure: X/Y/Z/M.
    /// </summary>
    public class ShpPointZ : ShpPoint
    {
        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            this.br = br;
            ParsePointZ(ref point);
            return readLength;
        }

        public override dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            // Passes Z to the transformer as the third coordinate.
            return new dortavel.geodesy.geosuite.transformer.Point[] { new dortavel.geodesy.geosuite.transformer.Point(point.x, point.y, point.z) };
        }

        public override void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] oPoints)
        {
            base.SetCoordinates(oPoints);
            // The base call sets X and Y from the first element, and the height then comes from
            // its H.
            point.z = oPoints[0].H;
        }

        public override int WriteToFile(ref BinaryWriter bw)
        {
            this.bw = bw;
            WritePointZ(point, true);
            return 0;
        }
    }
}
