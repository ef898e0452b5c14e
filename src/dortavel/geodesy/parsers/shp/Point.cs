namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Mutable holder. Records keep these in ArrayLists and assign fields through casts; as a
    /// class, that changes the stored point in place.
    /// </summary>
    public class Point
    {
        public Point()
        {
        }

        /// <summary>
        /// z and m stay 0.
        /// </summary>
        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Copy of a point
        /// </summary>
        /// <param name="pt"></param>
        public Point(Point pt)
        {
            this.x = pt.x;
            this.y = pt.y;
            this.z = pt.z;
            this.m = pt.m;
        }

        /// <summary>
        /// X coordinate
        /// </summary>
        public double x;

        /// <summary>
        /// Y coordinate
        /// </summary>
        public double y;

        /// <summary>
        /// Z coordinate
        /// </summary>
        public double z;

        /// <summary>
        /// Msasure
        /// </summary>
        public double m;
    }
}
