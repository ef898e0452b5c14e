using System;
using System.Drawing;
using System.IO;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The base drawing entity. Base class of DrawPoint, DrawVector, DrawLine, DrawCircle, DrawText and DrawRaster.
    /// </summary>
    [Serializable()]
    public class DrawEntity
    {
        public DrawEntity( int id, string name )
        {
            this.id = id;
            this.name = name;
        }

        public int id;
        public string name;

        /// <summary>
        /// The base class returns null, not an empty array; callers must handle both.
        /// </summary>
        public virtual DrawPoint[] GetVertices()
        {
            return null;
        }

        public virtual DrawPoint GetCenterOfGravity()
        {
            // The base class returns the origin as its centre.
            return new DrawPoint( this.id, this.name, 0, 0, 0 );
        }
        
        public virtual RectangleF GetExtents()
        {
            return new RectangleF();
        }
        
        public virtual double GetLength2D()
        {
            return 0;
        }

        public virtual double GetLength3D()
        {
            return 0;
        }

        protected virtual double ConvertToUnit( double value, LayerStyle.DataUnit outputUnit )
        {
            return value;
        }

        public virtual string GetLabelValue( LayerStyle.LayerLabelContent labelContent )
        {
            return null;
        }

        internal virtual bool CheckFilter( DrawFilter filter, PointD translation )
        {
            // The base class fails every filter, so subclasses must override this to be shown.
            return false;
        }

        /// <summary>
        /// Writes an export to a specified io.StreamWriter object.
        /// </summary>
        /// <param name="sw">io.StreamWriter of the output textfile.</param>
        /// <param name="layer">Layer with information about the color and outline.</param>
        /// <param name="outputLayerName">The name of the resulting output layer.</param>
        internal virtual void ExportToDxf( ref StreamWriter sw, ref Layer layer, string outputLayerName, double pixelSize )
        {
        }

        public override string ToString()
        {
            return "";
        }
    }
}
