using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Represents a CompoundCurve geometry = composed by multiple LineString , linked together to form a path
    /// </summary>
    public class CompoundCurve : Geometry
    {           
        /// <summary>
        /// Parts are held as base Geometry, and the writer writes each one by its own type.
        /// </summary>
        private Geometry[] _geom;

        public override int NumGeometries
        {
            get
            {
                // A null part list counts as zero parts, not as an error.
                return _geom != null ? _geom.Length : 0;
            }
        }
        
        /// <summary>
        /// Gets the number of vertices in <see cref="CompoundCurve"/>
        /// </summary>
        public override int NumPoints
        {
            get
            {
                var totalPts = 0;
                if (_geom != null)
                {
                    for (var j = 0; j < _geom.Length; j++)
                    {
                        // A null entry in the array would throw here, even though GetCoordinates
                        // and SetCoordinates skip nulls.
                        totalPts +=  _geom[j].NumPoints;
                    }
                }

                return totalPts;
            }
        }       
        
        /// <summary>
        /// Return all <see cref="LineString"/> in <see cref="CompoundCurve"/>
        /// </summary>
        public override Geometry[] GetGeometries()
        {
            return _geom;
        }
        
        /// <summary>
        /// Return all points of all <see cref="LineString"/>
        /// </summary>
        public override Coordinate[] GetCoordinates()
        {
            var coordlist = new List<Coordinate>();
            
            // GetGeometries can return null, which makes this loop throw.
            foreach(var geometry in GetGeometries())
                if(geometry != null)
                    coordlist.AddRange(geometry.GetCoordinates());

            // Parts are concatenated in order, which is the same order SetCoordinates reads them
            // back in.
            return coordlist.ToArray();
        }
        
        /// <summary>
        /// Set points of underlying <see cref="LineString"/>
        /// </summary>
        /// <param name="newCoords"> Coordinates to set</param>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Initialize new list
            var lsList = new List<Geometry>();
            var index = 0;
            
            // Each part takes the next NumPoints entries of newCoords, so newCoords must hold at
            // least the total point count in the same order GetCoordinates returns. Example: parts
            // with 3 and 4 points take indexes 0–2 and then 3–6.
            foreach (var ls in GetGeometries())
            {
                if (ls != null)
                {
                    // get number of points to set for the current LineString                    
                    var nbPts = ls.NumPoints;
                    var coords = new List<Coordinate>();
                    
                    // reset coordinates
                    for (var j = 0; j < nbPts; j++)
                    {
                        // Throws if newCoords is shorter than the running total; parts already
                        // updated by then keep their new coordinates.
                        coords.Add(newCoords[index + j]);
                    }
                    
                    // Incremental index for next LineString's set of coordinates
                    index += nbPts;
                    
                    // Set new coordinates for the current LineString
                    ls.SetCoordinates(coords.ToArray());
                    
                    // Add the updated LineString to the list
                    lsList.Add(ls);
                }
            }

            // Update LineString list
            _geom = lsList.ToArray();
        }
        
        /// <summary>
        /// Initialize instance of <see cref="CompoundCurve"/> <see cref="LineString"/> to its default values
        /// </summary>
        public CompoundCurve(Geometry[] geometries)
        {           
            _geom = geometries;
        }        
    }
}
