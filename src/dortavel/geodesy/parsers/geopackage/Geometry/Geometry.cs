namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Base of the geometry model. The defaults below report no parts, no points and null arrays,
    /// so callers that combine results must handle null from a type that overrides nothing.
    /// </summary>
    public class Geometry
    {
        private object _objId;
        private int _srsId;

        private GpkgBinaryHeader _gpkgHeader;

        /// <summary>
        /// Geometry object id.
        /// </summary>
        public object ObjectId
        {
            get
            {
                return _objId;
            }
            set
            {
                _objId = value;
            }
        }

        /// <summary>
        /// Geometry srs id.
        /// </summary>
        public int SrsId
        {
            get
            {
                return _srsId;
            }
            set
            {
                _srsId = value;
            }
        }

        /// <summary>
        /// Gpkg binary header
        /// </summary>
        public GpkgBinaryHeader GpkgBinaryHeader
        {
            get
            {
                return _gpkgHeader;
            }
            set
            {
                _gpkgHeader = value;
            }
        }

        /// <summary>
        /// Returns the number of geometries for this instance.
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        public virtual int NumGeometries { get { return 0; } }

        /// <summary>
        /// Returns the number of coordinates for this instance.
        /// This includes any children that may be part of this geometry.
        /// </summary>
        public virtual int NumPoints { get { return 0; } }

        /// <summary>
        /// Returns an array of geometries that constitute this geometry.
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        /// <returns>Returns an array of geometries.</returns>
        public virtual Geometry[] GetGeometries() { return null; }

        /// <summary>
        /// Returns all coordinates for this geometry.
        /// This includes any children that this geometry may have.
        /// Repeated coordinates are never removed.
        /// </summary>
        /// <returns>Returns all coordinates for this geometry.</returns>
        public virtual Coordinate[] GetCoordinates() { return null; }

        /// <summary>
        /// Use this method to set new coordinates. Will replace all coordinates.
        /// Hence the length of the new coordinates must be the same as for the old coordinates.
        /// </summary>
        /// <param name="newCoords">The new coordinates</param>
        public virtual void SetCoordinates(Coordinate[] newCoords) { }
    }
}
