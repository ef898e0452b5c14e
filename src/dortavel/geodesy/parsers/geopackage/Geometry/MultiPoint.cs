using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// A collection of points; each point contributes exactly one coordinate.
    /// </summary>
    public class MultiPoint : Geometry
    {
        Point[] _geom;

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
                // Counts points, not coordinates, so a point holding a null coordinate still adds
                // one here.
                return NumGeometries;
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
            // Each point takes one entry, so point i receives newCoords[i] as long as none of the
            // points is null.
            List<Point> newPoints = new List<Point>();
            int pos = 0;
            foreach (Geometry geom in this.GetGeometries())
            {
                if (geom == null)
                    continue;

                // A point with a null coordinate reports zero points and receives an empty array
                // here.
                int length = geom.NumPoints;
                List<Coordinate> tmp = new List<Coordinate>();
                for (int j = 0; j < length; j++)
                    tmp.Add(newCoords[pos + j]);
                pos += length;
                geom.SetCoordinates(tmp.ToArray());
                newPoints.Add((Point)geom);
            }
            _geom = newPoints.ToArray();
        }

        /// <summary>
        /// Use this constructor to create a MultiPoint from an array of <see cref="Point"/>.
        /// </summary>
        public MultiPoint(Point[] points)
        {
            _geom = points;
        }
    }
}
