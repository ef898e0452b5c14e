using System;
using System.IO;
using System.Drawing;
using System.Globalization;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// Filled rectangle surface. Defined by:
    /// upper-left (-semiMajorAxis,+semiMinorAxis)
    /// upper-right (+semiMajorAxis,+semiMinorAxis)
    /// lower-right (+semiMajorAxis,-semiMinorAxis)
    /// lower-left (-semiMajorAxis,-semiMinorAxis)
    /// in default mode (azimuthXY = 0, translationX = 0, translationY = 0 ). see GetVertices to see the default direction of points/
    /// </summary>
    [Serializable]
    public class DrawRectangle : DrawEntity
    {
        internal double x;
        internal double y;
        internal double z;
        internal double semiMajorAxis;
        internal double semiMinorAxis;
        internal double semiZAxis;
        internal double azimuthXy;
        internal double azimuthXz;

        /// <summary>
        /// internal constructor.
        /// </summary>
        /// <param name="Id">Internal identifier.</param>
        /// <param name="Name">Internal name representation.</param>
        /// <param name="center">Center of the rectangle.</param>
        /// <param name="semiMajorAxis">Major semi axe.</param>
        /// <param name="semiMinorAxis">Minor semi axe.</param>
        /// <param name="azi">Major axe direction (clockwise azimuth), pass 0, if no red.</param>
        internal DrawRectangle(int id, string name, PointD center, double semiMajorAxis, double semiMinorAxis, double azi)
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
        /// constructor.
        /// </summary>
        /// <param name="id">Internal identifier.</param>
        /// <param name="name">Internal name representation.</param>
        /// <param name="x">X coordinate of the center.</param>
        /// <param name="y">Y coordinate of the center.</param>
        /// <param name="semiMajorAxis">Major semi axe.</param>
        /// <param name="semiMinorAxis">Minor semi axe.</param>
        /// <param name="azi">Major axe direction (clockwise azimuth), pass 0, if no red.</param>
        public DrawRectangle(int id, string name, double x, double y, double semiMajorAxis, double semiMinorAxis, double azi)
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
        /// Returns the vertices of the rectangle surface.
        /// </summary>
        /// <returns>Representation of the rectangle surface as DrawPoint objects.</returns>
        public override DrawPoint[] GetVertices()
        {
            // Unscaled corners. Extents and filter checks use these, while the export scales by
            // the layer factor.
            return GetVertices(1);
        }

        /// <summary>
        /// Returns the vertices of the rectangle surface.
        /// </summary>
        /// <param name="scaleFactor">Scaling factor to multiply the dimensions of the rectangle with.</param>
        /// <returns>Representation of the rectangle surface as DrawPoint objects.</returns>
        internal DrawPoint[] GetVertices(double scaleFactor)
        {
            // Half-diagonal angle of the rectangle. With semiMajorAxis 4 and semiMinorAxis 3 it is
            // atan(0.75), about 36.87 degrees. If both axes are 0, 0/0 gives NaN and every vertex
            // becomes NaN.
            double alpha = Math.Atan(semiMinorAxis / semiMajorAxis);
            // Azimuth is stored in degrees and converted to radians here. Math.Cos and Math.Sin
            // then measure beta counterclockwise from the x axis.
            double beta = (azimuthXy * Math.PI / 180) - alpha;
            // The distance from the center to every corner is the scaled half-diagonal. With axes
            // 4 and 3 and scaleFactor 1 it is 5.
            double rDot = Math.Sqrt(Math.Pow(semiMajorAxis * scaleFactor, 2) + Math.Pow(semiMinorAxis * scaleFactor, 2));
            // First corner lies at azimuth minus alpha. With azimuth 0 and axes 4/3 this gives
            // (x+4, y-3).
            double x1 = x + rDot * Math.Cos(beta);
            double y1 = y + rDot * Math.Sin(beta);

            // Second corner lies at azimuth plus alpha, giving (x+4, y+3) in the same example.
            beta = (azimuthXy * Math.PI / 180) + alpha;
            double x2 = x + rDot * Math.Cos(beta);
            double y2 = y + rDot * Math.Sin(beta);

            // Third corner is opposite the second, at 180 degrees plus azimuth minus alpha, giving
            // (x-4, y+3).
            beta = Math.PI + (azimuthXy * Math.PI / 180) - alpha;
            double x3 = x + rDot * Math.Cos(beta);
            double y3 = y + rDot * Math.Sin(beta);

            // Fourth corner is opposite the first, giving (x-4, y-3). The order 1-2-3-4 walks the
            // outline without crossing, and the polyline export relies on that.
            beta = Math.PI + (azimuthXy * Math.PI / 180) + alpha;
            double x4 = x + rDot * Math.Cos(beta);
            double y4 = y + rDot * Math.Sin(beta);

            // All four points share the rectangle's id and take the suffixes _1 to _4. z is not
            // passed, so it is left to DrawPoint.
            return new DrawPoint[4]{new DrawPoint(id, name + "_1", new PointD(x1,y1), DrawPoint.PointSymbol.Default),
                new DrawPoint(id, name + "_2", new PointD(x2,y2), DrawPoint.PointSymbol.Default),
                new DrawPoint(id, name + "_3", new PointD(x3,y3), DrawPoint.PointSymbol.Default),
                new DrawPoint(id, name + "_4", new PointD(x4,y4), DrawPoint.PointSymbol.Default)};
        }

        /// <summary>
        /// Translates a shape by the given translation
        /// </summary>
        /// <param name="translation">Translation to apply</param>
        /// <returns>A new entity translated</returns>
        internal DrawRectangle Translate(PointD translation)
        {
            // Only the center moves. Axes and azimuth are copied, so the shape and rotation stay
            // unchanged.
            return new DrawRectangle(id, name, x + translation.X, y + translation.Y,
                                     semiMajorAxis, semiMinorAxis, azimuthXy);
        }

        /// <summary>
        /// Gets the center point of the estimated center of gravity of the surfaced object.
        /// </summary>
        /// <returns>Point representation of estimated center of gravity.</returns>
        public override DrawPoint GetCenterOfGravity()
        {
            return new DrawPoint(id, name, x, y, z, DrawPoint.PointSymbol.Default);
        }

        /// <summary>
        /// Returns the length of the vector in 2D coordinatenspace (double the length of the major axe).
        /// </summary>
        /// <returns>Current length of the major axe times 2.</returns>
        public override double GetLength2D()
        {
            return semiMajorAxis * 2;
        }

        /// <summary>
        /// Returns the highest possible length of the vector in 3D coordinates space.
        /// </summary>
        /// <returns>The highest possible length of the either the vector or one of its dimensions.</returns>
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
        /// Returns the graphical extents of the rectangular shape
        /// </summary>
        /// <returns>The bounding box of the rectangular shape</returns>
        public override RectangleF GetExtents()
        {
            // The box is built from the rotated corners, so it grows with rotation. For axes 4/3
            // at azimuth 45 degrees the width is about 9.9 instead of 8.
            DrawPoint[] vertices = GetVertices();
            double x1 = vertices[0].x;
            double y1 = vertices[0].y;
            double x2 = vertices[1].x;
            double y2 = vertices[1].y;
            double x3 = vertices[2].x;
            double y3 = vertices[2].y;
            double x4 = vertices[3].x;
            double y4 = vertices[3].y;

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
            // float keeps about seven significant digits. Near coordinates of 5 000 000 the box
            // edges are only exact to about half a unit.
            return new RectangleF((float)minX, (float)minY, (float)(maxX - minX), (float)(maxY - minY));
        }

        /// <summary>
        /// Input values are taken as metres: cm multiplies by 100, km divides by 1000, mm
        /// multiplies by 1000. Any other unit, including m, passes through unchanged.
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
                // Uses the full major axis length, so semi axis 2.5 with unit cm and format "0"
                // gives "500 cm".
                case LayerStyle.LayerLabelValue.VectorLength2D:
                    labelValue = ConvertToUnit(GetLength2D(), labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                case LayerStyle.LayerLabelValue.VectorXY:
                    // The two semi axes go on two lines, separated by " /" and a newline.
                    labelValue = ConvertToUnit(semiMajorAxis, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString() +
                        " /\n" +
                        ConvertToUnit(semiMinorAxis, labelContent.labelUnit).ToString(labelContent.labelValueFormat) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                // The location comes from the stored center. When called on a translated copy, it
                // shows the translated coordinates.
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
            // Corners are taken unscaled and without translation. The translation is added per
            // comparison below.
            DrawPoint[] vertices = GetVertices();
            double x1 = vertices[0].x;
            double y1 = vertices[0].y;
            double x2 = vertices[1].x;
            double y2 = vertices[1].y;
            double x3 = vertices[2].x;
            double y3 = vertices[2].y;
            double x4 = vertices[3].x;
            double y4 = vertices[3].y;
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
                // The length bounds are also inclusive and apply to twice the major semi axis, not
                // to the diagonal.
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
            // Works on a translated copy so this instance keeps its own coordinates.
            DrawRectangle translatedEntity = Translate(layer.GetTranslation());
            // Group code 0 starts an entity and code 8 names its layer.
            sw.WriteLine("  0");
            sw.WriteLine("POLYLINE");
            sw.WriteLine("  8");
            sw.WriteLine(outputLayerName);
            // Flag 9 combines 1 (closed) and 8 (3D polyline), so the fourth vertex is joined back
            // to the first.
            sw.WriteLine(" 70");
            sw.WriteLine("9");
            sw.WriteLine(" 66"); // VERTEX CHAIN FLAG
            sw.WriteLine("1");
            // Corners are scaled about the translated center, and the scale factor changes the
            // size only.
            DrawPoint[] points = translatedEntity.GetVertices(layer.GetScaleFactor());
            sw.WriteLine("  0");
            sw.WriteLine("VERTEX");
            sw.WriteLine("  8");
            sw.WriteLine(outputLayerName);
            sw.WriteLine(" 10");
            sw.WriteLine(points[0].x.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(points[0].y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine(points[0].z.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("  0");
            sw.WriteLine("VERTEX");
            sw.WriteLine("  8");
            sw.WriteLine(outputLayerName);
            sw.WriteLine(" 10");
            sw.WriteLine(points[1].x.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(points[1].y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine(points[1].z.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("  0");
            sw.WriteLine("VERTEX");
            sw.WriteLine("  8");
            sw.WriteLine(outputLayerName);
            sw.WriteLine(" 10");
            sw.WriteLine(points[2].x.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(points[2].y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine(points[2].z.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("  0");
            sw.WriteLine("VERTEX");
            sw.WriteLine("  8");
            sw.WriteLine(outputLayerName);
            sw.WriteLine(" 10");
            sw.WriteLine(points[3].x.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 20");
            sw.WriteLine(points[3].y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(" 30");
            sw.WriteLine(points[3].z.ToString(CultureInfo.InvariantCulture));
            // SEQEND closes the vertex list opened by flag 66.
            sw.WriteLine("  0");
            sw.WriteLine("SEQEND");
            string label = translatedEntity.GetLabelValue(layer.GetStyle().GetLabelContent());
            if (label != null)
            {
                sw.WriteLine("  0");
                sw.WriteLine("TEXT");
                sw.WriteLine("  8");
                // Labels go on a separate layer named after the geometry layer with the suffix
                // -TEXT.
                sw.WriteLine(outputLayerName + "-TEXT");
                double angle = azimuthXy;
                if (azimuthXy > 90.0 && azimuthXy < 270.0) angle -= 180;
                // The label anchor is staked out from the first scaled corner by the unscaled
                // major semi axis along the adjusted angle.
                PointD p = Drawing2D.GetPointByStakeOut(new DrawPoint(id, name, points[0].x, points[0].y, points[0].z, DrawPoint.PointSymbol.Default), angle, semiMajorAxis);
                sw.WriteLine(" 10");
                sw.WriteLine(p.X.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 20");
                sw.WriteLine(p.Y.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 30");
                sw.WriteLine(points[0].z.ToString(CultureInfo.InvariantCulture));
                // Codes 11/21/31 give the alignment point. It is used because 72 and 73 are
                // non-zero, so it is set equal to the first point.
                sw.WriteLine(" 11");
                sw.WriteLine(p.X.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 21");
                sw.WriteLine(p.Y.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 31");
                sw.WriteLine(points[0].z.ToString(CultureInfo.InvariantCulture));
                sw.WriteLine(" 40");
                // The text height is the font size multiplied by the size of one pixel in drawing
                // units.
                sw.WriteLine((layer.GetStyle().GetLabelFont().Size * pixelSize).ToString("0.00", CultureInfo.InvariantCulture));
                sw.WriteLine("  1");
                sw.WriteLine(label.Replace("\r", "").Replace("\n", " "));
                // Horizontal justification 2 and vertical justification 2 place the text
                // right-aligned and middle-aligned on the alignment point.
                sw.WriteLine(" 72");
                sw.WriteLine("  2");
                sw.WriteLine(" 73");
                sw.WriteLine("  2");
            }
        }
    }
}
