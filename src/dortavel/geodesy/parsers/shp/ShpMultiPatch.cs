/*
 * Reads, holds, rewrites and exports one shapefile multipatch record. ParseRecordContent pulls the
 * part table, X/Y points, a Z block and an optional M block from the reader, and keeps part starts
 * and part types as lists that run in parallel beside the point list. Z values are copied into
 * each point, while the separate z and m lists keep the raw blocks. GetCoordinates and
 * SetCoordinates move X/Y/Z to and from transformer points, and WriteToFile emits the same layout
 * again. WriteToLog and WriteToKML render the data as text and as KML polygons, so
 * ParseRecordContent must run before the output methods, which read the lists it fills.
 */
namespace dortavel.geodesy.parsers.shp
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using dortavel.geodesy.geosuite.transformer;

    /// <summary>
    /// Relies on the inherited br, bw and readLength fields plus the Parse and Write helpers of
    /// ShpRecordContent for boxes, ranges and X/Y pairs.
    /// </summary>
    public class ShpMultiPatch : ShpRecordContent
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
        /// Altitude range
        /// </summary>
        protected double[] zRange = new double[2];

        /// <summary>
        /// Altitude per point
        /// </summary>
        protected ArrayList z = new ArrayList();

        /// <summary>
        /// Measure per point
        /// </summary>
        protected ArrayList m = new ArrayList();

        /// <summary>
        /// Number of parts
        /// </summary>
        protected int numParts;

        /// <summary>
        /// Start point of each part
        /// </summary>
        protected ArrayList parts = new ArrayList();

        /// <summary>
        /// Numer of points in total (all parts together)
        /// </summary>
        protected int numPoints;

        /// <summary>
        /// Part type of each part
        /// </summary>
        protected ArrayList partTypes = new ArrayList();

        /// <summary>
        /// Leaves every list empty and every range zero until ParseRecordContent or SetBounds fills
        /// them.
        /// </summary>
        public ShpMultiPatch()
        {
        }

        #region Enums

        /// <summary>
        /// Kind of a multipatch part
        /// </summary>
        protected enum PartType
        {
            /// <summary>
            /// 3D params are described at Esri White Paper - Multipatch Geometry Type
            /// </summary>
            TriangleStrip,
            /// <summary>
            /// Members take implicit values in declaration order, TriangleStrip = 0 up to Ring = 5;
            /// WriteToKML casts the raw integers from the file straight to this type, so reordering
            /// members would change how parts are classified.
            /// </summary>
            TriangleFan,
            OuterRing,
            InnerRing,
            FirstRing,
            Ring
        }
        #endregion Enums
        /// <summary>
        /// Get a bounding box
        /// </summary>
        /// <returns>Bounding box</returns>
        public override double[] GetBounds()
        {
            // Returns eight values: the four box values, then the Z range, then the M range.
            // SetBounds expects the same layout, and the M range stays zero when the record had no
            // M block.
            return new double[] { box[0], box[1], box[2], box[3], zRange[0], zRange[1], mRange[0], mRange[1] };
        }

        /// <summary>
        /// Set a bounding box
        /// </summary>
        /// <param name="box">Bounding box</param>
        public override void SetBounds(double[] box)
        {
            // The argument must hold at least eight entries; indices 4–5 become the Z range and
            // 6–7 the M range, each copied into a fresh array so the caller's array is not kept.
            this.box = new double[] { box[0], box[1], box[2], box[3] };
            this.zRange = new double[] { box[4], box[5] };
            this.mRange = new double[] { box[6], box[7] };
        }

        /// <summary>
        /// Parse the rest of the record content after the box
        /// </summary>
        /// <param name="br">The file</param>
        /// <param name="contentLength">The length of the record content in 16 bit words</param>
        public override int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            // The inherited Parse helpers take no reader argument, so the stream is stored in this
            // field first.
            this.br = br;

            ParseBoundingBox(ref box);
            numParts = this.br.ReadInt32();
            // readLength counts 16-bit words like contentLength: each Int32 adds 2 and each double
            // adds 4.
            readLength += 2;
            numPoints = this.br.ReadInt32();
            readLength += 2;

            // Part start indices into the shared point list, one Int32 per part, stored boxed in
            // the ArrayList.
            for (int i = 0; i < numParts; i++)
            {
                Int32 part = this.br.ReadInt32();
                parts.Add(part);
                readLength += 2;
            }

            // Part types follow as a second array of numParts integers, kept in step with parts by
            // index.
            for (int i = 0; i < numParts; i++)
            {
                int type = this.br.ReadInt32();
                partTypes.Add(type);
                readLength += 2;
            }

            // Only X/Y are read here; Z and M arrive later in separate blocks after all points.
            for (int i = 0; i < numPoints; i++)
            {
                Point point = new Point();
                ParsePoint(ref point);
                points.Add(point);
            }

            ParseBoundingRange(ref zRange);
            // Each Z is both kept in the z list, which WriteToLog reads, and copied into its
            // point, which GetCoordinates, WriteToFile and WriteToKML read.
            for (int i = 0; i < numPoints; i++)
            {
                double z1 = this.br.ReadDouble();
                z.Add(z1);
                ((Point)points[i]).z = z1;
                readLength += 4;
            }

            // The M block is read only when contentLength exceeds readLength by more than four
            // words (one double); otherwise m stays empty, which WriteToFile and WriteToLog treat
            // as no M data.
            if (contentLength > readLength + 4 )
            {
                ParseBoundingRange(ref mRange);
                // M values are stored only in the m list; Point.m stays 0.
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
            // Unqualified Point in this file is this namespace's own Point, so the transformer
            // type is written in full. M values are not carried over.
            dortavel.geodesy.geosuite.transformer.Point[] points_ = new dortavel.geodesy.geosuite.transformer.Point[points.Count];

            for (int i = 0; i < points.Count; i++)
            {
                points_[i] = new dortavel.geodesy.geosuite.transformer.Point(((Point)points[i]).x, ((Point)points[i]).y, ((Point)points[i]).z);
            }
            return points_;
        }

        /// <summary>
        /// Set the point(s) to a record
        /// </summary>
        /// <param name="oPoints"></param>
        public override void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] oPoints)
        {
            // Overwrites X/Y/Z of the first oPoints.Length points in order; a longer input makes
            // the ArrayList indexer throw ArgumentOutOfRangeException. Box, ranges, counts and the
            // z list are not recomputed.
            for (int i = 0; i < oPoints.Length; i++)
            {
                ((Point)points[i]).x = (oPoints[i].E);
                ((Point)points[i]).y = (oPoints[i].N);
                ((Point)points[i]).z = (oPoints[i].H);
            }
        }

        /// <summary>
        /// Write the record into a file
        /// </summary>
        /// <param name="bw">File to write the record to</param>
        public override int WriteToFile(ref BinaryWriter bw)
        {
            // The inherited Write helpers take no writer argument, so the stream is stored in this
            // field first.
            this.bw = bw;

            // Field order mirrors ParseRecordContent: box, counts, part starts, part types, X/Y, Z
            // range and values, then the optional M range and values.
            WriteBoundingBox(ref box);

            // numParts and numPoints are written as parsed, not recounted from the lists.
            this.bw.Write(numParts); // Number of parts
            this.bw.Write(numPoints); // Number of points
            foreach (Int32 part in parts)
            {
                this.bw.Write(part); // All part start points
            }

            foreach (Int32 partType in partTypes)
            {
                this.bw.Write(partType); // All part type
            }

            foreach (Point point in points)
            {
                WritePoint(point); // All points of all parts: X/Y
            }

            WriteBoundingRange(ref zRange);
            foreach (Point point in points)
            {
                // Z comes from each point rather than from the z list, so altitudes set through
                // SetCoordinates reach the file.
                this.bw.Write(point.z); // Z value of all points of all parts
            }

            // M data is written only when some was parsed, matching the optional read in
            // ParseRecordContent.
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

            sw.WriteLine("\t\tMULTIPATCH (x/y/z/m):");
            for (int i = 0; i < points.Count; i++)
            {
                Point point = (Point)points[i];
                double z1 = (double)z[i];
                // Records without an M block print 0 for every measure; z[i] needs the z list to
                // be as long as points, which holds after parsing.
                double z2 = i < m.Count ? (double)m[i] : 0;
                sw.WriteLine("\t\t" + point.x.ToString() + ", " + point.y.ToString() + ", " + z1.ToString() + ", " + z2.ToString());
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
                // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with XML
                // entities.
                sw.Write("    <name>" + System.Security.SecurityElement.Escape(name) + "</name>\r\n");
            }
            if (description != null)
            {
                // A literal "]]>" would end the CDATA section early, so it is split across two
                // sections: "a]]>b" becomes "a]]]]><![CDATA[>b", which reads back as "a]]>b".
                sw.Write("    <description><![CDATA[" + description.Replace("]]>", "]]]]><![CDATA[>") + "]]></description>\r\n");
            }

            ArrayList partList = new ArrayList();
            foreach (Int32 part in parts)
            {
                partList.Add(part);
            }
            // Copies the boxed starts into a typed Int32 array; its length is the part count used
            // below.
            Int32[] partStarts = partList.ToArray(System.Type.GetType("System.Int32")) as Int32[];

            Int32 p = 0;
            Int32 cnt = 0;

            // The MultiGeometry wrapper is added only when there is more than one part.
            if (partStarts.Length > 1)
            {
                sw.Write("    <MultiGeometry>\r\n");
            }
            ArrayList plist = new ArrayList();
            // Set by the first outer ring and never reset, so any later Ring part becomes an inner
            // boundary.
            bool hasOuterRing = false;
            // Cleared by the first nonzero Z and never reset: from then on, that polygon and all
            // later ones use absolute altitude; otherwise they use clampToGround.
            bool flat = true;
            // p counts points consumed across all parts, so it equals i + 1 and can be compared
            // with the next part's global start index.
            for (int i = 0; i < points.Count; i++)
            {
                Point pt = (Point)points[i];
                plist.Add(pt);
                p++;
                // A part ends at the last point or when the count reaches the next part start.
                // Example: parts {0, 4} with 7 points: at i = 3, p = 4 matches partStarts[1] and
                // points 0–3 are flushed; at i = 6 the last point flushes points 4–6.
                if ((i == points.Count - 1) || ((partStarts.Length > (cnt + 1)) && p == Convert.ToInt32(partStarts[cnt + 1])))
                {
                    cnt++;
                    Point[] plist2 = (Point[])plist.ToArray(typeof(Point));
                    sw.Write("    <Polygon>\r\n");
                    // cnt was just advanced, so cnt - 1 indexes the part being flushed; the boxed
                    // Int32 is unboxed directly to the enum.
                    PartType pType = (PartType)partTypes[cnt - 1];
                    // A Ring counts as outer only if no outer ring has appeared earlier in this
                    // record.
                    if (pType == PartType.FirstRing || pType == PartType.OuterRing || (pType == PartType.Ring && hasOuterRing == false))
                    {
                        sw.Write("      <outerBoundaryIs>\r\n");
                        sw.Write("        <LinearRing>\r\n");
                        sw.Write("          <coordinates>\r\n");
                        for (int j = 0; j < plist.Count; j++)
                        {
                            // Six decimals with InvariantCulture keep a dot as decimal separator
                            // in every locale; X, Y and Z are joined by commas, one point per
                            // line.
                            sw.Write(((Point)plist[j]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                            if (((Point)plist[j]).z != 0)
                            {
                                flat = false;
                            }
                        }
                        sw.Write("          </coordinates>\r\n");
                        sw.Write("        </LinearRing>\r\n");
                        sw.Write("      </outerBoundaryIs>\r\n");
                        hasOuterRing = true;
                    }
                    else if (pType == PartType.InnerRing || (pType == PartType.Ring && hasOuterRing == true))
                    {
                        sw.Write("      <innerBoundaryIs>\r\n");
                        sw.Write("        <LinearRing>\r\n");
                        sw.Write("          <coordinates>\r\n");
                        for (int j = 0; j < plist.Count; j++)
                        {
                            sw.Write(((Point)plist[j]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                            if (((Point)plist[j]).z != 0)
                            {
                                flat = false;
                            }
                        }
                        sw.Write("          </coordinates>\r\n");
                        sw.Write("        </LinearRing>\r\n");
                        sw.Write("      </innerBoundaryIs>\r\n");
                    }
                    else if (pType == PartType.TriangleFan)
                    {
                        // Each fan triangle becomes its own Polygon, closed back to the hub point
                        // plist[0]. Example with points 0–4: rings (0,1,2,0), (0,2,3,0),
                        // (0,3,4,0).
                        sw.Write("      <outerBoundaryIs>\r\n");
                        sw.Write("        <LinearRing>\r\n");
                        sw.Write("          <coordinates>\r\n");
                        for (int j = 0; j < plist.Count; j++)
                        {
                            sw.Write(((Point)plist[j]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                            if (((Point)plist[j]).z != 0)
                            {
                                flat = false;
                            }
                            if (j > 1)
                            {
                                sw.Write(((Point)plist[0]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[0]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[0]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                                sw.Write("          </coordinates>\r\n");
                                sw.Write("        </LinearRing>\r\n");
                                sw.Write("      </outerBoundaryIs>\r\n");
                                // Before the final triangle the ring is closed here and a new
                                // Polygon is opened with the hub and the current point; the last
                                // triangle is closed by the shared tail after the branches.
                                if (j < plist.Count - 1)
                                {
                                    if (flat)
                                    {
                                        sw.Write("      <altitudeMode>clampToGround</altitudeMode>\r\n");
                                    }
                                    else
                                    {
                                        sw.Write("      <altitudeMode>absolute</altitudeMode>\r\n");
                                    }
                                    sw.Write("    </Polygon>\r\n");
                                    sw.Write("    <Polygon>\r\n");
                                    sw.Write("      <outerBoundaryIs>\r\n");
                                    sw.Write("        <LinearRing>\r\n");
                                    sw.Write("          <coordinates>\r\n");
                                    sw.Write(((Point)plist[0]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[0]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[0]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                                    sw.Write(((Point)plist[j]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                                }
                            }
                        }
                    }
                    else if (pType == PartType.TriangleStrip)
                    {
                        // Each strip triangle becomes its own Polygon, closed back to its first
                        // corner. Example with points 0–4: rings (0,1,2,0), (1,2,3,1), (2,3,4,2).
                        sw.Write("      <outerBoundaryIs>\r\n");
                        sw.Write("        <LinearRing>\r\n");
                        sw.Write("          <coordinates>\r\n");
                        for (int j = 0; j < plist.Count; j++)
                        {
                            sw.Write(((Point)plist[j]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                            if (((Point)plist[j]).z != 0)
                            {
                                flat = false;
                            }
                            if (j > 1)
                            {
                                sw.Write(((Point)plist[j - 2]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j - 2]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j - 2]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                                sw.Write("          </coordinates>\r\n");
                                sw.Write("        </LinearRing>\r\n");
                                sw.Write("      </outerBoundaryIs>\r\n");
                                if (j < plist.Count - 1)
                                {
                                    if (flat)
                                    {
                                        sw.Write("      <altitudeMode>clampToGround</altitudeMode>\r\n");
                                    }
                                    else
                                    {
                                        sw.Write("      <altitudeMode>absolute</altitudeMode>\r\n");
                                    }
                                    sw.Write("    </Polygon>\r\n");
                                    sw.Write("    <Polygon>\r\n");
                                    sw.Write("      <outerBoundaryIs>\r\n");
                                    sw.Write("        <LinearRing>\r\n");
                                    sw.Write("          <coordinates>\r\n");
                                    // The next ring starts with the previous and current points,
                                    // so the next j adds the third corner and plist[j - 2] then
                                    // closes it.
                                    sw.Write(((Point)plist[j-1]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j - 1]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j - 1]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                                    sw.Write(((Point)plist[j]).x.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).y.ToString("0.000000", CultureInfo.InvariantCulture) + "," + ((Point)plist[j]).z.ToString("0.000000", CultureInfo.InvariantCulture) + "\r\n");
                                }
                            }
                        }
                    }
                    // Closes the Polygon for every part type, including the last triangle of a fan
                    // or strip.
                    if (flat)
                    {
                        sw.Write("      <altitudeMode>clampToGround</altitudeMode>\r\n");
                    }
                    else
                    {
                        sw.Write("      <altitudeMode>absolute</altitudeMode>\r\n");
                    }
                    sw.Write("    </Polygon>\r\n");
                    // Emptied so the next part collects only its own points.
                    plist.Clear();
                }
            }
            if (partStarts.Length > 1)
            {
                sw.Write("    </MultiGeometry>\r\n");
            }
            sw.Write("  </Placemark>\r\n");
        }
    }
}
