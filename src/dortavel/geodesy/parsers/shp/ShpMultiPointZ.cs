/*
 * Holds one multipoint-with-heights shape record and moves it between the binary shape file,
 * coordinate transformation, a text log and KML. ParseRecordContent reads the record through the
 * reader it is handed and keeps it in the shared points list, zRange, and the inherited box,
 * mRange and m list. GetCoordinates and SetCoordinates exchange X/Y/Z with the transformer's Point
 * type by list position. WriteToFile writes the same fields back, in reading order, through the
 * writer it is handed.
 */
namespace dortavel.geodesy.parsers.shp
{
    using System.Collections;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// One multipoint record with heights: box, point count, X/Y pairs, the Z range and one Z per
    /// point, then an optional M range and one M value per point.
    /// </summary>
    public class ShpMultiPointZ : ShpMultiPointM
    {
        /// <summary>
        /// Height range
        /// </summary>
        protected double[] zRange = new double[2];

        public ShpMultiPointZ()
        {
        }

        /// <summary>
        /// Returns eight values in this order: the four box values, the Z range, then the M range.
        /// The M range comes from the inherited field even when the record had no M block.
        /// </summary>
        public override double[] GetBounds()
        {
            return new double[] { box[0], box[1], box[2], box[3], zRange[0], zRange[1], mRange[0], mRange[1] };
        }

        /// <summary>
        /// The array is passed whole to the base class, and elements 4 and 5 then replace the Z
        /// range, so at least six values are needed.
        /// </summary>
        public override void SetBounds(double[] box)
        {
            base.SetBounds(box);
            this.zRange = new double[] { box[4], box[5] };
        }

        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            this.br = br;

            ParseBoundingBox(ref box);
            numPoints = this.br.ReadInt32();
            // readLength counts 16-bit words. The 4-byte count adds 2 here, and each 8-byte double
            // below adds 4, so three heights add 12.
            readLength += 2;

            for (int i = 0; i < numPoints; i++)
            {
                Point point = new Point();
                ParsePoint(ref point);
                points.Add(point);
            }

            // Z values are stored after all X/Y pairs in the same point order, so they are
            // assigned to the points already in the list.
            ParseBoundingRange(ref zRange);
            foreach (Point point in points)
            {
                point.z = this.br.ReadDouble();
                readLength += 4;
            }

            // The M block is optional, as in the M record.
            if (contentLength > readLength + 2)
            {
                // Each M value goes both on its point and into the m list, which WriteToFile
                // checks to decide whether to write the M block.
                ParseBoundingRange(ref mRange);
                foreach (Point point in points)
                {
                    point.m = this.br.ReadDouble();
                    m.Add(point.m);
                    readLength += 4;
                }
            }
            return readLength;
        }

        public override dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            dortavel.geodesy.geosuite.transformer.Point[] points_ = new dortavel.geodesy.geosuite.transformer.Point[points.Count];
            for (int i = 0; i < points.Count; i++)
                points_[i] = new dortavel.geodesy.geosuite.transformer.Point(((Point)points[i]).x, ((Point)points[i]).y, ((Point)points[i]).z);
            return points_;
        }

        public override void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] oPoints)
        {
            base.SetCoordinates(oPoints);
            for (int i = 0; i < oPoints.Length; i++)
                ((Point)points[i]).z = oPoints[i].H;
        }

        public override int WriteToFile(ref BinaryWriter bw)
        {
            this.bw = bw;

            WriteBoundingBox(ref box);
            this.bw.Write(numPoints);
            foreach (Point point in points)
                WritePoint(point);

            WriteBoundingRange(ref zRange);
            foreach (Point point in points)
                this.bw.Write(point.z);

            // The M block is written only when M values were read, so a record parsed without M is
            // written back without it.
            if (m.Count > 0)
            {
                WriteBoundingRange(ref mRange);
                foreach (double m1 in m)
                    this.bw.Write(m1);
            }
            return 0;
        }

        public override void WriteToLog(ref StreamWriter sw)
        {
            sw.WriteLine("\t\tMULTIPOINTZ (x/y/z/m):");
            foreach (Point point in points)
                sw.WriteLine("\t\t" + point.x.ToString() + ", " + point.y.ToString() + ", " + point.z.ToString() + ", " + point.m.ToString());
        }

        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            sw.Write("  <Placemark id=\"" + id.ToString() + "\">\r\n");
            if (name != null)
                sw.Write("    <name>" + System.Security.SecurityElement.Escape(name) + "</name>\r\n");
            // Any "]]>" inside the description is split across two CDATA sections, so it cannot
            // end the section early.
            if (description != null)
                sw.Write("    <description><![CDATA[" + description.Replace("]]>", "]]]]><![CDATA[>") + "]]></description>\r\n");
            sw.Write("    <MultiGeometry>\r\n");
            foreach (Point point in points)
            {
                sw.Write("      <Point>\r\n");
                sw.Write("        <coordinates>" + point.x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + point.y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + point.z.ToString("0.000000", CultureInfo.InvariantCulture) + "</coordinates>\r\n");
                // A height of 0 is treated as no height and the point is clamped to the ground.
                // Coordinates use six decimals and a dot separator whatever the current culture.
                sw.Write("        <altitudeMode>" + (point.z != 0 ? "absolute" : "clampToGround") + "</altitudeMode>\r\n");
                sw.Write("      </Point>\r\n");
            }
            sw.Write("    </MultiGeometry>\r\n");
            sw.Write("  </Placemark>\r\n");
        }
    }
}
