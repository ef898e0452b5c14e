/*
 * Collects points, two-point lines and polygons, each with an HTML description, and writes them as
 * a KML 2.2 file. Each Add method appends the geometry and its description to parallel lists, and
 * WriteFile reads both lists by the same index. WriteFile writes points first, then lines, then
 * polygons, and numbers placemark ids across all three. ExportPointsToKml walks a FileManager's
 * lines and takes the first point of each geometry. It builds labelled attribute rows for that
 * point, adding LV03 and LV95 coordinates for CSV and TXT_ formats, and writes them through a new
 * KmlDocument.
 */
namespace dortavel.geodesy.fileeditor.SpecialParsers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Web;

    using static dortavel.geodesy.fileeditor.GridEdit;

    using dortavel.geodesy.fileeditor.formats;
    using dortavel.geodesy.geosuite.transformer;
    using dortavel.geodesy.geosuite.transformer.reframe;


    /// <summary>
    /// Klasse fŸr Export-Dateiformat KML
    /// </summary>
    public class KmlDocument
    {
        #region private fields

        /// <summary>
        /// Document title written as the KML name; when it is null or empty, WriteFile uses the
        /// output file name instead.
        /// </summary>
        private string _docName;
        /// <summary>
        /// Point geometries; index i here belongs to description i in _pointDescriptions, and each
        /// Add method appends to both lists together.
        /// </summary>
        private List<Point> _points;
        private List<string> _pointDescriptions;
        /// <summary>
        /// Each line is stored as a two-element array holding the start point and then the end
        /// point.
        /// </summary>
        private List<Point[]> _lines;
        private List<string> _lineDescriptions;
        /// <summary>
        /// Polygon vertex arrays are stored by reference, so later changes the caller makes to an
        /// array show up in the written file.
        /// </summary>
        private List<Point[]> _polygons;
        private List<string> _polygonDescriptions;

        #endregion

        #region constructors

        /// <summary>
        /// Leaves the name null, so WriteFile names the document after the output file.
        /// </summary>
        public KmlDocument()
        {
            this._points = new List<Point>();
            this._pointDescriptions = new List<string>();

            this._lines = new List<Point[]>();
            this._lineDescriptions = new List<string>();

            this._polygons = new List<Point[]>();
            this._polygonDescriptions = new List<string>();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="KmlDocument"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        public KmlDocument(string name)
        {
            // A null or empty name makes WriteFile use the output file name instead.
            this._docName = name;

            this._points = new List<Point>();
            this._pointDescriptions = new List<string>();

            this._lines = new List<Point[]>();
            this._lineDescriptions = new List<string>();

            this._polygons = new List<Point[]>();
            this._polygonDescriptions = new List<string>();
        }

        #endregion

        #region public methods

        /// <summary>
        /// The description is stored verbatim and later placed inside CDATA, so it may hold HTML
        /// markup but must not contain the sequence ]]&gt;.
        /// </summary>
        internal void AddPoint(Point point, string description)
        {
            this._points.Add(point);
            this._pointDescriptions.Add(description);
        }

        internal void AddPoint(Point point, string[][] attributes)
        {
            this._points.Add(point);

            // Builds a borderless two-column HTML table with one row per attribute:
            // attributes[i][0] is the label and attributes[i][1] the value, so each inner array
            // needs at least two elements. For example, {{"Id","17"}} gives one row
            // <tr><td>Id:&nbsp;&nbsp;</td><td>17</td></tr>. An empty array yields an empty table,
            // and labels and values are inserted without HTML encoding.
            string description = "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            for (var i = 0; i < attributes.Length; i++)
            {
                description += "<tr><td>" + attributes[i][0] + ":&nbsp;&nbsp;</td><td>" + attributes[i][1] + "</td></tr>";
            }

            description += "</table>";
            this._pointDescriptions.Add(description);
        }

        /// <summary>
        /// WriteFile emits the two points as a LineString, start first.
        /// </summary>
        internal void AddLine(Point pointStart, Point pointEnd, string description)
        {
            this._lines.Add(new[] { pointStart, pointEnd });
            this._lineDescriptions.Add(description);
        }

        internal void AddLine(Point pointStart, Point pointEnd, string[][] attributes)
        {
            this._lines.Add(new[] { pointStart, pointEnd });

            // Same table layout as the attribute overload of AddPoint.
            string description = "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            for (var i = 0; i < attributes.Length; i++)
            {
                description += "<tr><td>" + attributes[i][0] + ":&nbsp;&nbsp;</td><td>" + attributes[i][1] + "</td></tr>";
            }

            description += "</table>";
            this._lineDescriptions.Add(description);
        }

        /// <summary>
        /// WriteFile reads the first vertex's Id for the placemark name, so the array needs at
        /// least one point.
        /// </summary>
        internal void AddPolygon(Point[] points, string description)
        {
            this._polygons.Add(points);
            this._polygonDescriptions.Add(description);
        }

        internal void AddPolygon(Point[] points, string[][] attributes)
        {
            this._polygons.Add(points);

            // Same table layout as the attribute overload of AddPoint.
            string description = "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            for (var i = 0; i < attributes.Length; i++)
            {
                description += "<tr><td>" + attributes[i][0] + ":&nbsp;&nbsp;</td><td>" + attributes[i][1] + "</td></tr>";
            }

            description += "</table>";
            this._polygonDescriptions.Add(description);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Runs HttpUtility.HtmlEncode and then replaces every char with a code above 127 by a
        /// decimal numeric reference, so the result holds only ASCII. For example, 'é' (233)
        /// becomes &amp;#233;. Null returns an empty string.
        /// </summary>
        private static string HtmlEncode(string text)
        {
            if (text == null)
            {
                return "";
            }

            char[] chars = HttpUtility.HtmlEncode(text).ToCharArray();
            // Initial capacity is the input length plus ten percent to leave room for entity text;
            // the StringBuilder grows beyond it as needed.
            var result = new StringBuilder(text.Length + (int)(text.Length * 0.1));

            foreach (char c in chars)
            {
                int value = Convert.ToInt32(c);
                if (value > 127)
                {
                    result.AppendFormat("&#{0};", value);
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Creates or overwrites filename and writes the whole document in one pass. A failure to
        /// open the file is rethrown as FileWritingException, and the original exception is not
        /// passed on.
        /// </summary>
        internal void WriteFile(string filename)
        {
            FileStream fStream = null;
            StreamWriter sWriter = null;
       
            try
            {
                fStream = new FileStream(filename, FileMode.Create);
                // Encoding.UTF8 writes a byte order mark before the XML declaration; the
                // declaration names the same encoding.
                sWriter = new StreamWriter(fStream, Encoding.UTF8);
            }
            catch
            {
                throw new FileWritingException(filename, 0);
            }

            sWriter.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            sWriter.Write("<kml xmlns=\"http://www.opengis.net/kml/2.2\">\r\n");
            sWriter.Write("<Document>\r\n");
            // With no name and a filename of survey.kml, for example, the document is named
            // survey.
            if (this._docName != null && this._docName != "")
            {
                sWriter.Write("  <name>" + HtmlEncode(this._docName) + "</name>\r\n");
            }
            else
            {
                sWriter.Write("  <name>" + HtmlEncode(Path.GetFileNameWithoutExtension(filename)) + "</name>\r\n");
            }
                
            // Points
            for (int i = 0; i < this._points.Count; i++)
            {
                // The placemark name falls back to the 1-based position when the point has no Id;
                // the id attribute below always uses the position.
                string id = (i + 1).ToString();
                if (this._points[i].Id != null)
                {
                    id = (this._points[i].Id).ToString();
                }

                sWriter.Write("  <Placemark id=\"" + (i + 1).ToString() + "\">\r\n");
                sWriter.Write("    <name>" + HtmlEncode(id.TrimEnd()) + "</name>\r\n");
                // The description goes into CDATA unescaped, so table markup from AddPoint stays
                // HTML.
                sWriter.Write("    <description><![CDATA[" + this._pointDescriptions[i] + "]]></description>\r\n");
                sWriter.Write("    <Point>\r\n");
                // KML reads coordinates as lon,lat,alt, so E must be longitude and N latitude
                // here. ToString uses the invariant culture, so the numbers always use a decimal
                // point.
                sWriter.Write("      <coordinates>" + this._points[i].E.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._points[i].N.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._points[i].H.ToString("0.00", CultureInfo.InvariantCulture) + "</coordinates>\r\n");
                sWriter.Write("    </Point>\r\n");
                sWriter.Write("  </Placemark>\r\n");
            }

            // Lines
            for (int i = 0; i < this._lines.Count; i++)
            {
                string id = (i + 1).ToString();
                if (this._lines[i][0].Id != null)
                {
                    id = (this._lines[i][0].Id).ToString();
                }

                // Placemark ids continue after the points: with 3 points, the first line gets id
                // 4.
                sWriter.Write("  <Placemark id=\"" + (this._points.Count + i + 1).ToString() + "\">\r\n");
                sWriter.Write("    <name>" + HtmlEncode(id.TrimEnd()) + "</name>\r\n");
                sWriter.Write("    <description><![CDATA[" + this._lineDescriptions[i] + "]]></description>\r\n");
                sWriter.Write("    <LineString>\r\n");
                sWriter.Write("      <coordinates>\r\n");
                // Every stored point of the line is written as one E,N,H triple per row.
                for (var j = 0; j < this._lines[i].Length; j++)
                {
                    sWriter.Write("        " + this._lines[i][j].E.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._lines[i][j].N.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._lines[i][j].H.ToString("0.00", CultureInfo.InvariantCulture) + "\r\n");
                }

                sWriter.Write("      </coordinates>\r\n");
                // With absolute, viewers read the third coordinate as height above sea level
                // instead of placing the line on the ground.
                sWriter.Write("      <altitudeMode>absolute</altitudeMode>\r\n");
                sWriter.Write("    </LineString>\r\n");
                sWriter.Write("  </Placemark>\r\n");
            }

            // Polygons
            for (int i = 0; i < this._polygons.Count; i++)
            {
                string id = (i + 1).ToString();
                // Reading the first vertex needs a non-empty array; an empty one throws
                // IndexOutOfRangeException and ends the write.
                if (this._polygons[i][0].Id != null)
                {
                    id = (this._polygons[i][0].Id).ToString();
                }

                // With 3 points and 2 lines, the first polygon gets id 6.
                sWriter.Write("  <Placemark id=\"" + (this._points.Count + this._lines.Count + i + 1).ToString() + "\">\r\n");
                sWriter.Write("    <name>" + HtmlEncode(id.TrimEnd()) + "</name>\r\n");
                sWriter.Write("    <description><![CDATA[" + this._polygonDescriptions[i] + "]]></description>\r\n");
                sWriter.Write("    <Polygon>\r\n");
                sWriter.Write("      <outerBoundaryIs>\r\n");
                sWriter.Write("        <LinearRing>\r\n");
                sWriter.Write("          <coordinates>\r\n");
                // Each row pairs vertex j with vertex j+1, so vertices A, B, C are written as the
                // rows "A B" and "B C". A single-vertex polygon writes no coordinates, and no
                // closing vertex is added to the array as given.
                for (var j = 0; j < this._polygons[i].Length - 1; j++)
                {
                    sWriter.Write("            " + this._polygons[i][j].E.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._polygons[i][j].N.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._polygons[i][j].H.ToString("0.00", CultureInfo.InvariantCulture) +
                                                  " " + this._polygons[i][j + 1].E.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._polygons[i][j + 1].N.ToString("0.000000", CultureInfo.InvariantCulture) + "," + this._polygons[i][j + 1].H.ToString("0.00", CultureInfo.InvariantCulture) + "\r\n");
                }

                sWriter.Write("            </coordinates>\r\n");
                sWriter.Write("          </LinearRing>\r\n");
                sWriter.Write("        </outerBoundaryIs>\r\n");
                sWriter.Write("      <altitudeMode>absolute</altitudeMode>\r\n");
                sWriter.Write("    </Polygon>\r\n");
                sWriter.Write("  </Placemark>\r\n");
            }

            sWriter.Write("</Document>\r\n");
            sWriter.Write("</kml>\r\n");

            if (sWriter != null)
            {
                // Closing the writer flushes the buffered text to the file.
                sWriter.Close();
            }

            if (fStream != null)
            {
                fStream.Close();
            }
        }

        /// <summary>
        /// Builds a separate KmlDocument titled outputtitle; the instance this is called on is
        /// neither read nor changed. Lines without geometry, with no points, or whose processing
        /// throws are left out without any warning.
        /// </summary>
        public void ExportPointsToKml(ref FileManager fileman, string outputfile, string outputtitle, CultureInfo language)
        {
            var doc = new KmlDocument(outputtitle);

           for (int i = 0; i < fileman.Lines.Count; i++)
            {
                FileLine l = fileman.Lines[i];
                Geometry g = fileman.GetGeometry(i);
                if (g == null)
                {
                    continue;
                }

                Point[] points = g.GetPoints();
                try
                {
                    if (points != null && points.Length != 0)
                    {
                        l.GetAttributeByKey(KeyAttribute.Ident, false);
                        Point p1;
                        // Only the first point of each geometry is exported, with the Ident
                        // attribute as its Id; the height is passed on only for 3D points, and the
                        // two-coordinate constructor is used otherwise.
                        if (points[0].GetDimension().Equals(Dimension.PositionAndHeight_3D))
                        {
                            p1 = new Point(l.GetAttributeByKey(KeyAttribute.Ident, false), points[0].E, points[0].N, points[0].H);
                        }
                        else
                        {
                            p1 = new Point(l.GetAttributeByKey(KeyAttribute.Ident, false), points[0].E, points[0].N);
                        }

                        var atts = new List<string[]>();

                        // Pairs each value of the line with the attribute definition at the same
                        // index of the line type.
                        for (int j = 0; j < l.Attributes.Length; j++)
                        {
                            FileAttribute fa = null;
                            try
                            {
                                // A missing definition leaves fa null instead of failing, and the
                                // value is still processed below.
                                fa = l.Type.Attributes[j];
                            }
                            catch (Exception)
                            {
                            }

                            // Hidden attributes and null or empty values produce no row.
                            if (fa != null && fa.Visibility == Visibility.Hidden)
                            {
                                continue;
                            }

                            if (l.Attributes[j] == null || l.Attributes[j].ToString() == "")
                            {
                                continue;
                            }

                            string value;
                            try
                            {
                                // A null fa makes this throw, so the catch falls back to the raw
                                // ToString of the value.
                                if (fa.DataType == DataType.Bool)
                                {
                                    // Booleans become the localized yes or no text; other types
                                    // use the file manager's formatting for that attribute.
                                    if ((bool)l.Attributes[j])
                                    {
                                        value = LangResx.GetString("grid_msgYes", language);
                                    }
                                    else
                                    {
                                        value = LangResx.GetString("grid_msgNo", language);
                                    }
                                }
                                else
                                {
                                    value = fileman.ToString(l.Attributes[j], fa);
                                }
                            }
                            catch (Exception)
                            {
                                value = l.Attributes[j].ToString();
                            }
                            
                            // For CSV and TXT_ formats the coordinate columns are replaced by
                            // computed coordinate rows; other formats list every visible attribute
                            // under its description. A null fa throws at this point, and the outer
                            // catch then drops the whole point.
                            if (fileman.Format.Name == "CSV" || fileman.Format.Name.StartsWith("TXT_"))
                            {
                                if (fa.Key == KeyAttribute.Ident)
                                {
                                    atts.Add(new[] { LangResx.GetString("kml_msgId", language), value });
                                }
                                else if (fa.Key == KeyAttribute.CoordE_X_Lon)
                                {
                                    // oldSys stays true unless a transformation throws; when one
                                    // throws, the height row below is taken from the original
                                    // point.
                                    bool oldSys = true;
                                    // Uses a clone of the current culture's number format with an
                                    // apostrophe as group separator. With '.' as decimal
                                    // separator, 2600000.5 formatted as #,0.00 gives 2'600'000.50.
                                    var nHid = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                                    nHid.NumberGroupSeparator = "'";
                                    try
                                    {
                                        // International Projection
                                        var settings = new ReframeSettings();
                                        // Transforms from WGS84 degrees to LV03 first, then reuses
                                        // the same settings with only the output frame changed to
                                        // LV95. Rows for a frame are added only when its result
                                        // point is not null.
                                        settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D;
                                        settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
                                        var transformer = new ReframeTransformer(settings);
                                        Point pCH;
                                        transformer.Execute(p1, 0, true, out pCH);
                                        if (pCH != null)
                                        {
                                            atts.Add(new[] { LangResx.GetString("kml_msgYLv03", language), pCH.E.ToString("#,0.00", nHid) });
                                            atts.Add(new[] { LangResx.GetString("kml_msgXLv03", language), pCH.N.ToString("#,0.00", nHid) });
                                            // The height row appears only for 3D input points.
                                            if (p1.GetDimension().Equals(Dimension.PositionAndHeight_3D))
                                            {
                                                atts.Add(new[] { LangResx.GetString("kml_msgHLv03", language), pCH.H.ToString("#,0.00", nHid) });
                                            }
                                        }

                                        settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
                                        var transformer2 = new ReframeTransformer(settings);
                                        Point pCHhid;
                                        transformer2.Execute(p1, 0, true, out pCHhid);
                                        if (pCHhid != null)
                                        {
                                            atts.Add(new[] { LangResx.GetString("kml_msgE", language), pCHhid.E.ToString("#,0.00", nHid) });
                                            atts.Add(new[] { LangResx.GetString("kml_msgN", language), pCHhid.N.ToString("#,0.00", nHid) });
                                            if (p1.GetDimension().Equals(Dimension.PositionAndHeight_3D))
                                            {
                                                atts.Add(new[] { LangResx.GetString("kml_msgH", language), pCHhid.H.ToString("#,0.00", nHid) });
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        oldSys = false;
                                    }

                                    // Longitude and latitude rows are added whether or not the
                                    // transformations succeeded, taken from p1's E and N with six
                                    // decimals.
                                    atts.Add(new[] { LangResx.GetString("kml_msgLon", language), p1.E.ToString("0.000000", nHid) });
                                    atts.Add(new[] { LangResx.GetString("kml_msgLat", language), p1.N.ToString("0.000000", nHid) });
                                    // When a transformation threw, the input height is shown under
                                    // the LV03 height label.
                                    if (!oldSys && p1.GetDimension().Equals(Dimension.PositionAndHeight_3D))
                                    {
                                        atts.Add(new[] { LangResx.GetString("kml_msgHLv03", language), p1.H.ToString("#,0.00", nHid) });
                                    }
                                }
                                else if (fa.Key != KeyAttribute.CoordN_Y_Lat && fa.Key != KeyAttribute.CoordH_Z)
                                {
                                    // The N and H columns add no row here, because the rows built
                                    // for the E column already cover them.
                                    atts.Add(new[] { fa.Description, value });
                                }
                            }
                            else
                            {
                                atts.Add(new[] { fa.Description, value });
                            }
                        }
                        // All rows of the line become one HTML table that serves as the point's
                        // description.
                        doc.AddPoint(p1, atts.ToArray());
                    }
                }
                catch (Exception)
                {
                }
            }

            // write kml file
            doc.WriteFile(outputfile);

            // Clear memory
            doc = null;
        }

        #endregion
    }
}
