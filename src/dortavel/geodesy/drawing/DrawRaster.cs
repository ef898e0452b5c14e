#region Using

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The drawing entity "Raster".
    /// </summary>
    [Serializable()]
    public class DrawRaster : DrawEntity
    {
        #region Constructors

        /// <summary>
        /// Only z is left at its default of 0 here; the PointD overload carries no height.
        /// </summary>
        internal DrawRaster( int id, string name, string rasterFile, PointD point1, PointD point2, float imgSize, float opacity )
            : base( id, name )
        {
            this.id = id;
            this.name = name;
            this.rasterFile = rasterFile;
            x1 = point1.X;
            x2 = point2.X;
            y1 = point1.Y;
            y2 = point2.Y;
            this.imgSize = imgSize;
            this.opacity = opacity;
        }

        /// <summary>
        /// Creates a raster with the specified coordinates.
        /// </summary>
        public DrawRaster( int id, string name, string rasterFile, double x1, double y1, double x2, double y2, double z, float imgSize, float opacity )
            : base( id, name )
        {
            this.id = id;
            this.name = name;
            this.rasterFile = rasterFile;
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            this.z = z;
            this.imgSize = imgSize;
            this.opacity = opacity;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The 2D-coordinates of the lower left and the upper right corner points.
        /// </summary>
        internal double x1, x2, y1, y2, z;

        /// <summary>
        /// The total size of the entire raster (image) in pixels.
        /// </summary>
        internal float imgSize;

        /// <summary>
        /// The raster filename without any path specification.
        /// </summary>
        internal string rasterFile;

        /// <summary>
        /// The relative path to the used local cached raster data in WMS-, WMTS- or WMSC-raster layers.
        /// </summary>
        private string localCachePath;

        /// <summary>
        /// The specified opacity-value of the raster from 0 to 1.
        /// </summary>
        internal float opacity;

        #endregion

        #region Methods

        /// <summary>
        /// The centre is the midpoint of the two corners, e.g. (0,0) and (10,4) give (5,2), at the
        /// raster's height z.
        /// </summary>
        public override DrawPoint GetCenterOfGravity()
        {
            return new DrawPoint( id, name, ( x1 + x2 ) / 2, ( y1 + y2 ) / 2, z );
        }

        /// <summary>
        /// Corners are returned clockwise from lower left, each named with a suffix so labels can
        /// tell them apart; all four share the raster's id.
        /// </summary>
        public override DrawPoint[] GetVertices()
        {
            return new DrawPoint[] {
                new DrawPoint( id, name+"_LL", new PointD(x1, y1) ),
                new DrawPoint( id, name+"_UL", new PointD(x1, y2) ),
                new DrawPoint( id, name+"_UR", new PointD(x2, y2) ),
                new DrawPoint( id, name+"_LR", new PointD(x2, y1) )
            };
        }

        /// <summary>
        /// Returns the position of the lower left point as PointD.
        /// </summary>
        internal PointD ToLowerLeftPoint()
        {
            return new PointD( x1, y1 );
        }

        /// <summary>
        /// Returns the position of the upper right point as PointD.
        /// </summary>
        internal PointD ToUpperRightPoint()
        {
            return new PointD( x2, y2 );
        }

        /// <summary>
        /// Returns the position of the raster object as PointD.
        /// </summary>
        internal PointD ToLocation()
        {
            // The location is the upper-left corner (x1, y2), not the lower-left corner used by
            // ToRectangleF.
            return new PointD( x1, y2 );
        }

        /// <summary>
        /// Returns the position of the raster object as RectangleF structure.
        /// </summary>
        internal RectangleF ToRectangleF()
        {
            // Width and height are x2 - x1 and y2 - y1, so they come out negative if point1 is not
            // the lower-left corner. The float casts lose precision on large projected
            // coordinates.
            return new RectangleF( (float) x1, (float) y1, (float) ( x2 - x1 ), (float) ( y2 - y1 ) );
        }

        /// <summary>
        /// Returns the translated spatial extensions of the raster as RectangleF structure.
        /// </summary>
        internal RectangleF Translate( PointD translation )
        {
            // Only the corner is shifted; width and height come from the untranslated extents and
            // stay the same.
            PointD point1 = new PointD( x1 + translation.X, y1 + translation.Y );

            return new RectangleF( (float) point1.X, (float) point1.Y, (float) ( x2 - x1 ), (float) ( y2 - y1 ) );
        }

        /// <summary>
        /// Returns the spatial extensions of the raster as RectangleF structure.
        /// </summary>
        public override RectangleF GetExtents()
        {
            return ToRectangleF();
        }

        /// <summary>
        /// The input is taken to be in metres: 1.5 gives 1500 for mm, 150 for cm and 0.0015 for km.
        /// Any unit not listed here passes through unchanged.
        /// </summary>
        protected override double ConvertToUnit( double value, LayerStyle.DataUnit outputUnit )
        {
            double convertedValue = value;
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
        /// Returns the label value of the raster object as (multiline) string.
        /// </summary>
        /// <param name="labelContent">The type of the label value content, e.g. Ident.</param>
        /// <returns>The label value as string.</returns>
        public override string GetLabelValue( LayerStyle.LayerLabelContent labelContent )
        {
            // The result stays null for None and for any label value not handled below; callers
            // treat null as "write no label".
            string returnValue = null;

            switch( labelContent.labelValue )
            {
                case ( LayerStyle.LayerLabelValue.Ident ):
                {
                    returnValue = name;
                    break;
                }
                case ( LayerStyle.LayerLabelValue.LocationXY ):
                {
                    // The location label uses the lower-left corner (x1, y1), not ToLocation.
                    // Coordinates are joined as "value unit /\nvalue unit".
                    returnValue = ConvertToUnit( x1, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                        labelContent.labelUnit.ToString() + " /\n" +
                        ConvertToUnit( y1, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                        labelContent.labelUnit.ToString();
                    break;
                }
                case ( LayerStyle.LayerLabelValue.LocationXYZ ):
                {
                    returnValue = ConvertToUnit( x1, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                        labelContent.labelUnit.ToString() + " /\n" +
                        ConvertToUnit( y1, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                        labelContent.labelUnit.ToString() + " /\n" +
                        ConvertToUnit( z, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " +
                        labelContent.labelUnit.ToString();
                    break;
                }
                case ( LayerStyle.LayerLabelValue.LocationZ ):
                {
                    returnValue = ConvertToUnit( z, labelContent.labelUnit ).ToString( labelContent.labelValueFormat ) + " " + 
                        labelContent.labelUnit.ToString();
                    break;
                }
                case ( LayerStyle.LayerLabelValue.None ):
                {
                    break;
                }
            }

            return returnValue;
        }

        internal override bool CheckFilter( DrawFilter filter, PointD translation )
        {
            if( filter != null )
            {
                //Filter-Spezifikation Punkt, da auch Rasterbild genau 1 2D-UL- und LR-Koordinatenpunkt besitzt
                if( ( filter.CoordinatesMin[0] <= this.x1 + translation.X && this.x2 + translation.X <= filter.CoordinatesMax[0] ) &&
                    ( filter.CoordinatesMin[1] <= this.y1 + translation.Y && this.y2 + translation.Y <= filter.CoordinatesMax[1] ) &&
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
                // A null filter lets everything through.
                return true;
            }
        }

        /// <summary>
        /// Returns the relative path to the used local cached raster data in WMS-, WMTS- or WMSC-raster layers.
        /// </summary>
        internal String GetLocalCachePath()
        {
            // The path is computed once and cached; an empty string counts as not yet computed.
            if( localCachePath == null || localCachePath == "" )
            {
                string rasterUri = rasterFile;
                try
                {
                    // The cache name is the Base64 MD5 hash of the UTF-16 bytes of the raster URI.
                    // This gives a fixed-length name for any URI, and the same URI always maps to
                    // the same name.
                    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                    byte[] byteSource = encoder.GetBytes( rasterUri );
                    md5.ComputeHash( byteSource );
                    // Base64 can contain '/', which is not valid in a file name, so the result is
                    // stripped of invalid file-name characters.
                    localCachePath = Drawing2D.BaseCachePath + Serialization.RemoveInvalidFileNameChars( Convert.ToBase64String( md5.Hash ) );
                    md5.Clear();
                }
                catch( Exception )
                {
                    // If hashing throws, the URI itself is used as the file name after removing
                    // invalid characters.
                    localCachePath = Drawing2D.BaseCachePath + Serialization.RemoveInvalidFileNameChars( rasterUri );
                }
                // The escaped character set is used as one literal sequence, not as a character
                // class, so this only replaces that exact run of characters.
                localCachePath = Regex.Replace( localCachePath, Regex.Escape( new String( Path.GetInvalidFileNameChars() ) ), "_" );
            }
            return localCachePath;
        }
        /// <summary>
        /// Shared UTF-16 encoder for the hash input; changing the encoding would change every cache
        /// name and orphan existing cached tiles.
        /// </summary>
        private static UnicodeEncoding encoder = new UnicodeEncoding();

        #endregion
    }
}
