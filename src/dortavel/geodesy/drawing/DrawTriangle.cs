/*
 * Keeps a triangle as three vertex points and works out its centroid and its bounding box from
 * them. Labels and filter checks are passed on to the centroid point. DXF export writes the three
 * corners, shifted by the layer's translation.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The drawing entity "Triangle", given by its three vertices. Labels and the filter use its
    /// centre of gravity.
    /// </summary>
    [Serializable()]
    public class DrawTriangle : DrawEntity
    {
        /// <summary>
        /// GetVertices hands out this array itself, so whatever changes its elements changes the
        /// triangle.
        /// </summary>
        private DrawPoint[] vertices;

        public DrawTriangle( int id, string name, DrawPoint vertex1, DrawPoint vertex2, DrawPoint vertex3 )
            : base( id, name )
        {
            vertices = new DrawPoint[] { vertex1, vertex2, vertex3 };
        }

        public override DrawPoint[] GetVertices()
        {
            return vertices;
        }

        public override DrawPoint GetCenterOfGravity()
        {
            // Plain mean of the three vertices per axis, e.g. (0,0,0), (3,0,0), (0,3,6) give
            // (1,1,2).
            return new DrawPoint( id, name,
                ( vertices[0].x + vertices[1].x + vertices[2].x ) / 3,
                ( vertices[0].y + vertices[1].y + vertices[2].y ) / 3,
                ( vertices[0].z + vertices[1].z + vertices[2].z ) / 3 );
        }

        public override RectangleF GetExtents()
        {
            // The vertices' own extents are joined pairwise, so the result spans the smallest and
            // largest x and y of all three.
            RectangleF extents = RectangleF.Union( vertices[0].GetExtents(), vertices[1].GetExtents() );
            return RectangleF.Union( extents, vertices[2].GetExtents() );
        }

        public override string GetLabelValue( LayerStyle.LayerLabelContent labelContent )
        {
            return GetCenterOfGravity().GetLabelValue( labelContent );
        }

        internal override bool CheckFilter( DrawFilter filter, PointD translation )
        {
            return GetCenterOfGravity().CheckFilter( filter, translation );
        }

        /// <summary>
        /// Written as a 3DFACE whose fourth corner repeats the third.
        /// </summary>
        internal override void ExportToDxf( ref StreamWriter sw, ref Layer layer, string outputLayerName, double pixelSize )
        {
            sw.WriteLine( "  0" );
            sw.WriteLine( "3DFACE" );
            sw.WriteLine( "  8" );
            sw.WriteLine( outputLayerName );
            // Math.Min(i, 2) maps i = 0,1,2,3 to vertices 0,1,2,2, and " 1"+i, " 2"+i, " 3"+i give
            // the DXF group codes 10/20/30 up to 13/23/33.
            for( int i = 0; i < 4; i++ )
            {
                DrawPoint vertex = vertices[Math.Min( i, 2 )].Translate( layer.GetTranslation() );
                sw.WriteLine( " 1" + i );
                sw.WriteLine( vertex.x.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 2" + i );
                sw.WriteLine( vertex.y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 3" + i );
                sw.WriteLine( vertex.z.ToString( CultureInfo.InvariantCulture ) );
            }
        }
    }
}
