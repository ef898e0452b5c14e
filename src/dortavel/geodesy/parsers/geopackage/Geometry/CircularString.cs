namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Represents a circular String geometry
    /// </summary>
    public class CircularString : Geometry
    {
        /// <summary>
        /// The array is held by reference and may be null, which counts as no points.
        /// </summary>
        private Coordinate[] _coord;
        
        public override int NumGeometries 
        {
            // One geometry when coordinates exist, otherwise zero.
            get { return _coord != null ? 1 : 0; }
        }
        
        /// <summary>
        /// Gets the number of vertices in <see cref="CircularString"/>
        /// </summary>
        public override int NumPoints
        {
            get { return _coord != null ? _coord.Length : 0; }
        }
        
        public override Geometry[] GetGeometries()
        {
            // Returns a new single-element array holding this geometry, so containers treat it as
            // one part.
            return new [] { this };
        }
        
        /// <summary>
        /// Return all points of circularString
        /// </summary>
        public override Coordinate[] GetCoordinates()
        {
            // Returns the internal array itself, not a copy.
            return _coord;            
        }
        
        /// <summary>
        /// Set points of <see cref="CircularString"/>
        /// </summary>
        /// <param name="newCoords"> Coordinates to set</param>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Stores the caller's array directly; no check is made on how many points it holds.
            _coord = newCoords;
        }
        
        /// <summary>
        /// Initialize instance of <see cref="CircularString"/> <see cref="Geometry"/> to its default values
        /// </summary>
        public CircularString(Coordinate[] points)
        {
            _coord = points;        
        }    
    }
}
