using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The drawing entity "Line", from an anchor point to an end point. Labels, lengths and the
    /// filter treat it as the vector from the anchor to the end point.
    /// </summary>
    [Serializable()]
    public class DrawLine : DrawEntity
    {
        /// <summary>
        /// The 3D-coordinates of the anchor (1) and end (2) points.
        /// </summary>
        internal double x1, y1, z1, x2, y2, z2;

        public DrawLine( int id, string name, double x1, double y1, double z1, double x2, double y2, double z2 )
            : base( id, name )
        {
            this.x1 = x1;
            this.y1 = y1;
            this.z1 = z1;
            this.x2 = x2;
            this.y2 = y2;
            this.z2 = z2;
        }

        private DrawVector ToVector()
        {
            return new DrawVector( id, name, x1, y1, z1, x2 - x1, y2 - y1, z2 - z1 );
        }

        public DrawPoint GetAnchorPoint()
        {
            return new DrawPoint( id, name, x1, y1, z1 );
        }

        public DrawPoint GetEndPoint()
        {
            return new DrawPoint( id, name, x2, y2, z2 );
        }

        /// <summary>
        /// Returns the azimuth from the anchor to the end point, as Drawing2D.GetAzimuth measures it.
        /// </summary>
        public float GetAzimuth()
        {
            return ToVector().GetAzimuth();
        }

        public override DrawPoint[] GetVertices()
        {
            return new DrawPoint[] { GetAnchorPoint(), GetEndPoint() };
        }

        public override DrawPoint GetCenterOfGravity()
        {
            return new DrawPoint( id, name, ( x1 + x2 ) / 2, ( y1 + y2 ) / 2, ( z1 + z2 ) / 2 );
        }

        /// <summary>
        /// The box spanned by both points, with a positive width and height.
        /// </summary>
        public override RectangleF GetExtents()
        {
            double minX = Math.Min( x1, x2 ), minY = Math.Min( y1, y2 );
            return new RectangleF( (float)minX, (float)minY, (float)( Math.Max( x1, x2 ) - minX ), (float)( Math.Max( y1, y2 ) - minY ) );
        }

        public override double GetLength2D()
        {
            return ToVector().GetLength2D();
        }

        public override double GetLength3D()
        {
            return ToVector().GetLength3D();
        }

        public override string GetLabelValue( LayerStyle.LayerLabelContent labelContent )
        {
            return ToVector().GetLabelValue( labelContent );
        }

        internal override bool CheckFilter( DrawFilter filter, PointD translation )
        {
            return ToVector().CheckFilter( filter, translation );
        }

        internal override void ExportToDxf( ref StreamWriter sw, ref Layer layer, string outputLayerName, double pixelSize )
        {
            PointD translation = layer.GetTranslation();
            DrawPoint anchor = GetAnchorPoint().Translate( translation );
            DrawPoint end = GetEndPoint().Translate( translation );
            sw.WriteLine( "  0" );
            sw.WriteLine( "LINE" );
            sw.WriteLine( "  8" );
            sw.WriteLine( outputLayerName );
            sw.WriteLine( " 10" );
            sw.WriteLine( anchor.x.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 20" );
            sw.WriteLine( anchor.y.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 30" );
            sw.WriteLine( anchor.z.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 11" );
            sw.WriteLine( end.x.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 21" );
            sw.WriteLine( end.y.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 31" );
            sw.WriteLine( end.z.ToString( CultureInfo.InvariantCulture ) );
            // The label sits at the end point, as on screen.
            string labelValue = GetLabelValue( layer.GetStyle().GetLabelContent() );
            if( labelValue != null )
            {
                sw.WriteLine( "  0" );
                sw.WriteLine( "TEXT" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName + "-TEXT" );
                sw.WriteLine( " 10" );
                sw.WriteLine( end.x.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 20" );
                sw.WriteLine( end.y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 30" );
                sw.WriteLine( end.z.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 40" );
                sw.WriteLine( ( layer.GetStyle().GetLabelFont().Size * pixelSize ).ToString( "0.00", CultureInfo.InvariantCulture ) );
                sw.WriteLine( "  1" );
                sw.WriteLine( labelValue.Replace( "\r", "" ).Replace( "\n", " " ) );
                sw.WriteLine( " 50" );
                sw.WriteLine( GetAzimuth().ToString( "0.000", CultureInfo.InvariantCulture ) );
            }
        }
    }

    /// <summary>
    /// A line of an observation between two points. The codes choose how it is drawn:
    /// dotting 0 dotted, 1 dashed from the anchor, 2 dashed from the end, 3 solid, 4 curved with
    /// an arrow; rectangle and arrow 0 none, 1 near the anchor, 2 near the end, 3 both.
    /// </summary>
    [Serializable()]
    public class DrawObservationLine : DrawLine
    {
        internal int dotting, rectangle, arrow;

        public DrawObservationLine( int id, string name, double x1, double y1, double z1, double x2, double y2, double z2, int dotting, int rectangle, int arrow )
            : base( id, name, x1, y1, z1, x2, y2, z2 )
        {
            this.dotting = dotting;
            this.rectangle = rectangle;
            this.arrow = arrow;
        }
    }
}
