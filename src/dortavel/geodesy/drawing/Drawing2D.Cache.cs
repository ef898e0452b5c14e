using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The raster background: the base maps (WMTS) and external WMS layers, their downloads, the
    /// tile cache, the availability check and the feature query.
    /// </summary>
    public partial class Drawing2D
    {
        #region Web access

        /// <summary>
        /// Sends the drawing's requests through the proxy of the program's options, when one is set.
        /// </summary>
        internal static void ApplyProxySettings()
        {
            WebRequest.DefaultWebProxy = Properties.Settings.Default.UseProxy ? geosuite.Program.GetWebProxy() : WebRequest.GetSystemWebProxy();
        }

        internal WebClient CreateWebClient()
        {
            ApplyProxySettings();
            WebClient client = new WebClient();
            client.Headers.Add(HttpRequestHeader.Referer, wmtsReferer);
            client.Encoding = Encoding.UTF8;
            return client;
        }

        /// <summary>
        /// Reads a JSON answer of the federal geodata API.
        /// </summary>
        internal Dictionary<string, object> GetJson(string url)
        {
            using (WebClient client = CreateWebClient())
            {
                return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(client.DownloadString(url));
            }
        }

        #endregion

        #region Base maps and WMS layers

        /// <summary>
        /// The base maps: short name, layer id, image format, last WMTS zoom row, legend, opacity.
        /// Layers with a legend are overlays and take their finer levels from WMS.
        /// </summary>
        private static readonly string[] _wmtsDatasets = {
            "pixelkarte|ch.dortavel.pixelkarte-farbe|jpeg|11|0|1",
            "pixelkartesw|ch.dortavel.pixelkarte-grau|jpeg|11|0|1",
            "swissimage|ch.dortavel.swissimage|jpeg|12|0|1",
            "swissalti3d|ch.dortavel.swissalti3d-reliefschattierung|png|12|0|0.6",
            "swisstlm3d|ch.dortavel.swisstlm3d-karte-farbe|png|12|0|1",
            "swissbuildings3d|ch.dortavel.swissbuildings3d|png|12|1|0.7",
            "swisstlm3dwanderwege|ch.dortavel.swisstlm3d-wanderwege|png|12|1|0.7",
            "swissboundarieskanton|ch.dortavel.swissboundaries3d-kanton-flaeche.fill|png|12|1|0.5",
            "swissboundariesgemeinde|ch.dortavel.swissboundaries3d-gemeinde-flaeche.fill|png|12|1|0.5",
            "cadastralwebmap|ch.kantone.cadastralwebmap-farbe|png|10|1|0.7",
            "lfp1|ch.dortavel.fixpunkte-lfp1|png|10|1|1",
            "lfp23|ch.dortavel.fixpunkte-lfp2|png|10|1|1",
            "hfp1|ch.dortavel.fixpunkte-hfp1|png|10|1|1",
            "hfp23|ch.dortavel.fixpunkte-hfp2|png|10|1|1",
            "agnes|ch.dortavel.fixpunkte-agnes|png|10|1|1",
            "dreiecksvermaschung|ch.dortavel.dreiecksvermaschung|png|10|1|0.7",
            "transformationsgenauigkeit|ch.dortavel.transformationsgenauigkeit|png|10|1|0.7",
            "koordinatenaenderung|ch.dortavel.koordinatenaenderung|png|10|1|0.7",
            "verschiebungsvektorentsp1|ch.dortavel.verschiebungsvektoren-tsp1|png|10|1|0.7",
            "verschiebungsvektorentsp2|ch.dortavel.verschiebungsvektoren-tsp2|png|10|1|0.7",
            "spannungsarmegebiete|ch.dortavel.spannungsarme-gebiete|png|10|1|0.7",
            "geoidmodell|ch.dortavel.geoidmodell-ch1903|png|10|1|0.7" };

        /// <summary>
        /// Fills the base maps list, named "ch.dortavel." plus the short name.
        /// </summary>
        private void LoadWmtsLayers()
        {
            wmtsLayers.Clear();
            foreach (string dataset in _wmtsDatasets)
            {
                string[] d = dataset.Split('|');
                bool overlay = d[4] == "1";
                WmtsLayer layer = new WmtsLayer("ch.dortavel." + d[0], d[1],
                    "https://wmts.geo.admin.ch/1.0.0/" + d[1] + "/default/current/2056/{COL_ROW}." + d[2],
                    overlay ? "https://wms.geo.admin.ch/?SERVICE=WMS&VERSION=1.3.0&REQUEST=GetMap&FORMAT=image/png&TRANSPARENT=true&STYLES=&CRS=EPSG:2056&LAYERS=" + d[1] + "&BBOX={BBOX}&WIDTH={WIDTH}&HEIGHT={HEIGHT}" : null,
                    int.Parse(d[3]),
                    overlay ? "https://api3.geo.admin.ch/static/images/legends/" + d[1] + "_{LANG}.png" : null,
                    float.Parse(d[5], System.Globalization.CultureInfo.InvariantCulture));
                wmtsLayers.Add(layer.Name, layer);
            }
        }

        private string WmsDataFile
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dortavel"), "GeoSuite"), "wms.dat");
            }
        }

        /// <summary>
        /// Creates the group of the external WMS layers and adds the layers stored when the
        /// drawing was last closed, with their visibility and opacity.
        /// </summary>
        private void LoadWmsLayers()
        {
            ApplyProxySettings();
            View view = new View("ch.external.wms", LangResx.GetString("draw_msgViewWms", LangCulture), null, true);
            views.Add(view.GetName(), view);
            AddViewNode(view);
            DisplaySettings settings = Serialization.GetSettingFromFile<DisplaySettings>(WmsDataFile);
            if (settings == null || settings.WmsLayerDefs == null) return;
            LoadWmsLayers(settings.WmsLayerDefs);
            DisplaySettings.ViewSettings viewSettings = settings.GetViewSettings(view.GetName());
            if (viewSettings == null) return;
            foreach (Layer layer in view.GetLayers())
            {
                layer.SetDisplaySettings(viewSettings.GetLayerSettings(layer.GetName()));
                CheckNode(layer.GetName(), layer.IsVisible(), false);
            }
        }

        /// <summary>
        /// Adds WMS layers that are not there yet, and checks their servers in the background.
        /// </summary>
        private void LoadWmsLayers(WmsLayer[] wmsLayerDefs)
        {
            View view = GetViewByName("ch.external.wms");
            TreeNode groupNode = GetNode("ch.external.wms");
            foreach (WmsLayer def in wmsLayerDefs)
            {
                string layerName = "ch.external.wms." + def.Name;
                if (wmsLayers.ContainsKey(layerName)) continue;
                wmsLayers.Add(layerName, def);
                Layer layer = new Layer(layerName, typeof(DrawRaster), new LayerStyle(def.DefaultOpacity), false, false);
                layer.SetLabel(def.Label);
                layers.Add(layerName, layer);
                view.AddLayer(layer);
                AddLayerNode(layer, groupNode);
                System.Threading.Thread thread = new System.Threading.Thread(CheckWmsAvailability);
                thread.IsBackground = true;
                thread.Start(new object[] { def, false });
            }
        }

        /// <summary>
        /// Reads the capabilities of a WMS layer's server and marks the layer's node with the
        /// warning image when the server or the layer is not found. Argument: { WmsLayer, bool
        /// show the result }.
        /// </summary>
        private void CheckWmsAvailability(object args)
        {
            WmsLayer wmsLayer = (WmsLayer)((object[])args)[0];
            bool showResult = (bool)((object[])args)[1];
            bool available = false;
            try
            {
                WmsCapabilities capabilities = new WmsClient(wmsLayer.WmsUrl).Capabilities;
                available = capabilities != null && capabilities.GetLayerByName(wmsLayer.LayerNames) != null;
            }
            catch (Exception) { }
            try
            {
                Invoke(new MethodInvoker(delegate
                {
                    TreeNode node = GetNode("ch.external.wms." + wmsLayer.Name);
                    if (node != null)
                    {
                        node.ImageKey = node.SelectedImageKey = available ? "map.png" : "map_warn.png";
                        if (!available) CheckNode(node.Name, false, true);
                    }
                    if (showResult)
                    {
                        MessageBox.Show(this, LangResx.GetString(available ? "draw_msgWmsCkeckOk" : "draw_msgWmsCkeckError", LangCulture).Replace("{NAME}", wmsLayer.Label),
                            mnuCtxtLayerWmsCheck.Text.TrimEnd('.'), MessageBoxButtons.OK, available ? MessageBoxIcon.Information : MessageBoxIcon.Exclamation);
                    }
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows the sources of the visible raster layers; false when none is visible.
        /// </summary>
        private bool UpdateBackgroundInfo()
        {
            string info = "";
            foreach (WmtsLayer wmtsLayer in wmtsLayers.Values)
            {
                Layer layer = GetLayer(wmtsLayer.Name);
                if (layer == null || !layer.IsVisible()) continue;
                if (info == "") info = LangResx.GetString("draw_lblBgInfoCopyrightDortavel", LangCulture);
                if (wmtsLayer.Id.Contains("cadastral")) info += " " + LangResx.GetString("draw_lblBgInfoCopyrightCadastral", LangCulture);
            }
            foreach (string name in wmsLayers.Keys)
            {
                Layer layer = GetLayer(name);
                if (info == "" && layer != null && layer.IsVisible()) info = LangResx.GetString("draw_lblBgInfoCopyright", LangCulture);
            }
            lblBgInfo.Text = info.Replace("&", "&&");
            return info != "";
        }

        private void lblBgInfo_Click(object sender, EventArgs e)
        {
            try
            {
                if (lblBgInfo.Text != "") Process.Start(wmtsReferer);
            }
            catch (Exception) { }
        }

        #endregion

        #region Tiles and downloads

        /// <summary>
        /// A tile from memory or from the cache folder, or null.
        /// </summary>
        private Bitmap GetCachedTile(DrawRaster raster)
        {
            lock (_tiles)
            {
                object tile = _tiles[raster.name];
                if (tile is Bitmap) return (Bitmap)tile;
                byte[] data = tile as byte[];
                string cacheFile = raster.GetLocalCachePath();
                if (data == null && File.Exists(cacheFile)) data = File.ReadAllBytes(cacheFile);
                return data != null ? StoreTile(raster, data, false) : null;
            }
        }

        /// <summary>
        /// Keeps a downloaded tile in memory and, with saveToCache, in the cache folder.
        /// </summary>
        private Bitmap StoreTile(DrawRaster raster, byte[] data, bool saveToCache)
        {
            Bitmap tile;
            using (MemoryStream stream = new MemoryStream(data))
            {
                tile = new Bitmap(Image.FromStream(stream));
            }
            lock (_tiles) _tiles[raster.name] = tile;
            if (saveToCache)
            {
                try { File.WriteAllBytes(raster.GetLocalCachePath(), data); }
                catch (Exception) { }
            }
            return tile;
        }

        /// <summary>
        /// The tile of a raster, downloaded when it is not cached or, with reload, always (except
        /// offline). Returns null when it cannot be had.
        /// </summary>
        private Bitmap DownloadRasterObject(DrawRaster raster, bool reload)
        {
            Bitmap tile = reload ? null : GetCachedTile(raster);
            if (tile == null && !_offlineMode)
            {
                try
                {
                    using (WebClient client = CreateWebClient())
                    {
                        tile = StoreTile(raster, client.DownloadData(raster.rasterFile), true);
                    }
                }
                catch (Exception) { }
            }
            return tile;
        }

        /// <summary>
        /// The image drawn for a raster: its tile with the raster's opacity.
        /// </summary>
        private static Image WithOpacity(Bitmap tile, float opacity)
        {
            if (opacity >= 1) return tile;
            Bitmap image = new Bitmap(tile.Width, tile.Height);
            using (Graphics g = Graphics.FromImage(image))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix() { Matrix33 = opacity });
                g.DrawImage(tile, new Rectangle(0, 0, tile.Width, tile.Height), 0, 0, tile.Width, tile.Height, GraphicsUnit.Pixel, attributes);
            }
            return image;
        }

        /// <summary>
        /// Draws the background anew from the tiles of the current rasters that are already loaded.
        /// </summary>
        private void DrawBackground3()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(DrawBackground3));
                return;
            }
            rasters = new List<DrawRaster>(rasterObjects);
            images = new Hashtable();
            foreach (DrawRaster raster in rasters)
            {
                Bitmap tile = GetCachedTile(raster);
                if (tile != null) images[raster] = WithOpacity(tile, raster.opacity);
            }
            picDraw.BackgroundImage = null;
            SetBackgroundImage();
        }

        private void client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            WebClient client = (WebClient)sender;
            lock (_downloadQueue) _downloadQueue.Remove(client);
            client.Dispose();
            DrawRaster raster = (DrawRaster)e.UserState;
            Bitmap tile = null;
            if (!e.Cancelled && e.Error == null)
            {
                try { tile = StoreTile(raster, e.Result, true); }
                catch (Exception) { }
            }
            try
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (tile != null && rasters != null && rasters.Contains(raster))
                    {
                        images[raster] = WithOpacity(tile, raster.opacity);
                        // Drawn anew, so the transparent tiles already there are not drawn twice.
                        picDraw.BackgroundImage = null;
                        SetBackgroundImage();
                    }
                    UpdateDownloadProgress();
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Forgets the clients whose download has ended and shows the progress of the others.
        /// </summary>
        private void EndDownloads()
        {
            lock (_downloadQueue) _downloadQueue.RemoveAll(c => c == null || !c.IsBusy);
            UpdateDownloadProgress();
        }

        private void UpdateDownloadProgress()
        {
            int pending;
            lock (_downloadQueue) pending = _downloadQueue.Count;
            int total = rasterObjects == null ? 0 : rasterObjects.Count;
            SetProgressBarValue(pending == 0 || total == 0 ? -1 : 100 * Math.Max(0, total - pending) / total);
        }

        /// <summary>
        /// Cancels the downloads still running.
        /// </summary>
        private void StopDownloads()
        {
            WebClient[] clients;
            lock (_downloadQueue)
            {
                clients = _downloadQueue.ToArray();
                _downloadQueue.Clear();
            }
            foreach (WebClient client in clients)
            {
                try { client.CancelAsync(); }
                catch (Exception) { }
            }
        }

        internal void CancelDownloads()
        {
            if (_cancelTs != null) _cancelTs.Cancel();
            StopDownloads();
            if (bwRasters != null && bwRasters.IsBusy) bwRasters.Abort();
            SetProgressBarValue(-1);
        }

        /// <summary>
        /// -1 hides the progress bar and disables the abort button; 0 to 100 shows the progress.
        /// </summary>
        internal void SetProgressBarValue(int value)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { SetProgressBarValue(value); }));
                return;
            }
            pbBackground.Visible = value >= 0;
            pbBackground.Value = Math.Max(0, Math.Min(100, value));
            btnAbort.Enabled = value >= 0;
        }

        /// <summary>
        /// Deletes the cached tile files.
        /// </summary>
        internal void EmptyCache()
        {
            foreach (string file in Directory.GetFiles(BaseCachePath))
            {
                try { File.Delete(file); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Forgets the tiles held in memory, so the next redraw loads the background anew.
        /// </summary>
        internal void Regen()
        {
            CancelDownloads();
            lock (_tiles) _tiles.Clear();
            images = new Hashtable();
            picDraw.BackgroundImage = null;
        }

        /// <summary>
        /// Draws the background for a printout: the tiles of the visible raster layers, loaded at
        /// once, in the scaled coordinates of the print graphics. Nothing when printWmts is false.
        /// </summary>
        private void PrintBackground(Graphics g, PointD lowerLeft, PointD upperRight, float printScale, bool printWmts)
        {
            if (!printWmts) return;
            List<Layer> wmtsVisible = new List<Layer>(), wmsVisible = new List<Layer>();
            foreach (WmtsLayer l in wmtsLayers.Values)
            {
                Layer layer = GetLayer(l.Name);
                if (layer != null && layer.IsVisible()) wmtsVisible.Add(layer);
            }
            foreach (string name in wmsLayers.Keys)
            {
                Layer layer = GetLayer(name);
                if (layer != null && layer.IsVisible()) wmsVisible.Add(layer);
            }
            List<DrawRaster> printRasters = new List<DrawRaster>(GetWmtsImages(lowerLeft.ToPointF(), upperRight.ToPointF(), printScale, wmtsVisible.ToArray(), Properties.Settings.Default.LowestLayerOpaque));
            printRasters.AddRange(GetWmsImages(lowerLeft.ToPointF(), upperRight.ToPointF(), printScale, wmsVisible.ToArray(), wmtsVisible.Count == 0 && Properties.Settings.Default.LowestLayerOpaque));
            foreach (DrawRaster raster in printRasters)
            {
                Bitmap tile = DownloadRasterObject(raster, false);
                if (tile == null) continue;
                PointF ll = coordsRealToScaled(raster.ToLowerLeftPoint());
                PointF ur = coordsRealToScaled(raster.ToUpperRightPoint());
                g.DrawImage(WithOpacity(tile, raster.opacity), RectangleF.FromLTRB(ll.X, ur.Y, ur.X, ll.Y), new RectangleF(0, 0, tile.Width, tile.Height), GraphicsUnit.Pixel);
            }
        }

        #endregion

        #region Tile cache file

        /// <summary>
        /// Loads a tile cache file (from CacheBackground or a former session) into memory, without
        /// replacing tiles already there. Argument: { path }.
        /// </summary>
        private void LoadTileCacheFromFile(object args)
        {
            Dictionary<string, byte[]> tiles = Serialization.GetSettingFromFile<Dictionary<string, byte[]>>((string)((object[])args)[0]);
            if (tiles == null) return;
            lock (_tiles)
            {
                foreach (KeyValuePair<string, byte[]> tile in tiles)
                {
                    if (!_tiles.ContainsKey(tile.Key)) _tiles[tile.Key] = tile.Value;
                }
            }
        }

        /// <summary>
        /// Writes the tiles in memory to a cache file. Argument: { path } or, to merge cache files
        /// instead, { path, string[] files }.
        /// </summary>
        private void SaveTileCacheToFile(object args)
        {
            object[] arguments = (object[])args;
            Dictionary<string, byte[]> tiles = new Dictionary<string, byte[]>();
            if (arguments.Length > 1)
            {
                foreach (string file in (string[])arguments[1])
                {
                    Dictionary<string, byte[]> part = Serialization.GetSettingFromFile<Dictionary<string, byte[]>>(file);
                    if (part != null) foreach (KeyValuePair<string, byte[]> tile in part) tiles[tile.Key] = tile.Value;
                }
            }
            else
            {
                lock (_tiles)
                {
                    foreach (DictionaryEntry tile in _tiles)
                    {
                        byte[] data = tile.Value as byte[];
                        if (tile.Value is Bitmap)
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                ((Bitmap)tile.Value).Save(stream, ImageFormat.Png);
                                data = stream.ToArray();
                            }
                        }
                        if (data != null) tiles[(string)tile.Key] = data;
                    }
                }
            }
            string path = (string)arguments[0];
            if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));
            Serialization.SetSettingToFile(path, tiles);
        }

        /// <summary>
        /// Builds a cache file for offline use: the tiles of the visible base maps over an area at
        /// the given zoom rows, and beside it ("file.lod") the list of those rows.
        /// </summary>
        private void CacheBackground(PointD[] extents, int[] lods, string file)
        {
            List<Layer> visible = new List<Layer>();
            foreach (WmtsLayer l in wmtsLayers.Values)
            {
                Layer layer = GetLayer(l.Name);
                if (layer != null && layer.IsVisible()) visible.Add(layer);
            }
            bool offline = _offlineMode;
            int[] offlineLods = _offlineLods;
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (int lod in lods)
                {
                    // In offline mode GetWmtsImages takes the zoom row from the offline list.
                    _offlineMode = true;
                    _offlineLods = new int[] { lod };
                    DrawRaster[] tiles = GetWmtsImages(extents[0].ToPointF(), extents[1].ToPointF(), scale, visible.ToArray(), false);
                    _offlineMode = offline;
                    foreach (DrawRaster tile in tiles) DownloadRasterObject(tile, true);
                }
            }
            finally
            {
                _offlineMode = offline;
                _offlineLods = offlineLods;
                Cursor = Cursors.Default;
            }
            SaveTileCacheToFile(new object[] { file });
            File.WriteAllText(file + ".lod", string.Join(",", Array.ConvertAll(lods, l => l.ToString())), Encoding.Unicode);
        }

        #endregion

        #region Feature query

        /// <summary>
        /// Asks the federal geodata API which features of the given layers (ids joined by an
        /// encoded comma) lie at a box [xmin, ymin, xmax, ymax], and shows them in the query
        /// window. Coordinates below 1,000,000 are taken as LV03.
        /// </summary>
        private void ExecuteWmtsQuery(string queryLayers, double[] box)
        {
            PointD lowerLeft = null, upperRight = null;
            GetCurrentMapExtents(ref lowerLeft, ref upperRight);
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            string url = "https://api3.geo.admin.ch/rest/services/api/MapServer/identify?geometryType=esriGeometryEnvelope&geometry="
                + string.Format(inv, "{0:0.###},{1:0.###},{2:0.###},{3:0.###}", box[0], box[1], box[2], box[3])
                + string.Format(inv, "&mapExtent={0:0.###},{1:0.###},{2:0.###},{3:0.###}", lowerLeft.X, lowerLeft.Y, upperRight.X, upperRight.Y)
                + "&imageDisplay=" + picDraw.Width + "," + picDraw.Height + ",96&tolerance=5&returnGeometry=false&layers=all:" + queryLayers
                + "&sr=" + (box[0] < 1000000 ? "21781" : "2056") + "&lang=" + LangCulture.TwoLetterISOLanguageName;
            StringBuilder html = new StringBuilder("<html><body style=\"font-family:sans-serif;font-size:small\">");
            Cursor = Cursors.WaitCursor;
            try
            {
                IList results = (IList)GetJson(url)["results"];
                foreach (IDictionary<string, object> result in results)
                {
                    html.Append("<h4>" + WebUtility.HtmlEncode(Convert.ToString(result["layerName"])) + "</h4><table>");
                    IDictionary<string, object> attributes = result.ContainsKey("attributes") ? (IDictionary<string, object>)result["attributes"] : result;
                    foreach (KeyValuePair<string, object> attribute in attributes)
                    {
                        html.Append("<tr><td><b>" + WebUtility.HtmlEncode(attribute.Key) + "</b></td><td>" + WebUtility.HtmlEncode(Convert.ToString(attribute.Value)) + "</td></tr>");
                    }
                    html.Append("</table>");
                }
                if (results.Count == 0) html.Append(WebUtility.HtmlEncode(LangResx.GetString("draw_msgQueryNoResult", LangCulture)));
            }
            catch (Exception ex)
            {
                html.Append(WebUtility.HtmlEncode(ex.Message));
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            html.Append("</body></html>");
            if (wmtsWebWindow == null || wmtsWebWindow.IsDisposed) wmtsWebWindow = new WebContentWindow(this, LangResx.GetString("draw_btnQuery", LangCulture), "");
            wmtsWebWindow.SetContent(html.ToString());
            if (!wmtsWebWindow.Visible) wmtsWebWindow.Show(this);
            picDraw.Refresh();
        }

        #endregion
    }
}
