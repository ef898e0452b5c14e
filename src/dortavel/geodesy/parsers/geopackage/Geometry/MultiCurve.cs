using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Represents a MultiCurve geometry : discontinuous set of curve
    /// </summary>
    public class MultiCurve : Geometry
    {           
        private Geometry[] _geom;

        public override int NumGeometries
        {
            // A null list counts as zero members.
            get { return _geom != null ? _geom.Length : 0; }
        }
        
        /// <summary>
        /// Gets the number of vertices in <see cref="MultiCurve"/>
        /// </summary>
        public override int NumPoints
        {
            get
            {
                var totalPts = 0;
                // Throws on a null list or a null entry, unlike NumGeometries.
                for (var j = 0; j < _geom.Length; j++)
                {
                    totalPts += _geom[j].NumPoints;
                }

                return totalPts;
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
        /// Reads newCoords in the same order GetCoordinates produces, taking NumPoints entries for
        /// each member; a longer array leaves its extra entries unused.
        /// </summary>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Initialize new list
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
                        // Throws once newCoords is too short, leaving the earlier members already
                        // changed.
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

            // Null members are dropped, which changes NumGeometries.
            _geom = geomList.ToArray();
        }
        
        /// <summary>
        /// Initialize instance of <see cref="MultiCurve"/> <see cref="Geometry"/> to its default values
        /// </summary>
        public MultiCurve(Geometry[] geometries)
        {
            _geom = geometries;
        }        
    }
}
