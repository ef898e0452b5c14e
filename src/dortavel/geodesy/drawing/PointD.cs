using System;
using System.Drawing;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// A point in real (map) coordinates with double precision. It is a class, so a variable can
    /// hold null until a value is computed, as the extents getters expect.
    /// </summary>
    [Serializable]
    public class PointD
    {
        public double X { get; set; }
        public double Y { get; set; }

        public PointD()
        {
        }

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        public PointD(PointF point)
        {
            X = point.X;
            Y = point.Y;
        }

        public PointF ToPointF()
        {
            return new PointF((float)X, (float)Y);
        }

        /// <summary>
        /// Returns a new point moved by the given offset; this point is not changed.
        /// </summary>
        public PointD Add(PointD offset)
        {
            return new PointD(X + offset.X, Y + offset.Y);
        }

        internal DrawPoint ToDrawPoint()
        {
            return new DrawPoint(0, null, X, Y, 0);
        }
    }
}
