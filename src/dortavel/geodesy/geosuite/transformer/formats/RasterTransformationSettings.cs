/*
 * Holds read-only options for transforming a raster image: the image definition, the
 * transformation mode, a mosaic center, a constant shift, whether to copy the image to the output,
 * and whether to round to pixel size. All values are set once through the constructor, and there
 * are no setters.
 */
using System;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    public class RasterTransformationSettings
    {
        private RasterImageDefinition _image;
        private RasterTransformationMode _transformationMode;
        private double[] _mosaicCenter;
        private double[] _constantShift;
        private bool _copyImageToOutput;
        private bool _roundToPixelSize;
        public RasterImageDefinition RasterImage
        {
            get
            { return _image; }
        }
        public RasterTransformationMode TransformationMode
        {
            get
            { return _transformationMode; }
        }
        public double[] MosaicCenter
        {
            get
            { return _mosaicCenter; }
        }
        public double[] ConstantShift
        {
            get
            { return _constantShift; }
        }
        public bool CopyImageToOutput {
            get
            { return _copyImageToOutput; }
        }
        public bool RoundToPixelSize
        {
            get
            { return _roundToPixelSize; }
        }
        /// <summary>
        /// transformationAnchor is stored and exposed as MosaicCenter. The arrays are kept as the
        /// same references, so later changes by the caller show through the getters.
        /// </summary>
        public RasterTransformationSettings(RasterImageDefinition image, RasterTransformationMode transformationMode, double[] transformationAnchor, double[] constantShift, bool copyImageToOutput, bool roundToPixelSize)
        {
            _image = image;
            _transformationMode = transformationMode;
            _mosaicCenter = transformationAnchor;
            _constantShift = constantShift;
            _copyImageToOutput = copyImageToOutput;
            _roundToPixelSize = roundToPixelSize;
        }
        /// <summary>
        /// Labels whether a single image or a local or global mosaic is meant; nothing in this
        /// class acts on the value.
        /// </summary>
        public enum RasterTransformationMode
        {
            Single,
            LocalMosaic,
            GlobalMosaic
        }
    }
}
