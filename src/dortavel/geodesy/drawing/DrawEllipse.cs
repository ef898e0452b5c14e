using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// Outline of an ellipse by its elements like
    /// center
    /// axes
    /// azimuth
    /// In default mode (azimuthXY =0, translationX = 0, translationY = 0) the default direction of points can be observed by see GetVertices.
    /// </summary>
    [Serializable]
    public class DrawEllipse : DrawEntity
    {
        /// <summary>
        /// Center, semi axes and azimuth in degrees. z, semiZAxis and azimuthXz are set to 0 by
        /// both constructors.
        /// </summary>
        internal double x;
        internal double y;
        internal double z;
        internal double semiMajorAxis;
        internal double semiMinorAxis;
        internal double semiZAxis;
        internal double azimuthXy;
        internal double azimuthXz;

        /// <summary>
        /// internal constructor to create a ellipse instance.
        /// </summary>
        /// <param name="id">Internal id.</param>
        /// <param name="name">Internal name representation.</param>
        /// <param name="center">Center point.</param>
        /// <param name="semiMajorAxis">Semi axis in first dimension.</param>
        /// <param name="semiMinorAxis">Semi axis in second dimension.</param>
        /// <param name="azi">Azimuth of the first dimension of the ellipse (clockwise to y axis)</param>
        internal DrawEllipse(int id, string name, PointD center, double semiMajorAxis, double semiMinorAxis, double azi)
            : base(id, name)
        {
            this.id = id;
            this.name = name;
            x = center.X;
            y = center.Y;
            z = 0;
            this.semiMajorAxis = semiMajorAxis;
            this.semiMinorAxis = semiMinorAxis;
            semiZAxis = 0;
            azimuthXy = azi;
            azimuthXz = 0;
        }

        /// <summary>
        /// constructor to create a ellipse instance.
        /// </summary>
        /// <param name="id">Internal id.</param>
        /// <param name="name">Internal name representation.</param>
        /// <param name="x">x-coordinates of the center.</param>
        /// <param name="y">y-coordinates of the center.</param>
        /// <param name="semiMajorAxis">Semi axis in first dimension.</param>
        /// <param name="semiMinorAxis">Semi axis in second dimension.</param>
        /// <param name="azi">Azimuth of the first dimension of the ellipse (clockwise to y axis)</param>
        public DrawEllipse(int id, string name, double x, double y, double semiMajorAxis, double semiMinorAxis, double azi)
            : base(id, name)
        {
            this.id = id;
            this.name = name;
            this.x = x;
            this.y = y;
            z = 0;
            this.semiMajorAxis = semiMajorAxis;
            this.semiMinorAxis = semiMinorAxis;
            semiZAxis = 0;
            azimuthXy = azi;
            azimuthXz = 0;
        }

        /// <summary>
        /// Returns the calculated points of the ellipses as defined in this class.
        /// </summary>
        /// <returns>The unfilled representation of the ellipse as DrawPoints.</returns>
        public override DrawPoint[] GetVertices()
        {
            // draw center as point
            return new DrawPoint[1]{new DrawPoint(id, name, new PointD(x, y), DrawPoint.PointSymbol.Default)};
        }

        /// <summary>
        /// Translates a shape by the given translation
        /// </summary>
        /// <param name="translation">Translation to apply</param>
        /// <returns>A new entity translated</returns>
        internal DrawEllipse Translate(PointD translation)
        {
            // Only the center moves. Axes and azimuth are copied unchanged.
            return new DrawEllipse(id, name, x + translation.X, y + translation.Y,
                                   semiMajorAxis, semiMinorAxis, azimuthXy);
        }

        /// <summary>
        /// Returns the estimated center of gravity in 3D coordinates space.
        /// </summary>
        /// <returns>Center as DrawPoint object.</returns>
        public override DrawPoint GetCenterOfGravity()
        {
            return new DrawPoint(id, name, x, y, z, DrawPoint.PointSymbol.Default);
        }

        /// <summary>
        /// Returns the length of the diameter in the first dimension.
        /// </summary>
        /// <returns>The length of the diameter of major axe (also 2*semiMajorAxis).</returns>
        public override double GetLength2D()
        {
            return semiMajorAxis * 2;
        }

        /// <summary>
        /// Returns the length of the diameter in the first dimension.
        /// </summary>
        /// <returns>The length of the diameter of major axe (also 2*semiMajorAxis).</returns>
        public override double GetLength3D()
        {
            // semiZAxis is always 0 from both constructors, so this returns twice the major semi
            // axis unless the field is changed elsewhere.
            if (semiMajorAxis > semiZAxis) return semiMajorAxis * 2;
            return semiZAxis * 2;
        }

        /// <summary>
        /// Returns the estimated center of gravity of the polyline object projected on the 2D coordinatenspace.
        /// </summary>
        /// <returns>The center point of the object.</returns>
        internal PointD GetCenterPoint()
        {
            return new PointD(x, y);
        }

        /// <summary>
        /// Axis-aligned corners (lower-left, upper-right) of the scaled, translated ellipse.
        /// Azimuth is ignored here.
        /// </summary>
        internal PointD[] GetAnchorPoints(PointD translation, double scaleFactor)
        {
            return new PointD[2]{new PointD(x - semiMajorAxis * scaleFactor + translation.X, y - semiMinorAxis * scaleFactor + translation.Y), new PointD(x + semiMajorAxis * scaleFactor + translation.X, y + semiMinorAxis * scaleFactor + translation.Y)};
        }

        /// <summary>
        /// Returns the vertices of the embedding rect of the ellipse
        /// </summary>
        private double[] GetEmbeddingRectVertices()
        {
            // Same corner construction as the rectangle, unscaled. With axes 4/3 at azimuth 0 the
            // corners are (x±4, y±3).
            double alpha = Math.Atan(semiMinorAxis / semiMajorAxis);
            double beta = (azimuthXy * Math.PI / 180) - alpha;
            double rDot = Math.Sqrt(Math.Pow(semiMajorAxis, 2) + Math.Pow(semiMinorAxis, 2));
            double x1 = x + rDot * Math.Cos(beta);
            double y1 = y + rDot * Math.Sin(beta);

            beta = (azimuthXy * Math.PI / 180) + alpha;
            double x2 = x + rDot * Math.Cos(beta);
            double y2 = y + rDot * Math.Sin(beta);

            beta = Math.PI + (azimuthXy * Math.PI / 180) - alpha;
            double x3 = x + rDot * Math.Cos(beta);
            double y3 = y + rDot * Math.Sin(beta);

            beta = Math.PI + (azimuthXy * Math.PI / 180) + alpha;
            double x4 = x + rDot * Math.Cos(beta);
            double y4 = y + rDot * Math.Sin(beta);

            return new double[]{x1, y1, x2, y2, x3, y3, x4, y4};
        }

        /// <summary>
        /// Returns the graphical extents of the ellipse
        /// </summary>
        public override RectangleF GetExtents()
        {
            // The box encloses the rotated bounding rectangle rather than the ellipse itself. When
            // rotated it is larger than the ellipse's tight bounds.
            double[] vertices = GetEmbeddingRectVertices();
            double x1 = vertices[0];
            double y1 = vertices[1];
            double x2 = vertices[2];
            double y2 = vertices[3];
            double x3 = vertices[4];
            double y3 = vertices[5];
            double x4 = vertices[6];
            double y4 = vertices[7];

            double minX = x1;
            double minY = y1;
            if (x2 < minX)
            {
                minX = x2;
            }
            if (y2 < minY)
            {
                minY = y2;
            }
            if (x3 < minX)
            {
                minX = x3;
            }
            if (y3 < minY)
            {
                minY = y3;
            }
            if (x4 < minX)
            {
                minX = x4;
            }
            if (y4 < minY)
            {
                minY = y4;
            }

            double maxX = x1;
            double maxY = y1;
            if (x2 > maxX)
            {
                maxX = x2;
            }
            if (y2 > maxY)
            {
                maxY = y2;
            }
            if (x3 > maxX)
            {
                maxX = x3;
            }
            if (y3 > maxY)
            {
                maxY = y3;
            }
            if (x4 > maxX)
            {
                maxX = x4;
            }
            if (y4 > maxY)
            {
                maxY = y4;
            }
            // float keeps about seven significant digits, so large survey coordinates lose
            // precision in the box.
            return new RectangleF((float)minX, (float)minY, (float)(maxX - minX), (float)(maxY - minY));
        }

        /// <summary>
        /// Input values are taken as metres: cm multiplies by 100, km divides by 1000, mm
        /// multiplies by 1000. Other units pass through unchanged.
        /// </summary>
        protected override double ConvertToUnit(double value, LayerStyle.DataUnit outputUnit)
        {
            switch (outputUnit)
            {
                case LayerStyle.DataUnit.cm:
                    return value * 100;
                case LayerStyle.DataUnit.km:
                    return value / 1000;
                case LayerStyle.DataUnit.mm:
                    return value * 1000;
            }
            return value;
        }

        public override string GetLabelValue(LayerStyle.LayerLabelContent labelContent)
        {
            // Stays null for a label value not listed below, and the export then writes no TEXT
            // entity.
            string labelValue = null;
            DrawPoint cog = GetCenterOfGravity();
            switch (labelContent.labelValue)
            {
                case LayerStyle.LayerLabelValue.Ident:
                    labelValue = name;
                    break;
                // Uses the full major axis, so semi axis 1.25 with unit mm and format "0" gives
                // "2500 mm".
                case LayerStyle.LayerLabelValue.VectorLength2D:
                    labelValue = ConvertToUnit(GetLength2D(), labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                case LayerStyle.LayerLabelValue.VectorXY:
                    labelValue = ConvertToUnit(semiMajorAxis, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString() +
                        " /\n" +
                        ConvertToUnit(semiMinorAxis, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                case LayerStyle.LayerLabelValue.LocationXY:
                    labelValue = ConvertToUnit(cog.x, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString() +
                        " /\n" +
                        ConvertToUnit(cog.y, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                case LayerStyle.LayerLabelValue.LocationXYZ:
                    labelValue = ConvertToUnit(cog.x, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString() +
                        " /\n" +
                        ConvertToUnit(cog.y, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString() +
                        " /\n" +
                        ConvertToUnit(cog.z, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                case LayerStyle.LayerLabelValue.LocationZ:
                    labelValue = ConvertToUnit(cog.z, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
            }
            cog = null;
            return labelValue;
        }

        /// <summary>
        /// Method to check whether this object passes the given filter.        
        /// </summary>
        /// <param name="filter">Filter to check.</param>
        /// <returns>true, if this object passes the given filter. false if filter was not passed or filter is null.</returns>
        internal override bool CheckFilter(DrawFilter filter, PointD translation)
        {
            // no filter given, object always shown
            if (filter == null)
            {
                return true;
            }
            // The corners of the rotated bounding rectangle stand in for the ellipse. Those
            // corners lie outside the curve, so an ellipse can pass even when none of its outline
            // is inside the box.
            double[] anchorPoints = GetEmbeddingRectVertices();
            double x1 = anchorPoints[0];
            double y1 = anchorPoints[1];
            double x2 = anchorPoints[2];
            double y2 = anchorPoints[3];
            double x3 = anchorPoints[4];
            double y3 = anchorPoints[5];
            double x4 = anchorPoints[6];
            double y4 = anchorPoints[7];
            // check box
            if ((x1 + translation.X >= filter.CoordinatesMin[0] && x1 + translation.X <= filter.CoordinatesMax[0] &&
                y1 + translation.Y >= filter.CoordinatesMin[1] && y1 + translation.Y <= filter.CoordinatesMax[1]) ||
                (x2 + translation.X >= filter.CoordinatesMin[0] && x2 + translation.X <= filter.CoordinatesMax[0] &&
                 y2 + translation.Y >= filter.CoordinatesMin[1] && y2 + translation.Y <= filter.CoordinatesMax[1]) ||
                (x3 + translation.X >= filter.CoordinatesMin[0] && x3 + translation.X <= filter.CoordinatesMax[0] &&
                 y3 + translation.Y >= filter.CoordinatesMin[1] && y3 + translation.Y <= filter.CoordinatesMax[1]) ||
                (x4 + translation.X >= filter.CoordinatesMin[0] && x4 + translation.X <= filter.CoordinatesMax[0] &&
                 y4 + translation.Y >= filter.CoordinatesMin[1] && y4 + translation.Y <= filter.CoordinatesMax[1]))
            {
                // check length
                double len = GetLength2D();
                // Inclusive length bounds apply to twice the major semi axis.
                if ((len >= filter.LengthMin) && (len <= filter.LengthMax))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        internal override void ExportToDxf(ref StreamWriter sw, ref Layer layer, string outputLayerName, double pixelSize)
        {
            // The center is translated once here, and every vertex is then built around this
            // translated center.
            DrawEllipse translatedEntity = Translate(layer.GetTranslation());
            DrawPoint cog = translatedEntity.GetCenterOfGravity();
            sw.WriteLine("  0");
            sw.WriteLine("POLYLINE");
            sw.WriteLine("  8");
            sw.WriteLine(outputLayerName);
            sw.WriteLine(" 70");
            // Flag 9 makes a closed 3D polyline, so the last vertex at 350 degrees joins back to
            // the one at 0.
            sw.WriteLine("9");
            sw.WriteLine(" 66"); // VERTEX CHAIN FLAG
            sw.WriteLine("1");
            // Turns the clockwise azimuth into the rotation handed to the stake-out. The trailing
            // + 0 leaves the value unchanged.
            double rotationAngle = 360 - azimuthXy + 0;
            // Steps of 10 degrees give 36 vertices. A smaller step gives a smoother outline with
            // more vertices.
            for (double d = 0; d < 360; d += 10)
            {
                // A point on the axis-aligned scaled ellipse, with the major axis along x and the
                // minor axis along y.
                DrawPoint tmpPoint = new DrawPoint(0, null, cog.x + (semiMajorAxis * layer.GetScaleFactor() * Math.Cos(d * Math.PI / 180)), cog.y + (semiMinorAxis * layer.GetScaleFactor() * Math.Sin(d * Math.PI / 180)), 0, DrawPoint.PointSymbol.Default);
                // Distance and azimuth from the center, with the point then staked out again at
                // the rotated angle. This rotates it about the center while keeping its radius.
                double distance = Drawing2D.GetDistance(cog, tmpPoint);
                double angle = Drawing2D.GetAzimuth(cog, tmpPoint);
                PointD vertex = Drawing2D.GetPointByStakeOut(cog, angle + rotationAngle, distance);
                sw.WriteLine("  0");
                sw.WriteLine("VERTEX");
                sw.WriteLine("  8");
                sw.WriteLine(outputLayerName);
                sw.WriteLine(" 10");
                sw.WriteLine(vertex.X.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(vertex.Y.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 30");
                // Every vertex takes the center's z, so the outline is flat.
                sw.WriteLine(cog.z.ToString(CultureInfo.InvariantCulture));
            }
            sw.WriteLine("  0");
            sw.WriteLine("SEQEND");
            string _label = translatedEntity.GetLabelValue(layer.GetStyle().GetLabelContent());
            if (_label != null)
            {
                // A TEXT entity holds one line, so the multi-line labels are joined with spaces.
                _label = _label.Replace("\n", " ");
                sw.WriteLine("  0");
                sw.WriteLine("TEXT");
                sw.WriteLine("  8");
                // Labels go on a separate layer named after the geometry layer with the suffix
                // -TEXT.
                sw.WriteLine(outputLayerName + "-TEXT");
                double angle = azimuthXy;
                if (azimuthXy > 90.0 && azimuthXy < 270.0) angle -= 180;
                // The anchor is staked out from the center by the unscaled major semi axis, so it
                // does not follow the layer scale factor.
                PointD p = Drawing2D.GetPointByStakeOut(cog, angle, semiMajorAxis);
                sw.WriteLine(" 10");
                sw.WriteLine(p.X.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(p.Y.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 30");
                sw.WriteLine(cog.z.ToString(CultureInfo.InvariantCulture));
                // Codes 11/21/31 give the alignment point, which is used because 72 and 73 are
                // non-zero.
                sw.WriteLine(" 11");
                sw.WriteLine(p.X.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 21");
                sw.WriteLine(p.Y.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 31");
                sw.WriteLine(cog.z.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 40");
                // The text height is the font size multiplied by the size of one pixel in drawing
                // units.
                sw.WriteLine((layer.GetStyle().GetLabelFont().Size * pixelSize).ToString("0.00", CultureInfo.InvariantCulture));
                sw.WriteLine("  1");
                sw.WriteLine(_label);
                // Justification 2/2 places the text right-aligned and middle-aligned on the
                // alignment point.
                sw.WriteLine(" 72");
                sw.WriteLine("  2");
                sw.WriteLine(" 73");
                sw.WriteLine("  2");
            }
        }
    }
}
