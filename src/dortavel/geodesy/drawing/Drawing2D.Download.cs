/*
 * Builds the map background from WMTS tiles and WMS images. The visible layers of each kind are
 * collected, GetWmtsImages and GetWmsImages turn the current extent into a list of DrawRaster
 * requests held in rasterObjects, the rasters are downloaded, and DrawBackground3 paints the
 * result. DrawBackground starts one task per raster, and each task begins an asynchronous
 * WebClient download whose completion goes to client_DownloadDataCompleted.
 * DrawBackground_bgWorker does the same work one raster at a time through DownloadRasterObject on
 * a background worker. SetBackgroundImage composites the entries of images onto the picture box
 * and moves itself onto the UI thread when needed.
 */
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
    public partial class Drawing2D
    {
        /// <summary>
        /// Draws each raster in rasters that has an entry in images onto a new bitmap, then
        /// installs that bitmap as the picture box background. The bitmap is either a blank one the
        /// size of the control or a copy of the current background, so the control's own image is
        /// never drawn into in place.
        /// </summary>
        private void SetBackgroundImage()
        {
            SetBackgroundImageCallback d;

            // Controls may only be touched from the thread that created them. A call from any
            // other thread re-invokes this method synchronously on the UI thread and returns.
            if (picDraw.InvokeRequired)
            {
                d = new SetBackgroundImageCallback(SetBackgroundImage);
                this.Invoke(d);
                return;
            }

            Bitmap b = null;
            if (picDraw.BackgroundImage == null)
            {
                b = new Bitmap(picDraw.Width, picDraw.Height);
            }
            else
            {
                // Copying the existing background keeps what was drawn before, so rasters pile up
                // across calls instead of replacing each other.
                b = new Bitmap(picDraw.BackgroundImage);
            }
            using (var g = Graphics.FromImage(b))
            {
                // Runs once, before the loop, so every DrawImage below uses the same graphics
                // setup.
                SetGraphicsWorld(g);
                for (int rIdx = 0; rIdx < rasters.Count; rIdx++)
                {
                    if (images.ContainsKey(rasters[rIdx]))
                    {
                        Image itmp = (Image)images[rasters[rIdx]];
                        // Both raster corners go through coordsRealToScaled, so the destination
                        // rectangle is in the same scaled space as the rest of the drawing.
                        PointF ll = coordsRealToScaled(rasters[rIdx].ToLowerLeftPoint());
                        PointF ur = coordsRealToScaled(rasters[rIdx].ToUpperRightPoint());
                        // The destination runs from the lower-left X and upper-right Y (the top
                        // left, because map Y grows upwards) to the upper-right X and lower-left Y.
                        // A rectangle, not three points: Mono's GDI+ ignores the world transform
                        // for a destination given as points.
                        g.DrawImage(itmp, RectangleF.FromLTRB(ll.X, ur.Y, ur.X, ll.Y), new RectangleF(0, 0, rasters[rIdx].imgSize, rasters[rIdx].imgSize), GraphicsUnit.Pixel);
                    }
                    else
                    {
                        images.Remove(rasters[rIdx]);
                    }
                }
            }

            picDraw.BackgroundImage = null;

            picDraw.BackgroundImage = b;
        }

        /// <summary>
        /// DoWork handler that selects layers the same way as DrawBackground. The extent arrives in
        /// e.Argument as a two-element PointD array: lower-left first, upper-right second. The
        /// sender is cast only when its type is exactly AbortableBackgroundWorker; for any other
        /// sender, bgWorker stays null and cancellation is never checked.
        /// </summary>
        private void DrawBackground_bgWorker(object sender, DoWorkEventArgs e)
        {
            AbortableBackgroundWorker bgWorker = null;
            if (typeof(AbortableBackgroundWorker) == sender.GetType())
            {
                bgWorker = (AbortableBackgroundWorker)sender;
            }

            List<Layer> wmtsLayers = new List<Layer>();
            foreach (Drawing2D.WmtsLayer l in this.wmtsLayers.Values)
            {
                Layer layer = GetLayer(l.Name);
                if (layer != null && layer.IsVisible()) wmtsLayers.Add(layer);
            }

            List<Layer> wmsLayers = new List<Layer>();
            foreach (Drawing2D.WmsLayer l in this.wmsLayers.Values)
            {
                // WMS layers are looked up in the layer list under a "ch.external.wms." prefix,
                // whereas WMTS layers use their plain name.
                Layer layer = GetLayer("ch.external.wms." + l.Name);
                if (layer != null && layer.IsVisible()) wmsLayers.Add(layer);
            }

            if (wmtsLayers.Count + wmsLayers.Count > 0)
            {
                PointD ll = ((PointD[])e.Argument)[0];
                PointD ur = ((PointD[])e.Argument)[1];

                rasterObjects = new List<DrawRaster>();
                rasterObjects.AddRange(GetWmtsImages(ll.ToPointF(), ur.ToPointF(), scale, wmtsLayers.ToArray(), dortavel.geodesy.drawing.Properties.Settings.Default.LowestLayerOpaque));
                // The opaque-lowest-layer setting reaches the first WMS layer only when no WMTS
                // layer is visible, because WMTS rasters are listed first.
                rasterObjects.AddRange(GetWmsImages(ll.ToPointF(), ur.ToPointF(), scale, wmsLayers.ToArray(), wmtsLayers.Count == 0 && dortavel.geodesy.drawing.Properties.Settings.Default.LowestLayerOpaque));

                ImageAttributes ia = new ImageAttributes();
                ia.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);

                StopDownloads();
                for (int rIdx = 0; rIdx < rasterObjects.Count; rIdx++)
                {
                    // Cancellation is checked before each raster, so a cancel takes effect only
                    // between downloads.
                    if (bgWorker != null && bgWorker.CancellationPending)
                        return;
                    DownloadRasterObject(rasterObjects[rIdx], false);
                }
                DrawBackground3();
            }
        }

        /// <summary>
        /// Rebuilds the background for extents[0] (lower-left) and extents[1] (upper-right). A call
        /// made while another one is still running returns at once, because of _isDrawingBg. When
        /// no WMTS or WMS layer is visible, the background becomes a blank bitmap.
        /// </summary>
        private void DrawBackground(PointD[] extents)
        {
            if (_isDrawingBg)
                return;
            _isDrawingBg = true;
            _isCancellationPending = false;

            List<Layer> wmtsLayers = new List<Layer>();
            foreach (Drawing2D.WmtsLayer l in this.wmtsLayers.Values)
            {
                Layer layer = GetLayer(l.Name);
                if (layer != null && layer.IsVisible()) wmtsLayers.Add(layer);
            }

            List<Layer> wmsLayers = new List<Layer>();
            foreach (Drawing2D.WmsLayer l in this.wmsLayers.Values)
            {
                Layer layer = GetLayer("ch.external.wms." + l.Name);
                if (layer != null && layer.IsVisible()) wmsLayers.Add(layer);
            }

            if (wmtsLayers.Count + wmsLayers.Count > 0)
            {
                PointD ll = extents[0];
                PointD ur = extents[1];

                rasterObjects = new List<DrawRaster>();
                rasterObjects.AddRange(GetWmtsImages(ll.ToPointF(), ur.ToPointF(), scale, wmtsLayers.ToArray(), dortavel.geodesy.drawing.Properties.Settings.Default.LowestLayerOpaque));
                // In offline mode no WMS rasters are requested. Only WMTS tiles are used, and
                // GetWmtsImages adjusts their zoom level to _offlineLods.
                if (!_offlineMode)
                    rasterObjects.AddRange(GetWmsImages(ll.ToPointF(), ur.ToPointF(), scale, wmsLayers.ToArray(), wmtsLayers.Count == 0 && dortavel.geodesy.drawing.Properties.Settings.Default.LowestLayerOpaque));

                if (!_offlineMode)
                {
                    Task[] downloadTasks = new Task[rasterObjects.Count];
                    // A new token source is created on each call. Its token is passed to each
                    // Task, so a task cancelled before it starts never runs, and each lambda
                    // checks it again when it does run.
                    _cancelTs = new CancellationTokenSource();
                    for (int rIdx = 0; rIdx < rasterObjects.Count; rIdx++)
                    {
                        // Copies the loop variable so each lambda captures its own index and not
                        // the final value of rIdx.
                        int idx = rIdx;
                        downloadTasks[idx] = new Task(() =>
                        {
                            if (_cancelTs != null && !_cancelTs.IsCancellationRequested)
                            {
                                string rasterFile = rasterObjects[idx].rasterFile;
                                // A download starts only when _tiles has no entry under the
                                // raster's name or its entry is not exactly a Bitmap; otherwise
                                // the stored tile is reused.
                                if (!_tiles.ContainsKey(rasterObjects[idx].name) || !(_tiles[rasterObjects[idx].name].GetType() == typeof(Bitmap)))
                                {
                                    WebClient client = new WebClient();
                                    client.Headers.Add(HttpRequestHeader.Referer, wmtsReferer);
                                    client.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                                    // The client is added to _downloadQueue, which keeps a
                                    // reference to it after this task ends.
                                    _downloadQueue.Add(client);
                                    client.DownloadDataCompleted += new DownloadDataCompletedEventHandler(client_DownloadDataCompleted);
                                    // The raster is passed as the user token, so the completion
                                    // event's UserState tells the handler which raster the data
                                    // belongs to.
                                    client.DownloadDataAsync(new Uri(rasterFile), rasterObjects[idx]);
                                }
                            }
                        }, _cancelTs.Token);
                        downloadTasks[idx].Start();
                    }

                    bool allStarted;
                    try
                    {
                        // Waits up to 3.5 seconds for every task to return. The tasks only start
                        // asynchronous requests, so this limits how long issuing the requests may
                        // take, not how long the downloads take.
                        allStarted = Task.WaitAll(downloadTasks, 3500);
                    }
                    catch (AggregateException)
                    {
                        // All tasks have finished; a request that failed to start is skipped.
                        allStarted = true;
                    }
                    if (allStarted)
                    {
                        EndDownloads();
                    }
                    else
                    {
                        CancelDownloads();
                        new Task(() =>
                        {
                            Thread.Sleep(5000);
                            EndDownloads();
                        });
                    }
                }
                // Runs in online and offline mode alike, after all requests have been issued or
                // cancelled.
                DrawBackground3();
            }
            else
            {
                // With no visible raster layer, a blank bitmap of the control's size replaces the
                // previous background.
                bmpBackground = new Bitmap(picDraw.Width, picDraw.Height);
                picDraw.BackgroundImage = bmpBackground;
            }
            _isDrawingBg = false;
        }
    }
}
