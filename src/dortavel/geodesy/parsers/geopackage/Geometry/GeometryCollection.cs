using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// Holds geometries of any type; coordinates are flattened and replaced in array order,
    /// recursing through each member.
    /// </summary>
    public class GeometryCollection : Geometry
    {
        Geometry[] _geometries;

        /// <summary>
        /// Returns the number of geometries for this instance. 
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        public override int NumGeometries { get { if (_geometries != null) return _geometries.Length; return 0; } }

        /// <summary>
        /// Returns the number of coordinates for this instance.
        /// This includes any children that may be part of this geometry.
        /// </summary>
        public override int NumPoints { get { int ret = 0; if (_geometries != null) for (int i = 0; i < _geometries.Length; i++) ret += _geometries[i].NumPoints; return ret; } }

        /// <summary>
        /// Returns an array of geometries that constitute this geometry.
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        /// <returns>Returns an array of geometries.</returns>
        public override Geometry[] GetGeometries()
        {
            // Returns the stored array itself, so changes to it by the caller change this
            // collection.
            return _geometries;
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
            // A null array makes this foreach throw NullReferenceException; null members are
            // skipped.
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
            // Each member takes the next NumPoints entries, so members of 2 and 3 points use
            // entries 0 to 1 and 2 to 4. Null members are dropped from the rebuilt array, so
            // NumGeometries can shrink after this call.
            List<Geometry> newGeoms = new List<Geometry>();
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
                newGeoms.Add(geom);
            }
            _geometries = newGeoms.ToArray();
        }

        /// <summary>
        /// Use this constructor to create a wrapper for a group of geometries.
        /// </summary>
        /// <param name="geometries">Geometries to add to this instance.</param>
        public GeometryCollection(Geometry[] geometries)
        {
            _geometries = geometries;
        }
    }
}
