using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage.Geometry
{
    /// <summary>
    /// A collection of line strings whose coordinates are flattened in line order and replaced in
    /// the same order.
    /// </summary>
    public class MultiLineString : Geometry
    {
        LineString[] _geom;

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
                // Unlike NumGeometries, this throws NullReferenceException when the line array is
                // null.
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
            // Line i takes the next NumPoints entries: for lines of 3 and 2 points, entries 0 to 2
            // and 3 to 4. Null lines are dropped from the rebuilt array.
            List<LineString> newLines = new List<LineString>();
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
                // The cast cannot fail because every member comes from the LineString array.
                newLines.Add((LineString)geom);
            }
            _geom = newLines.ToArray();
        }

        /// <summary>
        /// Use this constructor to create a MultiLineString from an array of <see cref="LineString"/>.
        /// </summary>
        public MultiLineString(LineString[] lines)
        {
            _geom = lines;
        }
    }
}
