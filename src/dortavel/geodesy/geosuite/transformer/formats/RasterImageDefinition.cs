/*
 * Holds an image file name and, optionally, an already loaded RasterImage for it; the image can be
 * attached after construction.
 */
namespace dortavel.geodesy.geosuite.transformer.formats
{
    public class RasterImageDefinition
    {
        private string _filename;
        private RasterImage _rasterImageObject;
        public RasterImageDefinition(string filename, RasterImage rasterImageObject = null)
        {
            _filename = filename;
            _rasterImageObject = rasterImageObject;
        }
        public string Filename
        {
            get
            {
                return _filename;
            }
        }
        public RasterImage RasterImageObject
        {
            get { return _rasterImageObject; }
        }
        /// <summary>
        /// Only stores the reference; the ref parameter is never reassigned here.
        /// </summary>
        public void SetRasterImageObject(ref RasterImage rasterImageObject)
        {
            _rasterImageObject = rasterImageObject;
        }
    }
}
