namespace dortavel.geodesy.parsers.shp
{
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using dortavel.geodesy.geosuite.transformer;

    /// <summary>
    /// One measured multipoint record: box, point count, X/Y pairs, then an optional M range and
    /// one M value per point.
    /// </summary>
    public class ShpMultiPointM : ShpRecordContent
    {
        /// <summary>
        /// List of 2D points
        /// </summary>
        protected ArrayList points = new ArrayList();

        /// <summary>
        /// Bounding box and optional range
        /// </summary>
        protected double[] box = new double[4];

        /// <summary>
        /// Measure range
        /// </summary>
        protected double[] mRange = new double[2];

        /// <summary>
        /// Measure per point
        /// </summary>
        protected ArrayList m = new ArrayList();

        /// <summary>
        /// Numer of points
        /// </summary>
        protected int numPoints;

        public ShpMultiPointM()
        {
        }

        /// <summary>
        /// Get a bounding box
        /// </summary>
        /// <returns>Bounding box</returns>
        public override double[] GetBounds()
        {
            // Z slots are 0 because the record has no Z; the M range fills the last two slots.
            return new double[] { box[0], box[1], box[2], box[3], 0, 0, mRange[0], mRange[1] };
        }

        /// <summary>
        /// Set a bounding box
        /// </summary>
        /// <param name="box">Bounding box</param>
        public override void SetBounds(double[] box)
        {
            // Needs at least eight elements, since the M range is taken from elements 6 and 7.
            this.box = new double[] { box[0], box[1], box[2], box[3] };
            this.mRange = new double[] { box[6], box[7] };
        }

        /// <summary>
        /// Parse the rest of the record content after the box
        /// </summary>
        /// <param name="br">The file</param>
        /// <param name="contentLength">The length of the record content in 16 bit words</param>
        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            this.br = br;

            ParseBoundingBox(ref box);
            numPoints = this.br.ReadInt32();

            readLength += 2;

            for (int i = 0; i < numPoints; i++)
            {
                Point point = new Point();
                ParsePoint(ref point);
                points.Add(point);
            }

            // The M block is optional and is read only when more than 2 words of content remain
            // after the X/Y points. With contentLength 50 and readLength 48, 50 > 50 is false and
            // no M is read.
            if (contentLength > readLength + 2)
            {
                ParseBoundingRange(ref mRange);
                for (int i = 0; i < numPoints; i++)
                {
                    double m1 = this.br.ReadDouble();
                    m.Add(m1);
                    readLength += 4;
                }
            }

            return readLength;
        }

        /// <summary>
        /// Get the point(s) from a record
        /// </summary>
        public override dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            dortavel.geodesy.geosuite.transformer.Point[] points_ = new dortavel.geodesy.geosuite.transformer.Point[points.Count];

            for (int i = 0; i < points.Count; i++)
            {
                // Only X/Y are exposed; M values are neither exposed nor changed by
                // SetCoordinates.
                points_[i] = new dortavel.geodesy.geosuite.transformer.Point(((Point)points[i]).x, ((Point)points[i]).y);
            }
            return points_;
        }

        /// <summary>
        /// Set the point(s) to a record
        /// </summary>
        /// <param name="oPoints"></param>
        public override void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] oPoints)
        {
            for (int i = 0; i < oPoints.Length; i++)
            {
                ((Point)points[i]).x = (oPoints[i].E);
                ((Point)points[i]).y = (oPoints[i].N);
            }
        }

        /// <summary>
        /// Write the record into a file
        /// </summary>
        /// <param name="bw">File to write the record to</param>
        public override int WriteToFile(ref BinaryWriter bw)
        {
            this.bw = bw;

            WriteBoundingBox(ref box);
            // numPoints is written as stored, so it must match the number of points.
            this.bw.Write(numPoints); // Number of points
            foreach (Point point in points)
            {
                WritePoint(point); // All points of all parts: X/Y
            }

            // The M block is written only when M values were parsed, mirroring the optional read.
            if (m.Count > 0)
            {
                WriteBoundingRange(ref mRange);
                foreach (double m1 in m)
                {
                    this.bw.Write(m1); // M value of all points of all parts
                }
            }			
			return 0;
        }

        /// <summary>
        /// Write the record to a log file
        /// </summary>
        /// <param name="sw">Log file</param>
        public override void WriteToLog(ref StreamWriter sw)
        {
            sw.WriteLine("\t\tMULTIPOINTM (x/y/m):");
            foreach (Point point in points)
            {
                sw.WriteLine("\t\t" + point.x.ToString() + ", " + point.y.ToString() + ", " + point.m.ToString());
            }
        }

        /// <summary>
        /// Write the record as KML file
        /// </summary>
        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            sw.Write("  <Placemark id=\"" + id.ToString() + "\">\r\n");
            if (name != null)
            {
                sw.Write("    <name>" + System.Security.SecurityElement.Escape(name) + "</name>\r\n");
            }
            if (description != null)
            {
                sw.Write("    <description><![CDATA[" + description.Replace("]]>", "]]]]><![CDATA[>") + "]]></description>\r\n");
            }
            // The MultiGeometry wrapper is always written, even for a single point or none.
            sw.Write("    <MultiGeometry>\r\n");
            foreach (Point point in points)
            {
                sw.Write("      <Point>\r\n");
                // Height is always written as 0 and clamped to the ground.
                sw.Write("        <coordinates>" + point.x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + point.y.ToString("0.000000", CultureInfo.InvariantCulture) + ",0.000000</coordinates>\r\n");
                sw.Write("        <altitudeMode>clampToGround</altitudeMode>\r\n");
                sw.Write("      </Point>\r\n");
            }
            sw.Write("    </MultiGeometry>\r\n");
            sw.Write("  </Placemark>\r\n");
        }
    }
}
