/*
 * Turns a map extent into a grid of WMS GetMap requests, with one DrawRaster per grid cell and
 * qualifying layer. Work is done in LV03 metres. An extent whose centre falls in the
 * 2,000,000–3,000,000 by 1,000,000–2,000,000 range is shifted by an LV03-to-LV95 offset computed
 * at its centre, then clipped to a fixed window. The cell size follows the current view. Each
 * cell's lower-left corner is reframed into the layer's SRS to build the BBOX. ToSpiralOrder
 * orders each layer's cells centre-first. The delegate SetBackgroundImage uses to re-invoke itself
 * is declared here too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer;
using Point = dortavel.geodesy.geosuite.transformer.Point;

namespace dortavel.geodesy.drawing
{
    public partial class Drawing2D
    {
        /// <summary>
        /// Returns an empty array for extents narrower than 50 units, or when scale is exactly 1.
        /// lowerLeft and upperRight are PointF structs, so shifting and clamping them here leaves
        /// the caller's values unchanged.
        /// </summary>
        private DrawRaster[] GetWmsImages(PointF lowerLeft, PointF upperRight, double scale, Layer[] layers, bool drawFirstLayerOpaque)
        {
            if (Math.Abs(upperRight.X - lowerLeft.X) < 50)
                return new DrawRaster[] { };
            // Requests are clipped to this window, and grid columns and rows are counted from its
            // left and top edges.
            float mapLeft = 420000, mapRight = 900000, mapBottom = 30000, mapTop = 350000;

            int imgLevel = 1;
            // imgLevel becomes 2 only when the extent reaches below 868000/322000 and above
            // 2460000/1042000 at the same time. In that case every layer's grid is built twice.
            if (lowerLeft.X < 868000 && upperRight.X > 2460000 && lowerLeft.Y < 322000 && upperRight.Y > 1042000)
                imgLevel++;

            bool useReframe = false;
            double deltaX = 0, deltaY = 0;
            if (((lowerLeft.X + upperRight.X) / 2 > 2e6f) && ((lowerLeft.Y + upperRight.Y) / 2 > 1e6f) && ((lowerLeft.X + upperRight.X) / 2 < 3e6f) && ((lowerLeft.Y + upperRight.Y) / 2 < 2e6f))
            {
                useReframe = true;
                // The offset is taken as the transformer's output minus its input at the extent's
                // centre. If there is no output, the fixed 2000000/1000000 is used instead.
                ReframeTransformer rt = new ReframeTransformer(new ReframeSettings() { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 });
                Point ptreframe = new Point((lowerLeft.X + upperRight.X) / 2, (lowerLeft.Y + upperRight.Y) / 2);
                Point output = null;
                rt.Execute(ptreframe, 0, true, out output);
                if (output != null)
                {
                    deltaX = output.E - ptreframe.E;
                    deltaY = output.N - ptreframe.N;
                }
                else
                {
                    deltaX = 2000000;
                    deltaY = 1000000;
                }
                lowerLeft.X -= (float)deltaX;
                lowerLeft.Y -= (float)deltaY;
                upperRight.X -= (float)deltaX;
                upperRight.Y -= (float)deltaY;
            }

            if (lowerLeft.X < mapLeft) lowerLeft.X = mapLeft;
            if (lowerLeft.Y < mapBottom) lowerLeft.Y = mapBottom;
            if (upperRight.X > mapRight) upperRight.X = mapRight;
            if (upperRight.Y > mapTop) upperRight.Y = mapTop;

            // if fully zoomed-out or larger than image extents then bail
            if (scale == 1f || lowerLeft.X < mapLeft && lowerLeft.Y < mapBottom && upperRight.X > mapRight && upperRight.Y > mapTop)
                return new DrawRaster[] { };

            // WMS feature numbers start at 9999 and count up across all layers and passes;
            // GetWmtsImages counts its rasters from 0.
            int currFeature = 9999;

            List<WmsLayer> qualifyingLayers = new List<WmsLayer>();
            List<float> qualifyingOpacities = new List<float>();
            // Only layers registered in wmsLayers are kept. Their style opacities are added in the
            // same order, so dIdx indexes both lists.
            foreach (Layer layer in layers)
            {
                if (this.wmsLayers.ContainsKey(layer.GetName()))
                {
                    qualifyingLayers.Add(this.wmsLayers[layer.GetName()]);
                    qualifyingOpacities.Add(layer.GetStyle().GetOpacity());
                }
            }
            List<DrawRaster> allrasters = new List<DrawRaster>();
            for (int idx = 0; idx < imgLevel; idx++)
            {
                for (int dIdx = 0; dIdx < qualifyingLayers.Count; dIdx++)
                {
                    // Allocating a large grid can throw OutOfMemoryException. That layer is then
                    // left out and the remaining layers are still processed.
                    try
                    {
                        // BoundingBox is read as minX, minY, maxX, maxY. A layer is skipped only
                        // when it lies wholly beyond the clipped extent on some side; a null box
                        // always qualifies.
                        if ((qualifyingLayers[dIdx].BoundingBox == null) || !((qualifyingLayers[dIdx].BoundingBox[0] >= upperRight.X || qualifyingLayers[dIdx].BoundingBox[1] >= upperRight.Y || qualifyingLayers[dIdx].BoundingBox[2] <= lowerLeft.X || qualifyingLayers[dIdx].BoundingBox[3] <= lowerLeft.Y)))
                        {
                            int imgSize = 192;
                            if (qualifyingLayers[dIdx].FixedImageSize != null)
                                imgSize = qualifyingLayers[dIdx].FixedImageSize[0];

                            // Map units per image: extent width divided by picture width gives
                            // units per pixel, times imgSize pixels, times 72/96. Example: 9600
                            // wide over 960 px with imgSize 192 gives 10 × 192 × 0.75 = 1440.
                            double imgSizeMap = ((upperRight.X - lowerLeft.X) / this.picDraw.Width * imgSize) * 72 / 96;

                            double[] extentFactor = { imgSizeMap, imgSizeMap };

                            // Columns are counted from mapLeft and rows downwards from mapTop.
                            // Floor and Ceiling include partly covered cells. Example: lowerLeft.X
                            // 600000 with cells of 1440 gives (600000 − 420000) / 1440 = 125.
                            int imgLeft = (int)Math.Floor((lowerLeft.X - mapLeft) / imgSizeMap);
                            int imgBottom = (int)Math.Floor((mapTop - upperRight.Y) / imgSizeMap);

                            int imgRight = (int)Math.Ceiling((upperRight.X - mapLeft) / imgSizeMap);
                            int imgTop = (int)Math.Ceiling((mapTop - lowerLeft.Y) / imgSizeMap);

                            // Cells are stored offset by imgBottom and imgLeft, so array indices
                            // start at zero.
                            DrawRaster[,] rasters = new DrawRaster[Math.Abs(imgTop - imgBottom), Math.Abs(imgRight - imgLeft)];
                            for (int row = imgBottom; row < imgTop; row++)
                            {
                                for (int col = imgLeft; col < imgRight; col++)
                                {
                                    double curLeft = mapLeft + col * imgSizeMap;
                                    // Row r spans mapTop − (r+1)·size to mapTop − r·size, so
                                    // curBottom is the cell's lower edge.
                                    double curBottom = mapTop - (row + 1) * imgSizeMap;
                                    Point src = new Point(curLeft, curBottom);
                                    ReframeSettings reframeSettings = new ReframeSettings();
                                    reframeSettings.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
                                    // The layer's EPSG code selects the output frame. Any unlisted
                                    // code leaves the output at LV03_M, and the cell corner is
                                    // used untransformed.
                                    switch (qualifyingLayers[dIdx].Srs)
                                    {
                                        case 21780:
                                            reframeSettings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C;
                                            break;
                                        case 2056:
                                            reframeSettings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
                                            break;
                                        case 4326:
                                        case 4258:
                                            reframeSettings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D;
                                            break;
                                        default:
                                            reframeSettings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
                                            break;
                                    }

                                    if (reframeSettings.InputPlaFrame != reframeSettings.OutputPlaFrame)
                                    {
                                        try
                                        {
                                            ReframeTransformer rt = new ReframeTransformer(reframeSettings);
                                            Point subOutputPt = null;
                                            rt.Execute(src, 0, true, out subOutputPt);
                                            if (subOutputPt != null)
                                            {
                                                // For ETRF93_D output, N and E are swapped when
                                                // copied into src, so src.E holds the output N and
                                                // src.N the output E. The BBOX is written in that
                                                // order.
                                                if (reframeSettings.OutputPlaFrame == ReframeSettings.PlanimetricFrame.ETRF93_D) src = new Point(subOutputPt.N, subOutputPt.E);
                                                else src = subOutputPt;
                                            }
                                            if (reframeSettings.OutputPlaFrame == ReframeSettings.PlanimetricFrame.ETRF93_D)
                                            {
                                                // For geographic output, the upper-right corner is
                                                // transformed too. The differences, taken in the
                                                // same swapped order, become the cell size in output
                                                // units, because a size in metres does not carry
                                                // over to degrees.
                                                rt.Execute(new Point(curLeft + imgSizeMap, curBottom + imgSizeMap), 0, true, out subOutputPt);
                                                if (subOutputPt != null)
                                                {
                                                    extentFactor = new double[] { subOutputPt.N - src.E, subOutputPt.E - src.N };
                                                }
                                                else
                                                    extentFactor = new double[] { (0.00888 * imgSizeMap) / 1000, (0.0135 * imgSizeMap) / 1000 };   //Fallback aus altem Code
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                    // SRS and CRS are both sent, covering both WMS parameter
                                    // names. Invariant culture keeps '.' as the decimal mark. The
                                    // second BBOX value has six decimals, the others five.
                                    string l = qualifyingLayers[dIdx].WmsUrl + "VERSION=" + qualifyingLayers[dIdx].WmsVersion + "&REQUEST=GetMap&SERVICE=WMS&LAYERS=" + qualifyingLayers[dIdx].LayerNames + "&SRS=EPSG:" + qualifyingLayers[dIdx].Srs + "&CRS=EPSG:" + qualifyingLayers[dIdx].Srs + "&FORMAT=" + qualifyingLayers[dIdx].ImageFormat + "&STYLES=&TRANSPARENT=TRUE" + "&BBOX=" + src.E.ToString("0.00000", CultureInfo.InvariantCulture) + "," + src.N.ToString("0.000000", CultureInfo.InvariantCulture) + "," + (src.E + extentFactor[0]).ToString("0.00000", CultureInfo.InvariantCulture) + "," + (src.N + extentFactor[1]).ToString("0.00000", CultureInfo.InvariantCulture) + "&WIDTH=" + imgSize.ToString("0", CultureInfo.InvariantCulture) + "&HEIGHT=" + imgSize.ToString("0", CultureInfo.InvariantCulture);
                                    // Only the drawing corners are shifted, after the URL is
                                    // built, which returns them to the caller's frame. The second
                                    // pass (idx > 0) is always shifted.
                                    if (useReframe || idx > 0)
                                    {
                                        curLeft += deltaX;
                                        curBottom += deltaY;
                                    }
                                    float opacity = qualifyingOpacities[dIdx];
                                    // Only the first qualifying layer can be forced opaque, and
                                    // only when drawFirstLayerOpaque is set.
                                    if (dIdx == 0 & drawFirstLayerOpaque)
                                    {
                                        opacity = 1.0f;
                                    }
                                    // The request URL serves as both the raster's name and its
                                    // file, so it is the key the downloader uses for the tile.
                                    rasters[row - imgBottom, col - imgLeft] = new DrawRaster(currFeature, l, l, new PointD(curLeft, curBottom), new PointD(curLeft + imgSizeMap, curBottom + imgSizeMap), imgSize, opacity);
                                    currFeature++;
                                }
                            }
                            //order the array so that the first tile to load will be the one in the center, then alternately next tiles to the left, right, up, down and around: spiral order.
                            allrasters.AddRange(ToSpiralOrder(rasters, imgTop - imgBottom, imgRight - imgLeft));
                        }
                    }
                    catch (OutOfMemoryException) { }
                }
            }
            return allrasters.ToArray();
        }

        /// <summary>
        /// Signature of SetBackgroundImage, used to re-invoke it on the UI thread.
        /// </summary>
        private delegate void SetBackgroundImageCallback();
    }
}
