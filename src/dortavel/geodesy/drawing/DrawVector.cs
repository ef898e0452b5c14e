/*
 * Defines a vector entity made of a 3D anchor point and three coordinate differences, which can be
 * measured, labelled, filtered and exported to DXF as an arrow. The anchor (x, y, z) sets where
 * the vector sits, and the differences (dX, dY, dZ) set its direction and length. Translate moves
 * only the anchor. GetEndPoint scales the differences, so the drawn length can differ from the
 * stored one. ExportToDxf translates a copy, then writes the shaft, then an arrow head if the
 * vector is not zero, then the label at the tip. Filtering tests the anchor's position first and
 * the differences second.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The drawing entity "Vector".
    /// </summary>
    [Serializable()]
    public class DrawVector : DrawEntity
    {
        #region Constructors

        /// <summary>
        /// PointD has no Z, so both the anchor height and dZ are zero for vectors built this way.
        /// </summary>
        internal DrawVector( int id, string name, PointD point, PointD differences )
            : base( id, name )
        {
            this.id = id;
            this.name = name;
            this.x = point.X;
            this.y = point.Y;
            this.z = 0;
            this.dX = differences.X;
            this.dY = differences.Y;
            this.dZ = 0;
        }

        /// <summary>
        /// Creates a vector with the specified coordinates.
        /// </summary>
        public DrawVector( int id, string name, double x, double y, double z, double dX, double dY, double dZ )
            : base( id, name )
        {
            this.id = id;
            this.name = name;
            this.x = x;
            this.y = y;
            this.z = z;
            this.dX = dX;
            this.dY = dY;
            this.dZ = dZ;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The 3D-coordinates of the anchor point.
        /// </summary>
        internal double x, y, z;

        /// <summary>
        /// The length of the 2D- or 3D-vector.
        /// </summary>
        internal double dX, dY, dZ;

        #endregion

        #region Methods

        /// <summary>
        /// Only the anchor is shifted by the translation; the differences stay, so the end point
        /// moves with the anchor; e.g. an anchor (0,0), d (1,1) and translation (10,10) give
        /// anchor (10,10) and d (1,1).
        /// </summary>
        internal DrawVector Translate( PointD translation )
        {
            return new DrawVector( id, name, x + translation.X, y + translation.Y, z, dX, dY, dZ );
        }

        public override DrawPoint GetCenterOfGravity()
        {
            // The center is the anchor itself, not the midpoint of the vector.
            return new DrawPoint( id, name, x, y, z );
        }

        public override DrawPoint[] GetVertices()
        {
            // Only the anchor counts as a vertex; the end point depends on a scale factor and is
            // not included.
            return new DrawPoint[] { this.GetAnchorPoint() };
        }

        /// <summary>
        /// Returns a point at the anchor point of the vector.
        /// </summary>
        public DrawPoint GetAnchorPoint()
        {
            return new DrawPoint( this.id, this.name, x, y, z );
        }

        /// <summary>
        /// Returns the corresponding endpoint of the vector.
        /// </summary>
        public DrawPoint GetEndPoint( double scaleFactor )
        {
            // Scales all three differences before adding them. For example, anchor (10,20,0),
            // differences (1,2,0) and scale 100 give the point (110,220,0).
            return new DrawPoint( this.id, this.name, x + scaleFactor * dX, y + scaleFactor * dY, z + scaleFactor * dZ );
        }

        /// <summary>
        /// Returns the azimuth of the vector.
        /// </summary>
        public float GetAzimuth()
        {
            // Uses the end point at scale 1, so the direction comes from the raw differences.
            return (float) Drawing2D.GetAzimuth( this.GetAnchorPoint(), this.GetEndPoint( 1 ) );
        }

        /// <summary>
        /// Returns the 2D-length of the vector.
        /// </summary>
        public override double GetLength2D()
        {
            // Uses only dX and dY. For example, (3,4) gives 5.
            return Math.Sqrt( Math.Pow( this.dX, 2 ) + Math.Pow( this.dY, 2 ) );
        }
        
        /// <summary>
        /// Returns the 3D-length of the vector.
        /// </summary>
        public override double GetLength3D()
        {
            // For example, differences (3,4,12) give 13, while their 2D length is 5.
            return Math.Sqrt( Math.Pow( this.dX, 2 ) + Math.Pow( this.dY, 2 ) + Math.Pow( this.dZ, 2 ) );
        }
        
        /// <summary>
        /// Returns the spatial extensions of the anchor point as RectangleF structure.
        /// </summary>
        public override RectangleF GetExtents()
        {
            // Covers only the anchor point. The end point is not included, so an extent built from
            // these rectangles can cut off the arrow.
            return new RectangleF( (float) x, (float) y, 0, 0 );
        }

        protected override double ConvertToUnit( double value, LayerStyle.DataUnit outputUnit )
        {
            double convertedValue = value;
            // Any unit not matched falls through and returns the value unchanged. For example,
            // 0.25 gives 250 in mm and 25 in cm.
            switch (outputUnit)
            {
                case LayerStyle.DataUnit.Undefined:
                    convertedValue = value;
                    break;
                case LayerStyle.DataUnit.mm:
                    convertedValue = value * 1000;
                    break;
                case LayerStyle.DataUnit.cm:
                    convertedValue = value * 100;
                    break;
                case LayerStyle.DataUnit.km:
                    convertedValue = value / 1000;
                    break;
            }
            return convertedValue;
        }

        /// <summary>
        /// Returns the label value of the vector as (multiline) string.
        /// </summary>
        /// <param name="labelContent">The type of the label value content, e.g. Ident.</param>
        /// <returns>The label value as string.</returns>
        public override string GetLabelValue( LayerStyle.LayerLabelContent labelContent )
        {
            string returnValue = null;

            // Label kinds not listed here leave the result null, and then no label is exported.
            switch( labelContent.labelValue )
            {
                case ( LayerStyle.LayerLabelValue.Ident ):
                    {
                        returnValue = this.name;
                        break;
                    }
                // The length labels go through GetLength2D and GetLength3D, so they show the
                // unscaled stored length, not the drawn length.
                case ( LayerStyle.LayerLabelValue.VectorLength2D ):
                    {
                        returnValue = ConvertToUnit( GetLength2D(), labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.VectorLength3D ):
                    {
                        returnValue = ConvertToUnit( GetLength3D(), labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                            labelContent.labelUnit.ToString();
                        break;
                    }
                // The Vector cases show the differences, while the Location cases further down
                // show the anchor.
                case ( LayerStyle.LayerLabelValue.VectorXY ):
                    {
                        returnValue = ConvertToUnit( this.dX, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString() + " /\n" +
                            ConvertToUnit( this.dY, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.VectorXYZ ):
                    {
                        returnValue = ConvertToUnit( this.dX, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString() + " /\n" +
                            ConvertToUnit( this.dY, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString() + " /\n" +
                            ConvertToUnit( this.dZ, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.VectorZ ):
                    {
                        returnValue = ConvertToUnit( this.dZ, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.LocationXY ):
                    {
                        returnValue = ConvertToUnit( this.x, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString() + " /\n" +
                            ConvertToUnit( this.y, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.LocationXYZ ):
                    {
                        returnValue = ConvertToUnit( this.x, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString() + " /\n" +
                            ConvertToUnit( this.y, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                            labelContent.labelUnit.ToString() + " /\n" + 
                            ConvertToUnit( this.z, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.LocationZ ):
                    {
                        returnValue = ConvertToUnit( this.z, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                            labelContent.labelUnit.ToString();
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.None ):
                    {
                        break;
                    }
            }

            // Null means no label, which the export checks before writing any TEXT entity.
            return returnValue;
        }

        internal override bool CheckFilter( DrawFilter filter, PointD translation )
        {
            // A null filter lets every vector through. Bounds are inclusive, and only the anchor's
            // X and Y are shifted by the translation.
            if( filter != null )
            {
                //Filter-Spezifikation Punkt
                if( ( filter.CoordinatesMin[0] <= this.x + translation.X && this.x + translation.X <= filter.CoordinatesMax[0] ) &&
                    ( filter.CoordinatesMin[1] <= this.y + translation.Y && this.y + translation.Y <= filter.CoordinatesMax[1] ) &&
                    ( filter.CoordinatesMin[2] <= this.z && this.z <= filter.CoordinatesMax[2] ) )
                {
                    //Filter-Spezifikation Vektor
                    double length2D = this.GetLength2D();
                    // The differences are checked untranslated. The length limit uses only the 2D
                    // length, so dZ affects this test only through its own range.
                    if( ( filter.DifferencesMin[0] <= this.dX && this.dX <= filter.DifferencesMax[0] ) && 
                        ( filter.DifferencesMin[1] <= this.dY && this.dY <= filter.DifferencesMax[1] ) && 
                        ( filter.DifferencesMin[2] <= this.dZ && this.dZ <= filter.DifferencesMax[2] ) && 
                        ( filter.LengthMin <= length2D && length2D <= filter.LengthMax ) )
                    {
                        return true;
                    }// Punkt innerhalb des Filters, aber Vektor nicht
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With no filter, the position and difference checks are skipped entirely.
                return true;
            }
        }

        internal override void ExportToDxf( ref StreamWriter sw, ref Layer layer, string outputLayerName, double pixelSize )
        {
            // The translated copy keeps the same differences, so only the anchor, the end point
            // and location labels carry the layer offset.
            DrawVector translatedDrawVector = this.Translate( layer.GetTranslation() );
            sw.WriteLine( "  0" );
            sw.WriteLine( "LINE" );
            sw.WriteLine( "  8" );
            sw.WriteLine( outputLayerName );
            sw.WriteLine( " 10" );
            sw.WriteLine( translatedDrawVector.x.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 20" );
            sw.WriteLine( translatedDrawVector.y.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 30" );
            sw.WriteLine( translatedDrawVector.z.ToString( CultureInfo.InvariantCulture ) );
            // The layer scale factor stretches the drawn line but leaves the stored differences
            // unchanged. The arrow head and the label both use this end point.
            DrawPoint endPoint = translatedDrawVector.GetEndPoint( layer.GetScaleFactor() );
            sw.WriteLine( " 11" );
            sw.WriteLine( endPoint.x.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 21" );
            sw.WriteLine( endPoint.y.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 31" );
            sw.WriteLine( endPoint.z.ToString( CultureInfo.InvariantCulture ) );
            // A zero vector has no direction to take an azimuth from, so it gets only a line of
            // zero length and no head.
            if( translatedDrawVector.dX != 0 || translatedDrawVector.dY != 0 || translatedDrawVector.dZ != 0 )
            {
                // The head size follows the line width on screen. For example, draw width 2 and
                // pixelSize 0.1 give a distance of 1.0.
                double headDistance = layer.GetStyle().GetDrawWidth() * pixelSize * 5;
                // The azimuth is turned by 180 and then by plus and minus 20 for the two head
                // points. For example, azimuth 50 gives 220 and 180.
                double dxfRotation = translatedDrawVector.GetAzimuth() + 180;
                PointD pointArrowLeft = Drawing2D.GetPointByStakeOut( endPoint, ( dxfRotation + 20 ), headDistance );
                PointD pointArrowRight = Drawing2D.GetPointByStakeOut( endPoint, ( dxfRotation - 20 ), headDistance );
                sw.WriteLine( "  0" );
                sw.WriteLine( "POLYLINE" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName );
                // In DXF, flag 9 means closed (1) plus 3D polyline (8), and group 66 set to 1 says
                // that VERTEX entities follow until SEQEND.
                sw.WriteLine( " 70" );
                sw.WriteLine( "9" );
                sw.WriteLine( " 66" );
                sw.WriteLine( "1" );
                sw.WriteLine( "  0" );
                sw.WriteLine( "VERTEX" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName );
                sw.WriteLine( " 10" );
                sw.WriteLine( endPoint.x.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 20" );
                sw.WriteLine( endPoint.y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 30" );
                sw.WriteLine( endPoint.z.ToString( CultureInfo.InvariantCulture ) );
                // The three vertices are the tip and the two side points, so the closed polyline
                // draws a triangle.
                sw.WriteLine( "  0" );
                sw.WriteLine( "VERTEX" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName );
                sw.WriteLine( " 10" );
                sw.WriteLine( pointArrowLeft.X.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 20" );
                sw.WriteLine( pointArrowLeft.Y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 30" );
                // The side points come from PointD, which has no Z, so they reuse the tip height
                // and the head lies flat at that level.
                sw.WriteLine( endPoint.z.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( "  0" );
                sw.WriteLine( "VERTEX" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName );
                sw.WriteLine( " 10" );
                sw.WriteLine( pointArrowRight.X.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 20" );
                sw.WriteLine( pointArrowRight.Y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 30" );
                sw.WriteLine( endPoint.z.ToString( CultureInfo.InvariantCulture ) );
                // SEQEND closes the vertex list that group 66 opened. Without it, the entities
                // that follow would be read as part of the polyline.
                sw.WriteLine( "  0" );
                sw.WriteLine( "SEQEND" );
            }
            // The label is taken from the translated copy, so location labels match the written
            // coordinates.
            string labelValue = translatedDrawVector.GetLabelValue( layer.GetStyle().GetLabelContent() );
            if( labelValue != null )
            {
                sw.WriteLine( "  0" );
                sw.WriteLine( "TEXT" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName + "-TEXT" );
                sw.WriteLine( " 10" );
                sw.WriteLine( endPoint.x.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 20" );
                sw.WriteLine( endPoint.y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 30" );
                sw.WriteLine( endPoint.z.ToString( CultureInfo.InvariantCulture ) );
                // The second alignment point repeats the tip, because DXF places justified text by
                // this point rather than by group 10.
                sw.WriteLine( " 11" );
                sw.WriteLine( endPoint.x.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 21" );
                sw.WriteLine( endPoint.y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 31" );
                sw.WriteLine( endPoint.z.ToString( CultureInfo.InvariantCulture ) );
                // Height is the font size times pixelSize with two decimals, as for points.
                sw.WriteLine( " 40" );
                sw.WriteLine( ( layer.GetStyle().GetLabelFont().Size * pixelSize ).ToString( "0.00", CultureInfo.InvariantCulture ) );
                sw.WriteLine( "  1" );
                // Line breaks would split the single-line group value, so they are turned into
                // spaces.
                sw.WriteLine( labelValue.Replace( "\r", "" ).Replace( "\n", " " ) );
                // Group 72 is horizontal justification. Left (0) for dX >= 0 and right (2)
                // otherwise keep the text on the far side of the tip, away from the shaft.
                if( this.dX >= 0 )
                {
                    sw.WriteLine( " 72" );
                    sw.WriteLine( "  0" );
                }
                else
                {
                    sw.WriteLine( " 72" );
                    sw.WriteLine( "  2" );
                }
                // Group 73 is vertical justification: bottom (1) for dY >= 0 and top (3)
                // otherwise. For example, dX -1 and dY 2 give right and bottom, so the text
                // extends left and upward from the tip.
                if( this.dY >= 0 )
                {
                    sw.WriteLine( " 73" );
                    sw.WriteLine( "  1" );
                }
                else
                {
                    sw.WriteLine( " 73" );
                    sw.WriteLine( "  3" );
                }
            }
        }
        #endregion
    }
}
