/*
 * Reads and writes a point record with a measure. Bounds, transformation, log and KML are
 * inherited, so M passes through a transformation unchanged.
 */
using System.IO;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Point record with a measure: X/Y/M.
    /// </summary>
    public class ShpPointM : ShpPoint
    {
        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            this.br = br;
            ParsePointM(ref point);
            return readLength;
        }

        public override int WriteToFile(ref BinaryWriter bw)
        {
            this.bw = bw;
            WritePointM(point);
            return 0;
        }
    }
}
