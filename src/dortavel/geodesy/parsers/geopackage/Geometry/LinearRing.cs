namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// A ring is a single geometry over its own coordinate array; no closure or minimum point count
    /// is checked.
    /// </summary>
    public class LinearRing : Geometry
    {
        Coordinate[] _coord;

        /// <summary>
        /// Returns the number of geometries for this instance.
        /// </summary>
        public override int NumGeometries { get { if (_coord != null)return 1; return 0; } }

        /// <summary>
        /// Returns the number of coordinates for this instance.
        /// This includes any children that may be part of this geometry.
        /// </summary>
        public override int NumPoints { get { if (_coord != null)return _coord.Length; return 0; } }

        /// <summary>
        /// Returns an array of geometries that constitute this geometry.
        /// </summary>
        /// <returns>Returns an array with this geometry only.</returns>
        public override Geometry[] GetGeometries()
        {
            // Returns itself so that callers iterating parts treat a ring like a one-member
            // collection.
            return new Geometry[] { this };
        }

        /// <summary>
        /// Returns all coordinates for this geometry.
        /// </summary>
        /// <returns>Returns all coordinates for this geometry.</returns>
        public override Coordinate[] GetCoordinates()
        {
            // Returns the stored array, not a copy; it is null if the ring was built from null.
            return _coord;
        }

        /// <summary>
        /// Use this method to set new coordinates. Will replace all coordinates.
        /// Hence the length of the new coordinates must be the same as for the old coordinates.
        /// </summary>
        /// <param name="newCoords">The new coordinates</param>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Stores the array as given; any length is accepted, so the point count changes with
            // it.
            _coord = newCoords;
        }

        /// <summary>
        /// Use this constructor to create a LinearRing from an array of coordinates.
        /// </summary>
        /// <param name="points">Coordinates that constitute this geometry.</param>
        public LinearRing(Coordinate[] points)
        {
            _coord = points;
        }
    }
}
