/*
 * Serves as the base for shape record bodies. It supplies no-op virtual defaults for parsing,
 * writing, logging, KML and bounds. Its protected helpers read and write boxes, ranges and points
 * through br and bw, which a subclass must assign first. Each read helper adds its size to
 * readLength in 16-bit words, 4 per double, and the subclass returns that total to ShpRecord. It
 * also supplies a ring orientation test and a polygon KML writer for shapes with rings.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.parsers.shp
{
    public class ShpRecordContent
    {
        protected BinaryReader br;
        protected BinaryWriter bw;

        /// <summary>
        /// Counts words read since construction. Subclasses add 2 for each int they read directly.
        /// </summary>
        protected int readLength;

        public ShpRecordContent()
        { }

        protected void ParseBoundingBox(ref double[] box)
        {
            var xmin = br.ReadDouble();
            var ymin = br.ReadDouble();
            var xmax = br.ReadDouble();
            var ymax = br.ReadDouble();

            box[0] = xmin;
            box[1] = ymin;
            box[2] = xmax;
            box[3] = ymax;

            // Four doubles take 32 bytes, or 16 words.
            readLength += 16;
        }

        protected void ParseBoundingRange(ref double[] box)
        {
            var rmin = br.ReadDouble();
            var rmax = br.ReadDouble();

            box[0] = rmin;
            box[1] = rmax;

            readLength += 8;
        }

        /// <summary>
        /// Point sizes in words: x/y is 8, with m it is 12, with z and m it is 16.
        /// </summary>
        protected void ParsePoint(ref Point pt)
        {
            pt.x = br.ReadDouble();
            pt.y = br.ReadDouble();

            readLength += 8;
        }

        protected void ParsePointM(ref Point pt)
        {
            pt.x = br.ReadDouble();
            pt.y = br.ReadDouble();
            pt.m = br.ReadDouble();

            readLength += 12;
        }

        protected void ParsePointZ(ref Point pt)
        {
            pt.x = br.ReadDouble();
            pt.y = br.ReadDouble();
            pt.z = br.ReadDouble();
            pt.m = br.ReadDouble();

            readLength += 16;
        }

        public virtual dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            return null;
        }

        public virtual void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] points)
        {}

        protected void WriteBoundingBox(ref double[] box)
        {
            bw.Write(box[0]);
            bw.Write(box[1]);
            bw.Write(box[2]);
            bw.Write(box[3]);
        }

        protected void WriteBoundingRange(ref double[] box)
        {
            bw.Write(box[0]);
            bw.Write(box[1]);
        }

        protected void WritePoint(Point pt)
        {
            bw.Write(pt.x);
            bw.Write(pt.y);
        }

        protected void WritePointM(Point pt)
        {
            bw.Write(pt.x);
            bw.Write(pt.y);
            bw.Write(pt.m);
        }

        /// <summary>
        /// With writeM false, only x, y and z are written.
        /// </summary>
        protected void WritePointZ(Point pt, bool writeM)
        {
            bw.Write(pt.x);
            bw.Write(pt.y);
            bw.Write(pt.z);
            if (writeM)
                bw.Write(pt.m);
        }

        /// <summary>
        /// Sums (x2 - x1)(y2 + y1) over consecutive points, and a positive sum means clockwise with
        /// y pointing up. There is no term from the last point back to the first, so the ring must
        /// repeat its first point. Example: (0,0),(0,1),(1,1),(1,0),(0,0) sums to 0 + 2 + 0 + 0 =
        /// 2, which is clockwise. A zero sum, as with fewer than two points, returns false.
        /// </summary>
        protected bool IsClockwisePolygon(Point[] polygon)
        {
            double area = 0;

            for (int i = 0; i < polygon.Length - 1; i++)
            {
                area += (polygon[i + 1].x - polygon[i].x) * (polygon[i + 1].y + polygon[i].y);
            }

            if (area > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Writes a polygon record as KML: a clockwise ring (or the first one) opens a polygon as
        /// its outer boundary, a counter-clockwise ring is a hole of the polygon before it.
        /// </summary>
        protected void WritePolygonKML(ref StreamWriter sw, int id, string name, string description, ArrayList parts, ArrayList points)
        {
            sw.Write("  <Placemark id=\"" + id.ToString() + "\">\r\n");
            // Escape turns XML special characters in the name into entities. The description
            // splits any "]]>" across two CDATA sections so it cannot end the section early.
            if (name != null) sw.Write("    <name>" + System.Security.SecurityElement.Escape(name) + "</name>\r\n");
            if (description != null) sw.Write("    <description><![CDATA[" + description.Replace("]]>", "]]]]><![CDATA[>") + "]]></description>\r\n");
            if (parts.Count > 1) sw.Write("    <MultiGeometry>\r\n");
            for (int p = 0; p < parts.Count; p++)
            {
                int start = (int)parts[p];
                // A ring runs from its part start to the next part's start, or to the end of
                // points for the last part.
                int end = p + 1 < parts.Count ? (int)parts[p + 1] : points.Count;
                Point[] ring = (Point[])points.GetRange(start, end - start).ToArray(typeof(Point));
                // The first ring always opens a polygon, whatever its orientation. A later
                // counter-clockwise ring becomes an inner boundary of the polygon opened most
                // recently.
                bool outer = p == 0 || IsClockwisePolygon(ring);
                if (outer)
                {
                    if (p > 0) sw.Write("    </Polygon>\r\n");
                    sw.Write("    <Polygon>\r\n");
                    // The altitude mode comes from the outer ring alone: absolute if any of its
                    // heights is non-zero.
                    sw.Write("      <altitudeMode>" + (Array.Exists(ring, pt => pt.z != 0) ? "absolute" : "clampToGround") + "</altitudeMode>\r\n");
                }
                string boundary = outer ? "outerBoundaryIs" : "innerBoundaryIs";
                sw.Write("      <" + boundary + "><LinearRing><coordinates>\r\n");
                foreach (Point pt in ring)
                    sw.Write(pt.x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + pt.y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + pt.z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                sw.Write("      </coordinates></LinearRing></" + boundary + ">\r\n");
            }
            // Closes the last polygon. With no parts, the Placemark has no geometry.
            if (parts.Count > 0) sw.Write("    </Polygon>\r\n");
            if (parts.Count > 1) sw.Write("    </MultiGeometry>\r\n");
            sw.Write("  </Placemark>\r\n");
        }

        public virtual int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            return 0;
        }

        public virtual int WriteToFile(ref BinaryWriter bw)
        {
            return 0;
        }

        public virtual void WriteToLog(ref StreamWriter sw)
        {}

        public virtual void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {}

        public virtual double[] GetBounds()
        {
            // Returns eight zeros in the layout xmin, ymin, xmax, ymax, zmin, zmax, mmin, mmax.
            return new double[8];
        }

        public virtual void SetBounds(double[] box)
        {}
    }
}
