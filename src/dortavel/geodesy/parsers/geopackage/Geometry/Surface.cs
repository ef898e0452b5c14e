using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// A surface holds an optional exterior ring and optional interior rings; its coordinates are
    /// the exterior ring's followed by each interior ring's, in array order.
    /// </summary>
    public class Surface : Geometry
    {
        LinearRing _exteriorRing;
        LinearRing[] _interiorRings;


        /// <summary>
        /// Returns the exterior ring of this surface
        /// </summary>
        public LinearRing ExteriorRing { get { return _exteriorRing; } }

        /// <summary>
        /// Returns the interior rings of this surface.
        /// Returns null if none exist.
        /// </summary>
        public LinearRing[] InteriorRings { get { return _interiorRings; } }

        /// <summary>
        /// Returns the number of exterior rings in this instance.
        /// </summary>
        public int NumExteriorRings { get { if (_exteriorRing != null)return 1; return 0; } }

        /// <summary>
        /// Returns the number of interior rings in this instance.
        /// </summary>
        public int NumInteriorRings { get { if (_interiorRings != null)return _interiorRings.Length; return 0; } }

        /// <summary>
        /// Returns the number of geometries for this instance.
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        public override int NumGeometries { get { return NumExteriorRings + NumInteriorRings; } }

        /// <summary>
        /// Returns the number of coordinates for this instance.
        /// This includes any children that may be part of this geometry.
        /// </summary>
        public override int NumPoints { get { int ret = (_exteriorRing == null) ? 0 : _exteriorRing.NumPoints; if (_interiorRings != null) for (int i = 0; i < _interiorRings.Length; i++)ret += _interiorRings[i].NumPoints; return ret; } }

        /// <summary>
        /// Returns an array of geometries that constitute this geometry.
        /// Does not include any children that may be part of this geometry.
        /// </summary>
        /// <returns>Returns an array of geometries. Includes interior and exterior rings for this surface.</returns>
        public override Geometry[] GetGeometries()
        {
            List<Geometry> rings = new List<Geometry>();
            if (_exteriorRing != null)
                rings.Add(_exteriorRing);
            // A null interior array adds nothing, so a surface with only an exterior ring yields
            // one geometry.
            if (_interiorRings != null)
                for (int i = 0; i < _interiorRings.Length; i++)
                    rings.Add(_interiorRings[i]);
            // Exterior first, then interiors: SetCoordinates relies on this order to hand slices
            // back to the right rings.
            return rings.ToArray();
        }

        /// <summary>
        /// Returns all coordinates for this geometry.
        /// This includes any children that this geometry may have.
        /// Repeated coordinates are never removed.
        /// </summary>
        /// <returns>Returns all coordinates for this geometry.</returns>
        public override Coordinate[] GetCoordinates()
        {
            // Rings are concatenated in GetGeometries order, so for an exterior of 5 points and
            // one interior of 4 the result has 9 entries, exterior first.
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
            // Each ring takes the next NumPoints entries of newCoords: with rings of 5 and 4
            // points, the exterior gets entries 0 to 4 and the interior 5 to 8. A shorter array
            // throws ArgumentOutOfRangeException; extra entries are ignored.
            List<LinearRing> newRings = new List<LinearRing>();
            int pos = 0;
            foreach (Geometry geom in this.GetGeometries())
            {
                if (geom == null)
                    continue;

                // The length is read before the ring is updated, so the slice size follows the
                // current point count.
                int length = geom.NumPoints;
                List<Coordinate> tmp = new List<Coordinate>();
                for (int j = 0; j < length; j++)
                    tmp.Add(newCoords[pos + j]);
                pos += length;
                geom.SetCoordinates(tmp.ToArray());
                // Only rings reach this list, since GetGeometries returns only the surface's own
                // rings.
                newRings.Add((LinearRing)geom);
            }
          
            // When an exterior ring exists it is newRings[0], so interior rings start at index 1.
            int index = 0;
            if (_exteriorRing != null)
            {
                _exteriorRing = newRings[0];
                index++;
            }
            if (_interiorRings != null)
            {
                // The interior array is rebuilt only if one existed; a null interior array stays
                // null.
                _interiorRings = new LinearRing[newRings.Count - index];
                for (int i = 0; i < _interiorRings.Length; i++)
                    _interiorRings[i] = newRings[index + i];
            }
        }

        /// <summary>
        /// Use this constructor to create a surface from a LinearRing
        /// </summary>
        /// <param name="extRing">Exterior ring</param>
        /// <param name="intRings">Interior rings</param>
        public Surface(LinearRing extRing, LinearRing[] intRings)
        {

            _exteriorRing = extRing;
            _interiorRings = intRings;
        }
    }
}
