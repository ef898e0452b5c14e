namespace dortavel.geodesy.parsers.shp
{
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using dortavel.geodesy.geosuite.transformer;

    /// <summary>
    /// One multipoint record: a box, a point count and X/Y pairs, with no Z or M.
    /// </summary>
    public class ShpMultiPoint : ShpRecordContent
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
        /// Numer of points
        /// </summary>
        protected int numPoints;

        public ShpMultiPoint()
        {
        }

        /// <summary>
        /// Get a bounding box
        /// </summary>
        /// <returns>Bounding box</returns>
        public override double[] GetBounds()
        {
            // Zeros fill the Z and M slots to keep the eight-slot layout the other records return.
            return new double[] { box[0], box[1], box[2], box[3], 0, 0, 0, 0 };
        }

        /// <summary>
        /// Set a bounding box
        /// </summary>
        /// <param name="box">Bounding box</param>
        public override void SetBounds(double[] box)
        {
            // Only the first four elements are read, so a four-element array is enough.
            this.box = new double[] { box[0], box[1], box[2], box[3] };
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

            // readLength counts 16-bit words; the Int32 count adds 2.
            readLength += 2;

            for (int i = 0; i < numPoints; i++)
            {
                Point point = new Point();
                ParsePoint(ref point);
                points.Add(point);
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
                // Coordinates are exposed in 2D; no height is passed.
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
            // Indexes points directly, so oPoints must not be longer than points.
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
            // numPoints is written as stored, not recounted, so it must match the number of
            // points.
            this.bw.Write(numPoints); // Number of points
            foreach (Point point in points)
            {
                WritePoint(point); // All points of all parts: X/Y
            }
            return 0;
        }

        /// <summary>
        /// Write the record to a log file
        /// </summary>
        /// <param name="sw">Log file</param>
        public override void WriteToLog(ref StreamWriter sw)
        {
            sw.WriteLine("\t\tMULTIPOINT (x/y):");
            foreach (Point point in points)
            {
                sw.WriteLine("\t\t" + point.x.ToString() + ", " + point.y.ToString());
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
