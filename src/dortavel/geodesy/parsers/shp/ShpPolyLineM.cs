/*
 * Reads, holds and writes a polyline record that can carry measures. Parsing follows the plain
 * polyline: box, part starts, x/y points. If the declared content goes further, it then reads an m
 * range and one measure per point into a separate m list. WriteToFile writes that block back only
 * when m has values, so a record without measures is written without one. GetBounds exposes the m
 * range in slots 6 and 7, and the KML output ignores measures.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.parsers.shp
{
    public class ShpPolyLineM : ShpRecordContent
    {
        protected int numParts;
        protected int numPoints;
        protected double[] box = new double[4];

        protected ArrayList parts = new ArrayList();
        protected ArrayList points = new ArrayList();

        /// <summary>
        /// Holds the minimum and maximum measure from the record, written back before the values.
        /// </summary>
        protected double[] mRange = new double[2];
        /// <summary>
        /// Holds one boxed double per point, in point order. It stays empty when the record has no
        /// measure block.
        /// </summary>
        protected ArrayList m = new ArrayList();

        public ShpPolyLineM()
        { }

        public override double[] GetBounds()
        {
            // The z slots are zeros, and the m range sits in slots 6 and 7.
            return new double[] { box[0], box[1], box[2], box[3], 0, 0, mRange[0], mRange[1] };
        }

        public override void SetBounds(double[] box)
        {
            this.box = new double[] { box[0], box[1], box[2], box[3] };
            // Takes the measure range from slots 6 and 7, so callers must pass the full eight-slot
            // layout even though the z slots are ignored.
            mRange = new double[] { box[6], box[7] };
        }

        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            this.br = br;
            ParseBoundingBox(ref box);

            numParts = this.br.ReadInt32(); readLength += 2;
            numPoints = this.br.ReadInt32(); readLength += 2;

            // Only the part indices and points are checked here. The measure block is optional and
            // is checked separately once its presence is known.
            if (numParts < 0 || numPoints < 0 ||
                2L * numParts + 8L * numPoints > contentLength - 2L - readLength)
                throw new InvalidDataException("Record part or point count exceeds the record content length.");

            for (int i = 0; i < numParts; i++)
            {
                int part = this.br.ReadInt32();
                parts.Add(part);
                readLength += 2;
            }

            for (int i = 0; i < numPoints; i++)
            {
                Point pt = new Point();

                ParsePoint(ref pt);
                points.Add(pt);
            }

            // Measures are present only when the declared content goes past what has been read;
            // the 2 accounts for the shape type words. Example: 1 part and 3 points with no
            // measures gives contentLength 48 and readLength 46 here, so the block is skipped.
            if (contentLength > readLength + 2)
            {
                // The block needs 8 words for the range plus 4 per value. With 3 points that is 20
                // more words, so contentLength must be at least 68.
                if (8L + 4L * numPoints > contentLength - 2L - readLength)
                    throw new InvalidDataException("Record measure values exceed the record content length.");

                ParseBoundingRange(ref mRange);

                for (int i = 0; i < numPoints; i++)
                {
                    double zval = this.br.ReadDouble();
                    m.Add(zval);
                    // Each double counts 4 words.
                    readLength += 4;
                }
            }

            return this.readLength;
        }

        public override dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            dortavel.geodesy.geosuite.transformer.Point[] pts = new dortavel.geodesy.geosuite.transformer.Point[points.Count];

            for (int i = 0; i < points.Count; i++)
                pts[i] = new dortavel.geodesy.geosuite.transformer.Point(((dortavel.geodesy.parsers.shp.Point)points[i]).x, ((dortavel.geodesy.parsers.shp.Point)points[i]).y);

            return pts;
        }

        public override void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] oPoints)
        {
            // Only x and y are updated, and the stored measures stay as read.
            for (int i = 0; i < oPoints.Length; i++)
            {
                ((Point)points[i]).x = oPoints[i].E;
                ((Point)points[i]).y = oPoints[i].N;
            }
        }

        public override int WriteToFile(ref BinaryWriter bw)
        {
            this.bw = bw;
            WriteBoundingBox(ref box);

            this.bw.Write(numParts);
            this.bw.Write(numPoints);

            foreach (int item in parts)
            {
                this.bw.Write(item);
            }

            foreach (Point item in points)
            {
                WritePoint(item);
            }

            // Mirrors the parse: without parsed measures, the record ends after the points.
            if (m.Count > 0)
            {
                WriteBoundingRange(ref mRange);

                foreach (double item in m)
                {
                    this.bw.Write(item);
                }
            }

            return 0;
        }

        public override void WriteToLog(ref StreamWriter sw)
        {
            sw.WriteLine("\t\tPOLYLINEM (x/y/m):");

            foreach (Point item in points)
            {
                sw.WriteLine("\t\t" + item.x.ToString() + "," + item.y.ToString() + "," + item.m.ToString());
            }
        }

        public override void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {
            sw.Write("  <Placemark id=\"" + id.ToString() + "\">\r\n");
            if (name != null) sw.Write("    <name>" + name + "</name>\r\n");

            if (description != null) sw.Write("    <description><![CDATA[" + description + "]]></description>\r\n");

            ArrayList p = new ArrayList();
            foreach (int item in parts)
            {
                p.Add(item);
            }

            int[] partsArray = p.ToArray(Type.GetType("System.Int32")) as int[];

            int currentPart = 0;
            int currentPoint = 0;

            if (partsArray.Length > 1)
                sw.Write("    <MultiGeometry>\r\n");

            for (int i = 0; i < points.Count; i++)
            {
                Point item = (Point)points[i];

                if (currentPoint == 0 ||
                    (partsArray.Length > currentPart && currentPoint == Convert.ToInt32(partsArray[currentPart])))
                {
                    sw.Write("    <LineString>\r\n");
                    sw.Write("      <coordinates>\r\n");
                }

                // Measures do not appear in KML coordinates, and height is written as zero.
                sw.Write(item.x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + item.y.ToString("0.000000", CultureInfo.InvariantCulture) + ",0.000000\r\n");
                currentPoint += 1;

                if (i == points.Count - 1 || 
                    (partsArray.Length > currentPart + 1 && currentPoint == Convert.ToInt32(partsArray[currentPart + 1])))
                {
                    currentPart += 1;
                    sw.Write("      </coordinates>\r\n");
                    sw.Write("      <altitudeMode>clampToGround</altitudeMode>\r\n");
                    sw.Write("    </LineString>\r\n");
                }
            }

            if (currentPart > 1)
                sw.Write("    </MultiGeometry>\r\n");

            sw.Write("  </Placemark>\r\n");
        }
    }
}
