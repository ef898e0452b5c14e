namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// One vertex of a geometry; Z is NaN for a 2D coordinate.
    /// </summary>
    public class Coordinate
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public Coordinate(double x, double y) : this(x, y, double.NaN)
        {
        }

        public Coordinate(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
