namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Generic Curve
    /// </summary>
    public class Curve : Geometry
    {
        /// <summary>
        /// The array is held by reference, so changes to the caller's array show up here.
        /// </summary>
        private Coordinate[] _coord;
        
        public override int NumGeometries 
        {
            // One geometry when coordinates exist; GetGeometries still returns itself even when
            // this count is 0.
            get { return _coord != null ? 1 : 0; }
        }
        
        /// <summary>
        /// Gets the number of vertices in <see cref="Curve"/>
        /// </summary>
        public override int NumPoints
        {
            get 
            { 
                return _coord != null ? _coord.Length : 0;
            }
        }
        
        public override Geometry[] GetGeometries()
        {
            // Returns a new single-element array holding this curve, so containers treat it as one
            // part.
            return new [] { this };
        }
        
        /// <summary>
        /// Return all points of Curve
        /// </summary>
        public override Coordinate[] GetCoordinates()
        {
            // Returns the internal array itself, not a copy, and may be null.
            return _coord;            
        }
        
        /// <summary>
        /// Set points of <see cref="Curve"/>
        /// </summary>
        /// <param name="newCoords"> Coordinates to set</param>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Stores the caller's array directly, so a later change to it changes this curve as
            // well.
            _coord = newCoords;
        }
        
        /// <summary>
        /// Initialize instance of <see cref="Curve"/> <see cref="Geometry"/> to its default values
        /// </summary>
        public Curve(Coordinate[] points)
        {         
            _coord = points;
        }      
    }
}
