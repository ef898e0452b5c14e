using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Holds its rings as a list of any geometry, in the order they are written.
    /// </summary>
    public class CurvePolygon : Geometry
    {
        private Geometry[] _geom;
        
        public override int NumGeometries
        {
            get { return _geom != null ? _geom.Length : 0; }
        }
        
        public override int NumPoints
        {
            get
            {
                var total = 0;
                // Unlike NumGeometries, this throws on a null list or a null entry.
                for (var j = 0; j < _geom.Length; j++) total += _geom[j].NumPoints;
                return total;
            }
        }    
        
        public override Geometry[] GetGeometries()
        {
            return _geom;
        }
        
        public override Coordinate[] GetCoordinates()
        {
            var coordlist = new List<Coordinate>();
            
            // GetGeometries can return null, which makes this loop throw.
            foreach(var geometry in GetGeometries())
                if(geometry != null)            
                    coordlist.AddRange(geometry.GetCoordinates());
           
            return coordlist.ToArray();
        }
        
        /// <summary>
        /// Shares out newCoords in order by each ring's current NumPoints, so it needs at least
        /// that total. Example: rings of 5 and 4 points take indexes 0–4 and 5–8.
        /// </summary>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Initialize new geometry list
            var geomList = new List<Geometry>();
            var index = 0;
            
            foreach (var geometry in GetGeometries())
            {
                if (geometry != null)
                {
                    // get number of points to set for the current geometry                    
                    var nbPts = geometry.NumPoints;
                    
                    var newCoord = new List<Coordinate>();
                    
                    // reset coordinates
                    for (var j = 0; j < nbPts; j++)
                    {
                        // Throws once newCoords is too short, leaving the rings before it already
                        // updated.
                        newCoord.Add(newCoords[index + j]);
                    }
                    
                    // Incremental index for next Geometry's set of coordinates
                    index += nbPts;
                    
                    // Set new coordinates for the current LineString
                    geometry.SetCoordinates(newCoord.ToArray());
                    
                    // Add the updated LineString to the list
                    geomList.Add(geometry);
                }
            }

            // Update the list of Geometry
            _geom = geomList.ToArray();            
        }
        
        /// <summary>
        /// Initialize instance of <see cref="CurvePolygon"/> <see cref="Geometry"/> to its default values
        /// </summary>
        public CurvePolygon(Geometry[] geometries)
        {
            _geom = geometries;
        }     
    }
}
