using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// A collection of polygons; coordinates are flattened polygon by polygon, each exterior ring
    /// before its interior rings.
    /// </summary>
    public class MultiPolygon : Geometry
    {
        Polygon[] _geom;

        /// <summary>
        /// Returns the number of geometries for this instance. 
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        public override int NumGeometries { get { if (_geom != null) return _geom.Length; return 0; } }

        /// <summary>
        /// Returns the number of coordinates for this instance.
        /// This includes any children that may be part of this geometry.
        /// </summary>
        public override int NumPoints
        {
            get
            {
                int ret = 0;
                // Throws NullReferenceException when the polygon array is null, unlike
                // NumGeometries.
                for (int i = 0; i < _geom.Length; i++)
                    ret += _geom[i].NumPoints;
                return ret;
            }
        }

        /// <summary>
        /// Returns an array of geometries that constitute this geometry.
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        public override Geometry[] GetGeometries()
        {
            // Returns the stored array, so changes to it by the caller change this geometry.
            Geometry[] ret = _geom;
            return ret;
        }

        /// <summary>
        /// Returns all coordinates for this geometry.
        /// This includes any children that this geometry may have.
        /// Repeated coordinates are never removed.
        /// </summary>
        /// <returns>Returns all coordinates for this geometry.</returns>
        public override Coordinate[] GetCoordinates()
        {
            List<Coordinate> tmp = new List<Coordinate>();
            foreach (Geometry geom in this.GetGeometries())
            {
                if (geom == null)
                    continue;
                tmp.AddRange(geom.GetCoordinates());
            }
            return tmp.ToArray();
        }
    
        /// <summary>
        /// Use this method to set new coordinates. Will replace all coordinates.
        /// Hence the length of the new coordinates must be the same as for the old coordinates.
        /// </summary>
        /// <param name="newCoords">The new coordinates</param>
        public override void SetCoordinates(Coordinate[] newCoords)
        {
            // Polygon i takes the next NumPoints entries across all of its rings; for polygons of
            // 9 and 5 points, entries 0 to 8 and 9 to 13. Null polygons are dropped.
            List<Polygon> newPoints = new List<Polygon>();
            int pos = 0;
            foreach (Geometry geom in this.GetGeometries())
            {
                if (geom == null)
                    continue;

                int length = geom.NumPoints;
                List<Coordinate> tmp = new List<Coordinate>();
                for (int j = 0; j < length; j++)
                    tmp.Add(newCoords[pos + j]);
                pos += length;
                geom.SetCoordinates(tmp.ToArray());
                newPoints.Add((Polygon)geom);
            }
            _geom = newPoints.ToArray();
        }

        /// <summary>
        /// Use this constructor to create a MultiPolygon from an array of <see cref="Polygon"/>.
        /// </summary>
        public MultiPolygon(Polygon[] points)
        {
            _geom = points;
        }
    }
}
