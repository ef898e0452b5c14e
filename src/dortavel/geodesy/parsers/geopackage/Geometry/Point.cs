namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// A point holds one coordinate, which may be null.
    /// </summary>
    public class Point : Geometry
    {
        Coordinate _coord;

        /// <summary>
        /// Returns the coordinate as Coordinate.
        /// </summary>
        public Coordinate Coordinate { get { return _coord; } }

        /// <summary>
        /// Returns the number of geometries for this instance.
        /// </summary>
        public override int NumGeometries { get { if (_coord != null)return 1; return 0; } }

        /// <summary>
        /// Returns the number of coordinates for this instance.
        /// This includes any children that may be part of this geometry.
        /// </summary>
        public override int NumPoints { get { if (_coord != null)return 1; return 0; } }

        /// <summary>
        /// Returns an array of geometries that constitute this geometry.
        /// </summary>
        /// <returns>Returns an array with this geometry only.</returns>
        public override Geometry[] GetGeometries()
        {
            return new Geometry[] { this };
        }

        /// <summary>
        /// Returns all coordinates for this geometry.
        /// </summary>
        /// <returns>Returns all coordinates for this geometry.</returns>
        public override Coordinate[] GetCoordinates()
        {
            // Always one entry, even when the coordinate is null, so its length can differ from
            // NumPoints.
            return new Coordinate[] { _coord };
        }

        /// <summary>
        /// Use this method to set new coordinates. Will replace all coordinates.
        /// Hence the length of the new coordinates must be the same as for the old coordinates.
        /// </summary>
        /// <param name="newCoords">The new coordinates</param>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Only the first entry is used; an empty array throws IndexOutOfRangeException.
            _coord = newCoords[0];
        }

        /// <summary>
        /// Use this constructor to create a point from a coordinate.
        /// </summary>
        /// <param name="coord">Coordinate of point.</param>
        public Point(Coordinate coord)
        {
            _coord = coord;
        }
    }
}
