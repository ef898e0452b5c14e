/*
 * Works out which WMTS tiles cover a map extent and returns one DrawRaster per tile and layer,
 * each with its URL and corner coordinates. The tile grid uses a window in the 2,000,000/1,000,000
 * range. An extent overlapping the LV03 window is shifted by the LV03-to-LV95 offset at its centre
 * before tiling, and the tile corners are shifted back. The zoom row comes from a fixed table
 * compared with 1/scale and may be snapped to the offline levels. Layers beyond their maximum zoom
 * either use that maximum or fall back to a WMS URL template. ToSpiralOrder orders each grid
 * centre-first.
 */
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Point = dortavel.geodesy.geosuite.transformer.Point;

namespace dortavel.geodesy.drawing
{
    public partial class Drawing2D
    {
        private DrawRaster[] GetWmtsImages(PointF lowerLeft, PointF upperRight, double scale, Layer[] layers, bool drawFirstLayerOpaque)
        {
            if (Math.Abs(upperRight.X - lowerLeft.X) < 50)
                return new DrawRaster[] { };
            // Tile columns and rows are counted from mapLeft and mapTop of this window.
            float mapLeft = 2420000, mapRight = 2900000, mapBottom = 1030000, mapTop = 1350000;

            int imgLevel = 1;
            if (lowerLeft.X < 868000 && upperRight.X > 2460000 && lowerLeft.Y < 322000 && upperRight.Y > 1042000)
                imgLevel++;

            bool useReframe = true;
            double deltaX = 0, deltaY = 0;
            // This branch runs when the extent overlaps 420000–900000 by 30000–350000. Here the
            // offset is input minus output, so it is negative, and subtracting it moves the extent
            // up into the tile window.
            if (lowerLeft.X < 900000 && upperRight.X > 420000 && lowerLeft.Y < 350000 && upperRight.Y > 30000)
            {
                useReframe = false;
                ReframeTransformer rt = new ReframeTransformer(new ReframeSettings() { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 });
                Point ptreframe = new Point((lowerLeft.X + upperRight.X) / 2, (lowerLeft.Y + upperRight.Y) / 2);
                Point output = null;
                rt.Execute(ptreframe, 0, true, out output);
                if (output != null)
                {
                    deltaX = ptreframe.E - output.E;
                    deltaY = ptreframe.N - output.N;
                }
                else
                {
                    deltaX = -2000000;
                    deltaY = -1000000;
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

            // Only three columns are read: column 6 is compared with 1/scale, column 1 is the zoom
            // number written into tile URLs, and column 3 is the tile edge in map units.
            double[,] lods = { {650,14,0,166400,3,2,2456694},
                             {500, 15, 1,128000,4,3,1889765},
                             {250, 16, 2,64000,8,5,944882},
                             { 100, 17, 3,25600,19, 13,377953},
                             { 50, 18, 4,12800, 38, 25,188976},
                             { 20, 19, 5,5120,94,63,75591},
                             { 10, 20, 6,2560,188,125,37795}, 
                             { 5, 21, 7,1280,375,250,18898}, 
                             { 2.5, 22, 8,640,750,500,9449}, 
                             { 2, 23, 9,512,938,625,7559}, 
                             { 1, 25, 10,256,1875,1250,3750}, 
                             { 0.5, 26, 11,128,3750,2500,1890},
                             { 0.25, 27, 12,64,7500,5000,945} };
            int lod = 0;
            // Picks the first row whose column 6 is ≤ 1/scale, capped at row 12. Example: scale
            // 1/100000 gives 100000; rows 0–4 are larger, and row 5 (75591) is not, so lod is 5,
            // with zoom 19 and 5120-unit tiles.
            for (; 1 / scale < lods[lod, 6]; lod++)
            {
                if (lod == 12) break;
            }

            // With ascending _offlineLods, this picks the largest entry ≤ lod, or the first entry
            // when lod is below all of them. Example: {3, 6, 9} gives 6 for lod 7 and 3 for lod 2.
            if (_offlineMode && _offlineLods != null)
            {
                int oflod = _offlineLods[0];
                for(int i = 1; i < _offlineLods.Length; i++)
                {
                    if (lod < _offlineLods[i]) break;
                    oflod = _offlineLods[i];
                }
                lod = oflod;
            }

            // WMTS feature numbers count from 0 across all layers and passes.
            int currFeature = 0;

            List<WmtsLayer> qualifyingLayers = new List<WmtsLayer>();
            List<float> qualifyingOpacities = new List<float>();
            foreach (Layer layer in layers)
            {
                if (this.wmtsLayers.ContainsKey(layer.GetName()))
                {
                    qualifyingLayers.Add(this.wmtsLayers[layer.GetName()]);
                    qualifyingOpacities.Add(layer.GetStyle().GetOpacity());
                }
            }
            List<DrawRaster> allrasters = new List<DrawRaster>();
            for (int idx = 0; idx < imgLevel; idx++)
            {
                for (int dIdx = 0; dIdx < qualifyingLayers.Count; dIdx++)
                {
                    try
                    {
                        int imgSize = (int)lods[lod, 1];
                        double tileSizeMap = lods[lod, 3];

                        //detect not supported zoomlevel
                        if (lod > qualifyingLayers[dIdx].WmtsZoomMax)
                        {
                            // Without a WMS URL, the tiles use the layer's maximum zoom row,
                            // giving fewer and larger tiles. With one, imgSize −1 selects the WMS
                            // template while the tile size stays at the chosen level.
                            if(qualifyingLayers[dIdx].WmsUrl == null)
                            {
                                imgSize = (int)lods[qualifyingLayers[dIdx].WmtsZoomMax, 1];
                                tileSizeMap = lods[qualifyingLayers[dIdx].WmtsZoomMax, 3];
                            }
                            else
                                imgSize = -1;
                        }

                        // Rows are counted downwards from mapTop. Example: lowerLeft.X 2600000
                        // with 5120-unit tiles gives (2600000 − 2420000) / 5120 = 35.16, floored
                        // to 35.
                        int tileLeft = (int)Math.Floor((lowerLeft.X - mapLeft) / tileSizeMap);
                        int tileTop = (int)Math.Floor((mapTop - upperRight.Y) / tileSizeMap);

                        int tileRight = (int)Math.Ceiling((upperRight.X - mapLeft) / tileSizeMap);
                        int tileBottom = (int)Math.Ceiling((mapTop - lowerLeft.Y) / tileSizeMap);

                        DrawRaster[,] tiles = new DrawRaster[Math.Abs(tileBottom - tileTop), Math.Abs(tileRight - tileLeft)];

                        for (int row = tileTop; row < tileBottom; row++)
                        {
                            for (int col = tileLeft; col < tileRight; col++)
                            {
                                double curLeft = mapLeft + col * tileSizeMap;
                                double curBottom = mapTop - (row + 1) * tileSizeMap; 
                                string tileFile = "";
                                // "{COL_ROW}" becomes zoom/column/row, for example "19/35/20".
                                if (imgSize > -1)
                                    tileFile = qualifyingLayers[dIdx].WmtsUrl.Replace("{COL_ROW}", imgSize.ToString() + "/" + col.ToString() + "/" + row.ToString());
                                else
                                    tileFile = qualifyingLayers[dIdx].WmsUrl.Replace("{BBOX}", curLeft.ToString("0.0", CultureInfo.InvariantCulture) + "," + curBottom.ToString("0.0", CultureInfo.InvariantCulture) + "," + (curLeft + tileSizeMap).ToString("0.0", CultureInfo.InvariantCulture) + "," + (curBottom + tileSizeMap).ToString("0.0", CultureInfo.InvariantCulture)).Replace("{WIDTH}", "256").Replace("{HEIGHT}", "256");

                                // Only on the first pass, and only when the extent was shifted,
                                // are the corners moved back into the caller's frame.
                                if (!useReframe && idx == 0)
                                {
                                    curLeft += deltaX;
                                    curBottom += deltaY;
                                }

                                float opacity = qualifyingOpacities[dIdx];
                                if (dIdx == 0 & drawFirstLayerOpaque)
                                {
                                    opacity = 1.0f;
                                }
                                // Every tile is recorded as 256 pixels square, whatever the zoom
                                // row.
                                tiles[row - tileTop, col - tileLeft] = new DrawRaster(currFeature, tileFile, tileFile, new PointD(curLeft, curBottom), new PointD(curLeft + tileSizeMap, curBottom + tileSizeMap), 256, opacity);
                                currFeature++;
                            }
                        }
                        //order the array so that the first tile to load will be the one in the center, then alternately next tiles to the left, right, up, down and around: spiral order.
                        allrasters.AddRange(ToSpiralOrder(tiles, tileBottom - tileTop, tileRight - tileLeft));
                    }
                    catch (OutOfMemoryException) { }
                }
            }
            return allrasters.ToArray();
        }

        /// <summary>
        /// Starts at the centre cell (index ceil(n/2) − 1, so 1 for 4 columns). From there it walks
        /// runs of lengths 1, 1, 2, 2, 3, 3 …: right then down, then left then up, and so on. Steps
        /// outside the grid are skipped until all rowCount·colCount cells have been collected once
        /// each. For a 3 × 3 grid, the order starts (1,1), (1,2), (2,2), (2,1). An empty grid
        /// returns an empty list; any exception returns the cells gathered so far.
        /// </summary>
        private List<DrawRaster> ToSpiralOrder(DrawRaster[,] input, int rowCount, int colCount)
        {
            List<DrawRaster> iinput = new List<DrawRaster>();
            int Dmove = 1; //1: goes towards outside, -1: goes towards middle
            int f = 1; int g = 1; //controls number of tiles to create in horizontal direction (f) or vertical direction (g)
            int colIdx = (int)Math.Ceiling((double)colCount / 2) - 1;
            int rowIdx = (int)Math.Ceiling((double)rowCount / 2) - 1;
            if (colIdx >= 0 && rowIdx >= 0)
            {
                try
                {
                    iinput.Add(input[rowIdx, colIdx]);
                    int limit = rowCount * colCount;
                    while (iinput.Count < limit)
                    {
                        for (int i = 0; i < f; i++)
                        {
                            colIdx += Dmove;
                            if (colIdx >= 0 && colIdx < colCount && rowIdx >= 0 && rowIdx < rowCount)
                                iinput.Add(input[rowIdx, colIdx]);
                        }
                        for (int i = 0; i < g; i++)
                        {
                            rowIdx += Dmove;
                            if (colIdx >= 0 && colIdx < colCount && rowIdx >= 0 && rowIdx < rowCount)
                                iinput.Add(input[rowIdx, colIdx]);
                        }
                        f += 1;
                        g += 1;
                        Dmove = -Math.Sign(Dmove); //this will be -1 ... or 1 ... or -1.
                    }
                }
                catch (Exception) { }
            }
            return iinput;
        }
    }
}
