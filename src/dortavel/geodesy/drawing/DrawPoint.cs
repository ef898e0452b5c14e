/*
 * Defines a single 3D point entity with a display symbol and a name, which is translated by a
 * layer offset, tested against a coordinate filter, labelled, and written as DXF text. Both
 * constructors store the coordinates in the x, y and z fields, and every other method reads those
 * fields. Export first builds a translated copy with Translate and then works only on that copy,
 * so the point itself never moves. GetLabelValue turns the fields into a label string through
 * ConvertToUnit. ExportToDxf uses the same string as the TEXT entity that follows the POINT
 * entity.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The drawing entity "Point".
    /// </summary>
    [Serializable()]
    public class DrawPoint : DrawEntity
    {
        #region Constructors

        /// <summary>
        /// PointD carries only X and Y, so a point built from it always lies at height zero.
        /// </summary>
        internal DrawPoint( int id, string name, PointD point, PointSymbol symbol = PointSymbol.Default )
            : base( id, name )
        {
            this.id = id;
            this.name = name;
            this.symbol = symbol;
            this.x = point.X;
            this.y = point.Y;
            this.z = 0;
        }

        /// <summary>
        /// Creates a point with the specified coordinates.
        /// </summary>
        public DrawPoint( int id, string name, double x, double y, double z, PointSymbol symbol = PointSymbol.Default )
            : base( id, name )
        {
            this.id = id;
            this.name = name;
            this.symbol = symbol;
            this.x = x;
            this.y = y;
            this.z = z;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The 3D-coordinates of the point.
        /// </summary>
        internal double x, y, z;

        /// <summary>
        /// Enum value that determines how the DrawPoint will be drawn.
        /// </summary>
        internal PointSymbol symbol;

        /// <summary>
        /// Enum constants for point symbols.
        /// </summary>
        public enum PointSymbol
        {
            /// <summary>
            /// The values are set explicitly and are not consecutive, so casting a symbol to int
            /// gives these numbers, not its position in the list.
            /// </summary>
            Default = 0, Circle = 3, FilledCircle = 4, Square = 8, Pentagon = 10
        }

        #endregion

        #region Methods

        /// <summary>
        /// The float casts keep only about seven significant digits. For example, 2600000.123
        /// becomes 2600000 because floats near that size are spaced 0.25 apart.
        /// </summary>
        internal PointF ToPointF()
        {
            return new PointF( (float)x, (float)y );
        }

        /// <summary>
        /// Returns a new point and leaves this one unchanged. Only X and Y are shifted; z is copied
        /// as it is.
        /// </summary>
        internal DrawPoint Translate( PointD translation )
        {
            return new DrawPoint( this.id, this.name, x + translation.X, y + translation.Y, z );
        }

        public override DrawPoint[] GetVertices()
        {
            // The array holds this instance itself, not a copy, so a caller that changes the
            // returned vertex changes this point.
            return new DrawPoint[1] { this };
        }

        public override DrawPoint GetCenterOfGravity()
        {
            // Unlike GetVertices, this returns a fresh copy, so changing the result does not
            // affect this point.
            return new DrawPoint( this.id, this.name, x, y, z );
        }

        /// <summary>
        /// Returns the spatial extensions of the point as RectangleF structure.
        /// </summary>
        public override RectangleF GetExtents()
        {
            // A zero-size rectangle at the point, so its left and right edges are the same, and so
            // are its top and bottom.
            return new RectangleF( ToPointF(), new SizeF() );
        }

        protected override double ConvertToUnit( double value, LayerStyle.DataUnit outputUnit )
        {
            double convertedValue = value;
            // Any unit not matched here falls through and the value comes back unchanged. For
            // example, 1.5 gives 1500 in mm, 150 in cm and 0.0015 in km.
            switch( outputUnit )
            {
                case LayerStyle.DataUnit.Undefined:
                    convertedValue = value; break;
                case LayerStyle.DataUnit.mm:
                    convertedValue = value * 1000; break;
                case LayerStyle.DataUnit.cm:
                    convertedValue = value * 100; break;
                case LayerStyle.DataUnit.km:
                    convertedValue = value / 1000; break;
            }
            return convertedValue;
        }

        /// <summary>
        /// Returns the label value of the point as (multiline) string.
        /// </summary>
        /// <param name="labelContent">The type of the label value content, e.g. Ident.</param>
        /// <returns>The label value as string.</returns>
        public override string GetLabelValue( LayerStyle.LayerLabelContent labelContent )
        {
            string returnValue = null;

            // Label kinds that a point does not handle, such as the vector kinds, match no case
            // and leave the result null.
            switch( labelContent.labelValue )
            {
                case ( LayerStyle.LayerLabelValue.Ident ):
                    {
                        returnValue = this.name;
                        break;
                    }
                case ( LayerStyle.LayerLabelValue.LocationXY ):
                    {
                        // Each part is scaled, formatted with labelValueFormat and followed by the
                        // unit enum's name. The parts are joined by " /\n", giving for example
                        // "1500.0 mm /\n2500.0 mm".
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

            // A null result tells ExportToDxf to write no TEXT entity.
            return returnValue;
        }

        internal override bool CheckFilter( DrawFilter filter, PointD translation )
        {
            // Bounds are inclusive. The translation shifts only X and Y before they are compared,
            // while z is compared untranslated. A null filter lets every point through.
            if( filter != null )
            {
                //Filter-Spezifikation Punkt
                if( ( filter.CoordinatesMin[0] <= this.x + translation.X && this.x + translation.X <= filter.CoordinatesMax[0] ) &&
                    ( filter.CoordinatesMin[1] <= this.y + translation.Y && this.y + translation.Y <= filter.CoordinatesMax[1] ) &&
                    ( filter.CoordinatesMin[2] <= this.z && this.z <= filter.CoordinatesMax[2] ) )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        internal override void ExportToDxf( ref StreamWriter sw, ref Layer layer, string outputLayerName, double pixelSize )
        {
            // All written coordinates come from this translated copy, so the layer offset reaches
            // the file while the stored point stays unchanged.
            DrawPoint drawPoint = this.Translate( layer.GetTranslation() );
            sw.WriteLine( "  0" );
            sw.WriteLine( "POINT" );
            sw.WriteLine( "  8" );
            sw.WriteLine( outputLayerName );
            sw.WriteLine( " 10" );
            sw.WriteLine( drawPoint.x.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 20" );
            sw.WriteLine( drawPoint.y.ToString( CultureInfo.InvariantCulture ) );
            sw.WriteLine( " 30" );
            sw.WriteLine( drawPoint.z.ToString( CultureInfo.InvariantCulture ) );
            // The label is built from the translated copy, so location labels show the exported
            // coordinates.
            string labelValue = drawPoint.GetLabelValue( layer.GetStyle().GetLabelContent() );
            if( labelValue != null )
            {
                sw.WriteLine( "  0" );
                sw.WriteLine( "TEXT" );
                sw.WriteLine( "  8" );
                sw.WriteLine( outputLayerName + "-TEXT" );
                sw.WriteLine( " 10" );
                sw.WriteLine( drawPoint.x.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 20" );
                sw.WriteLine( drawPoint.y.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 30" );
                sw.WriteLine( drawPoint.z.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( " 40" );
                // Text height is the label font size times pixelSize, rounded to two decimals with
                // invariant culture. For example, size 10 and pixelSize 0.05 give "0.50".
                sw.WriteLine( ( layer.GetStyle().GetLabelFont().Size * pixelSize ).ToString( "0.00", CultureInfo.InvariantCulture ) );
                sw.WriteLine( "  1" );
                // A DXF group value must sit on one line, so carriage returns are dropped and line
                // feeds become spaces. For example, "1 m /\n2 m" becomes "1 m / 2 m".
                sw.WriteLine( labelValue.Replace( "\r", "" ).Replace( "\n", " " ) );
            }
        }

        public override string ToString()
        {
            // The localized template's {NAME}, {E} and {N} placeholders are replaced. E and N are
            // x and y with three decimals in the current culture, not in invariant culture.
            return Drawing2D.LangResx.GetString( "draw_msgDrawPoint", Drawing2D.LangCulture ).Replace( "{NAME}", this.name ).Replace( "{E}", this.x.ToString( "0.000" ) ).Replace( "{N}", this.y.ToString( "0.000" ) );
        }

        #endregion
    }
}
