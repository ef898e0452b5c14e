/*
 * Handles the map control's external WMS layer menu, its public events, the capture and restore of
 * display state, and toolbar actions such as regenerate, go-to, search, tile caching and colour
 * presets. WMS layers are tracked in the wmsLayers dictionary alongside the general layers
 * dictionary, the layersOrder drawing order and the tvLayers tree, so adding or restoring a layer
 * updates all of these together. GetDisplaySettings packs origin, false origin, scale, views,
 * layer order and WMS definitions into a DisplaySettings object. SetDisplaySettings reads such an
 * object back: viewport first, then WMS layers, then per-view and per-layer state, then optional
 * layer copies, and finally the saved drawing order. Colour presets are serialized files in the
 * user's application data folder, and the chosen preset name is kept in the application settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using InputBox = dortavel.geodesy.geosuite.InputBox;

namespace dortavel.geodesy.drawing
{
    public partial class Drawing2D : UserControl
    {
        #region Private Methods

        /// <summary>
        /// Adds each layer picked in the WMS dialog to the "ch.external.wms" view and its tree
        /// group, then redraws once if at least one layer was added.
        /// </summary>
        private void mnuCtxtWmsAdd_Click(object sender, EventArgs e)
        {
            WmsWindow wmsWindow = new WmsWindow();

            if (wmsWindow.ShowDialog() == DialogResult.OK)
            {
                View view = GetViewByName("ch.external.wms");

                TreeNode groupNode = GetNode("ch.external.wms");

                WmsLayer[] wmsLayers = wmsWindow.GetSelectedWmsLayers();

                for (int i = 0; i < wmsLayers.Length; i++)
                {
                    // keep track of how many layers with same name exist
                    string layerName = "ch.external.wms." + wmsLayers[i].Name;
                    // Makes the key unique by adding a counter. If "ch.external.wms.roads" is
                    // already taken, cnt becomes 2 and the key is "ch.external.wms.roads.2", and
                    // so on until a free key is found.
                    int cnt = 1;
                    while (this.wmsLayers.ContainsKey(layerName))
                    {
                        cnt++;
                        layerName = "ch.external.wms." + wmsLayers[i].Name + "." + cnt.ToString();
                    }
                    // The WmsLayer's own Name gets the same suffix, so "ch.external.wms." + Name
                    // still matches its dictionary and layer key. The clear handler relies on that
                    // to find the layer again.
                    if (cnt > 1) wmsLayers[i].Name += "." + cnt.ToString();

                    this.wmsLayers.Add(layerName, wmsLayers[i]);

                    // add the layer
                    Layer layer = new Layer(layerName, typeof(DrawRaster), new LayerStyle(wmsLayers[i].DefaultOpacity), false, false);

                    layer.SetLabel(wmsLayers[i].Label);

                    // The same key goes into wmsLayers, layers and the view, which keeps the three
                    // collections in step.
                    layers.Add(layerName, layer);

                    if (groupNode != null) AddLayerNode(layer, groupNode);

                    view.AddLayer(layer);
                }

                if (groupNode.Nodes.Count > 0) groupNode.Expand();

                if (wmsLayers.Length > 0) Redraw();
            }
        }

        /// <summary>
        /// After a Yes/No confirmation, removes every tracked WMS layer from the drawing and then
        /// empties wmsLayers. Nothing happens when the WMS group node is missing or has no
        /// children.
        /// </summary>
        private void mnuCtxtWmsClear_Click(object sender, EventArgs e)
        {
            TreeNode groupNode = GetNode("ch.external.wms");

            if (groupNode != null && groupNode.Nodes.Count > 0)
            {
                // The "&" characters are stripped from the menu text so the accelerator marker
                // does not show up in the message box title.
                if (MessageBox.Show(LangResx.GetString("draw_msgWmsClear", LangCulture), mnuCtxtWmsClear.Text.Replace("&", ""), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    View view = GetViewByName("ch.external.wms");

                    foreach (KeyValuePair<string, WmsLayer> item in wmsLayers)
                    {
                        WmsLayer wmsLayer = (WmsLayer)wmsLayers[item.Key.ToString()];

                        // Rebuilds the layer key from the prefix and the (possibly suffixed)
                        // WmsLayer name. This is the same key the add handler used.
                        RemoveLayer(GetLayer("ch.external.wms." + wmsLayer.Name));
                    }

                    wmsLayers.Clear();
                }
            }
        }

        private void mnuCtxtWmsProperties_Click(object sender, EventArgs e)
        {
            // The selected tree node's Name is used as the view name whose settings are edited.
            if (tvLayers.SelectedNode != null) EditViewSettings(GetViewByName(tvLayers.SelectedNode.Name), null);
        }

        private void mnuCtxtWmsZoomAll_Click(object sender, EventArgs e)
        {
            // Only a top-level node (no parent) is treated as a view to zoom to. Layer nodes below
            // a view are ignored.
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null) ZoomAll(GetViewByName(tvLayers.SelectedNode.Name));
        }

        #endregion Private Methods

        #region Events

        public event PinStateChangedEventHandler PinStateChanged;

        /// <summary>
        /// Each On* method raises its event with this control as sender, and only when at least one
        /// handler is attached.
        /// </summary>
        private void OnPinStateChanged(PinStateEventArgs e)
        {
            if (PinStateChanged != null) PinStateChanged(this, e);
        }

        public event FileTabOpenEventHandler FileTabOpen;

        private void OnFileTabOpen(FileTabOpenEventArgs e)
        {
            if (FileTabOpen != null) FileTabOpen(this, e);
        }

        public event DortavelClickEventHandler DortavelClick;

        private void OnDortavelClick(DortavelClickEventArgs e)
        {
            if (DortavelClick != null) DortavelClick(this, e);
        }

        #endregion Events

        #region Drawing State

        /// <summary>
        /// Captures the whole drawing state: origin, false XY and scale, every view with its
        /// layers, the layer names in the order layersOrder enumerates them, and every WMS layer
        /// definition. SetDisplaySettings can later apply the result.
        /// </summary>
        public DisplaySettings GetDisplaySettings()
        {
            DisplaySettings settings = new DisplaySettings(new double[] { this.ptOrigin.X, this.ptOrigin.Y }, new double[] { this.ptFalseXY.X, this.ptFalseXY.Y }, this.scale);

            foreach (DictionaryEntry item in this.views)
            {
                View view = (View)this.views[item.Key.ToString()];
                settings.AddView(ref view, view.GetLayers());
            }

            // The array is sized to layersOrder.Count and filled in enumeration order, so position
            // j holds the j-th drawing-order entry.
            string[] layerNamesOrdered = new string[this.layersOrder.Count];
            int j = 0;
            foreach (KeyValuePair<int, string> item in this.layersOrder)
            {
                layerNamesOrdered[j] = item.Value;
                j++;
            }
            settings.SetLayersOrder(layerNamesOrdered);

            foreach (KeyValuePair<string, WmsLayer> item in this.wmsLayers)
            {
                settings.AddWmsLayer(item.Value);
            }

            return settings;
        }

        /// <summary>
        /// Captures the viewport plus only the given view. WMS definitions are included only when
        /// that view is the raster group, since the other views hold no WMS layers. A null view
        /// yields viewport values only.
        /// </summary>
        public DisplaySettings GetDisplaySettings(ref View oView)
        {
            DisplaySettings settings = new DisplaySettings(new double[] { this.ptOrigin.X, this.ptOrigin.Y }, new double[] { this.ptFalseXY.X, this.ptFalseXY.Y }, this.scale);

            if (oView != null)
            {
                settings.AddView(ref oView, oView.GetLayers());

                if (oView.IsRastersGroup())
                {
                    foreach (KeyValuePair<string, WmsLayer> item in this.wmsLayers)
                    {
                        settings.AddWmsLayer(item.Value);
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// Restores a saved state. Views named in the settings but absent from this control are
        /// skipped, and a null settings object does nothing. When restoreDuplicates is true, saved
        /// "_#copy" layers that do not yet exist are re-created from their originals.
        /// </summary>
        public void SetDisplaySettings(DisplaySettings settings, bool restoreDuplicates)
        {
            if (settings == null) return;

            this.ptOrigin = new PointD(settings.Origin[0], settings.Origin[1]);
            this.ptFalseXY = new PointD(settings.FalseXY[0], settings.FalseXY[1]);
            this.scale = settings.Scale;

            // WMS layers are loaded before the views are processed, so the WMS view already
            // contains them when its layer settings are applied.
            if (settings.WmsLayerDefs != null) LoadWmsLayers(settings.WmsLayerDefs);

            foreach (string viewName in settings.GetViewNames())
            {
                if (this.views.ContainsKey(viewName))
                {
                    DisplaySettings.ViewSettings viewSettings = settings.GetViewSettings(viewName);

                    View view = (View)this.views[viewName];

                    // The label of the "ch.dortavel.wmts" view and of views whose name starts with
                    // "_dortavel " is left unchanged. The tree node text below is still updated.
                    if (view.GetName() != "ch.dortavel.wmts" && !view.GetName().StartsWith("_dortavel ")) view.SetLabel(viewSettings.Label);

                    view.SetVisible(viewSettings.Visible);

                    view.SetTranslation(viewSettings.Translation[0], viewSettings.Translation[1]);

                    TreeNode viewNode = GetNode(view.GetName());
                    if (viewNode != null) viewNode.Text = viewSettings.Label;

                    Layer[] vLayers = view.GetLayers();

                    if (vLayers != null)
                    {
                        for (int i = 0; i < vLayers.Length; i++)
                        {
                            Layer layer = vLayers[i];

                            DisplaySettings.LayerSettings lrSettings = viewSettings.GetLayerSettings(layer.GetName());

                            // A null Name in the returned LayerSettings means no saved entry
                            // exists for this layer, so the layer keeps its current state.
                            if (lrSettings.Name != null)
                            {
                                // layer exists
                                if (lrSettings.Label != null) layer.SetLabel(lrSettings.Label);
                                layer.SetVisible(lrSettings.Visible);
                                layer.SetLabelVisible(lrSettings.LabelVisible);
                                layer.SetTranslation(lrSettings.Translation[0], lrSettings.Translation[1]);
                                layer.SetScaleFactor((float)lrSettings.Scale);
                                layer.SetStyle(lrSettings.Style);
                                layer.SetFilter(lrSettings.Filter);

                                TreeNode lrNode = GetNode(layer.GetName());
                                if (lrNode != null)
                                {
                                    if (lrSettings.Label != null) lrNode.Text = lrSettings.Label;
                                    // Sets the tree checkbox to match the restored visibility. The
                                    // third argument is passed as false.
                                    CheckNode(lrNode.Name, lrSettings.Visible, false);
                                    lrNode.BackColor = lrSettings.Style.GetDrawColor();
                                    // Picks readable text on the layer's colour swatch. A
                                    // background brightness under 0.3, for example pure blue at
                                    // 0.5 brightness, does not qualify, but dark navy does, and it
                                    // gets white text; everything else gets black.
                                    if (lrNode.BackColor.GetBrightness() < 0.3) lrNode.ForeColor = Color.White; else lrNode.ForeColor = Color.Black;
                                }
                            }
                        }
                    }

                    if (restoreDuplicates)
                    {
                        List<string> vLayerNames = new List<string>();
                        vLayerNames.AddRange(view.GetLayerNames());

                        DisplaySettings.LayerSettings[] vDups = viewSettings.GetLayersSettings();
                        foreach (DisplaySettings.LayerSettings lrSettings in vDups)
                        {
                            // A saved name such as "roads_#copy2" marks a copy. Everything before
                            // the first "_#copy" ("roads") names the original layer, and copies
                            // that already exist in the view are skipped.
                            if (lrSettings.Name.IndexOf("_#copy") > -1 && !vLayerNames.Contains(lrSettings.Name))
                            {
                                string originalName = lrSettings.Name.Substring(0, lrSettings.Name.IndexOf("_#copy"));
                                Layer original = GetLayer(originalName);

                                // If the original layer is not present, the copy cannot be rebuilt
                                // and its saved entry is dropped.
                                if (original != null)
                                {
                                    string copyName = lrSettings.Name;

                                    Layer layer = original.Copy(copyName, lrSettings.Label);

                                    if (lrSettings.Label != null) layer.SetLabel(lrSettings.Label);
                                    layer.SetVisible(lrSettings.Visible);
                                    layer.SetLabelVisible(lrSettings.LabelVisible);
                                    layer.SetTranslation(lrSettings.Translation[0], lrSettings.Translation[1]);
                                    layer.SetScaleFactor((float)lrSettings.Scale);
                                    layer.SetStyle(lrSettings.Style);
                                    layer.SetFilter(lrSettings.Filter);

                                    this.layers.Add(layer.GetName(), layer);

                                    TreeNode newNode = AddLayerNode(layer, GetNode(view.GetName()));
                                    newNode.ToolTipText = LangResx.GetString("draw_msgCopyOf", LangCulture) + " " + original.GetLabel();

                                    CheckNode(newNode.Name, lrSettings.Visible, false);

                                    view.AddLayer(layer);
                                    // The new copy is added to the end of the drawing order, keyed
                                    // by the current count.
                                    layersOrder.Add(layersOrder.Count, copyName);
                                }
                            }
                        }
                    }
                }
            }

            // create a sortable drawing order list...
            string[] savedOrderingOfLayers = settings.LayerNamesOrdered;
            string lastGroupName = null;

            // check if new layers were added compared to previous situation => in this case name ordering must be discarded
            int cntNonWmts = this.layers.Count; foreach (WmtsLayer wrLayer in this.wmtsLayers.Values) if (this.layers.ContainsKey(wrLayer.Name)) cntNonWmts--;

            // The saved order replaces layersOrder only when its length matches. Otherwise the
            // current order is kept.
            if (savedOrderingOfLayers != null && savedOrderingOfLayers.Length == cntNonWmts)
            {
                // start removing order, must be completely recreated
                this.layersOrder.Clear();

                for (int i = 0; i < savedOrderingOfLayers.Length; i++)
                {
                    // add order to our dictionary
                    this.layersOrder.Add(i, savedOrderingOfLayers[i]);

                    // find parent node and move it to the top directly
                    TreeNode nParent = null;
                    // Searches every view node's children for the layer node with this name,
                    // stopping at the first match.
                    foreach (TreeNode nTest in this.tvLayers.Nodes)
                    {
                        foreach (TreeNode nLayer in nTest.Nodes)
                        {
                            if (nLayer.Name.CompareTo(savedOrderingOfLayers[i]) == 0)
                            {
                                nParent = nLayer.Parent;
                                break;
                            }
                        }
                        if (nParent != null) break;
                    }

                    if (nParent != null)
                    {
                        // A group node is moved to the top only when its name compares below
                        // lastGroupName. It is cloned, removed and re-inserted at index 0 so its
                        // whole subtree moves with it.
                        if (nParent.Name.CompareTo(lastGroupName) == -1)
                        {
                            TreeNode newParent = (TreeNode)nParent.Clone();
                            nParent.Remove();
                            this.tvLayers.Nodes.Insert(0, newParent);
                            lastGroupName = nParent.Name;
                        }

                        // children need to be treated as well...
                        TreeNode nNode = nParent.Nodes[savedOrderingOfLayers[i]];
                        // Moves the layer's node to the top of its group. Processing names in
                        // saved order means each later name is inserted above the earlier ones.
                        if (nNode != null)
                        {
                            TreeNode newNode = (TreeNode)nNode.Clone();
                            nNode.Remove();
                            nParent.Nodes.Insert(0, newNode);
                        }
                    }
                }
            }
        }

        #endregion Drawing State

        #region UI Functions

        /// <summary>
        /// Reads the colour-dialog custom colours from the application settings as ints. Entries
        /// that fail to parse are skipped, so the result can be shorter than the stored list, or
        /// empty.
        /// </summary>
        internal int[] GetCustomColors()
        {
            List<int> colors = new List<int>();
            if (Properties.Settings.Default.CustomColors != null && Properties.Settings.Default.CustomColors.Count > 0)
            {
                for (int i = 0; i < Properties.Settings.Default.CustomColors.Count; i++) try { colors.Add(int.Parse(Properties.Settings.Default.CustomColors[i])); } catch (Exception) { }
            }
            return colors.ToArray();
        }

        /// <summary>
        /// Replaces the stored list outright and saves the settings. A null or empty array stores
        /// an empty list.
        /// </summary>
        internal void SetCustomColors(int[] colors)
        {
            Properties.Settings.Default.CustomColors = new StringCollection();
            if (colors != null && colors.Length > 0) for (int i = 0; i < colors.Length; i++) Properties.Settings.Default.CustomColors.Add(colors[i].ToString());
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The cache is emptied before Regen so regeneration does not reuse cached content, and
        /// Redraw then paints the result.
        /// </summary>
        private void btnRegen_Click(object sender, EventArgs e)
        {
            EmptyCache();
            Regen();
            Redraw();
        }

        private void mnuCtxtDrawRegen_Click(object sender, EventArgs e)
        {
            btnRegen_Click(sender, e);
        }

        /// <summary>
        /// Cancels pending downloads and then passes -1 to SetProgressBarValue.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            CancelDownloads();
            SetProgressBarValue(-1);
        }

        /// <summary>
        /// When the button reads checked, an existing search window is hidden. Otherwise the window
        /// is created on first use and shown, and that same instance is reused later.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (this.btnSearch.Checked)
            {
                if (this._searchWindow != null) this._searchWindow.Hide();
            }
            else
            {
                if (this._searchWindow == null) this._searchWindow = new SearchWindow(this);
                this._searchWindow.Show();
            }
        }

        private void btnGoto_Click(object sender, EventArgs e)
        {
            InputBox ip = new InputBox();
            // The last successful input, kept in LastGoto, is offered as the default text.
            if (ip.ShowDialog(LangResx.GetString("draw_msgGotoInput", LangCulture), btnGoto.ToolTipText.TrimEnd('.'), Properties.Settings.Default.LastGoto) == DialogResult.OK)
            {
                // Treats "/", "," and repeated spaces as separators. "2600000, 1200000" becomes
                // the two tokens "2600000" and "1200000"; any other token count, or a token
                // double.Parse rejects, ends up in the warning below.
                string[] tokens = ip.InputText.Replace("  ", " ").Replace("/", " ").Replace(",", " ").Replace("  ", " ").Replace("  ", " ").Trim().Split(" ".ToCharArray());
                try
                {
                    if (tokens.Length == 2)
                    {
                        double x = double.Parse(tokens[0]);
                        double y = double.Parse(tokens[1]);
                        // The scale is saved before ZoomExtents centres on the single point, then
                        // put back. A saved scale below 0.00004 is replaced with 0.00004.
                        float scale = this.scale;
                        ZoomExtents(new PointD(x, y), new PointD(x, y));
                        if (scale < 0.00004F) SetScale(0.00004F); else SetScale(scale);
                        Redraw();
                        // The input is remembered only after the coordinates parsed and the map
                        // moved.
                        Properties.Settings.Default.LastGoto = ip.InputText;
                        Properties.Settings.Default.Save();
                    }
                    else
                        throw new Exception();
                }
                catch (Exception)
                {
                    MessageBox.Show(LangResx.GetString("draw_msgGotoError", LangCulture), btnGoto.ToolTipText.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void mnuCtxtDrawSearch_Click(object sender, EventArgs e)
        {
            btnSearch_Click(sender, e);
        }

        private void mnuCtxtDrawGoto_Click(object sender, EventArgs e)
        {
            btnGoto_Click(sender, e);
        }

        private void btnCache_Click(object sender, EventArgs e)
        {
            PointD bl = null;
            PointD tr = null;

            // Reads the current visible extent as bottom-left and top-right corners; it becomes
            // the area to cache.
            this.GetCurrentMapExtents(ref bl, ref tr);

            InputBox ip = new InputBox();
            if (ip.ShowDialog("Enter zoom levels (0-12):", "Cache", "") == DialogResult.OK)
            {
                // Each comma-separated entry is parsed as a zoom level, so "3,4,5" gives [3, 4,
                // 5].
                string[] levels = ip.InputText.Split(",".ToCharArray());
                List<int> paintLayers = new List<int>();

                for (int i = 0; i < levels.Length; i++) paintLayers.Add(int.Parse(levels[i]));

                CacheBackground(new PointD[] { bl, tr }, paintLayers.ToArray(), @"D:\wmts.dat");
            }
        }

        private void mnuCtxtDrawSaveColors_Click(object sender, EventArgs e)
        {
            btnColorsSaveAs_Click(sender, e);
        }

        /// <summary>
        /// Collects the styles of every user view's layers from the tree and saves them as a named
        /// colour preset. The user is asked for a name, and an existing file is overwritten only
        /// after confirmation.
        /// </summary>
        private void btnColorsSaveAs_Click(object sender, EventArgs e)
        {
            // prepare user settings for later save operation
            List<DisplayUserPrefs.ViewPrefs> viewsPrefs = new List<DisplayUserPrefs.ViewPrefs>();
            // Views and their layers are walked from the last tree node to the first, so the
            // preferences are stored in reverse tree order.
            for (int i = tvLayers.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode nView = tvLayers.Nodes[i];
                if (nView != null && this.views.ContainsKey(nView.Name))
                {
                    View oView = (View)this.views[nView.Name];
                    // The built-in "ch.dortavel" views and the WMS view are left out of presets.
                    if (!oView.GetName().StartsWith("ch.dortavel") && !oView.GetName().StartsWith("ch.external.wms"))
                    {
                        string originAlias = "";
                        // The alias is the label from its first dot onward, upper-cased. A label
                        // "survey.dxf" gives ".DXF"; a label with no dot gives an empty alias.
                        if (oView.GetLabel().IndexOf(".") > -1) originAlias = oView.GetLabel().Substring(oView.GetLabel().IndexOf(".")).ToUpper();
                        string originName = oView.GetLabel();

                        List<DisplayUserPrefs.LayerPrefs> layersPrefs = new List<DisplayUserPrefs.LayerPrefs>();
                        for (int j = nView.Nodes.Count - 1; j >= 0; j--)
                        {
                            TreeNode nLayer = nView.Nodes[j];

                            // Tree nodes with no matching layer make the cast or lookup fail. Such
                            // nodes are skipped.
                            try
                            {
                                Layer oLayer = (Layer)this.layers[nLayer.Name];

                                layersPrefs.Add(new DisplayUserPrefs.LayerPrefs(oLayer.GetName(), oLayer.geometry.Name, oLayer.GetStyle()));
                            }
                            catch (Exception) { }
                        }

                        if (layersPrefs.Count > 0) viewsPrefs.Add(new DisplayUserPrefs.ViewPrefs(originAlias, originName, layersPrefs));
                    }
                }
            }

            // save them to our user settings file
            if (viewsPrefs.Count > 0)
            {
                DisplayUserPrefs userPrefs = new DisplayUserPrefs(viewsPrefs);

                // query target file name
                string userPrefsName = "";
                string userPrefsDir;
                string userPrefFileName;
                InputBox ip = new InputBox();
                // Asks for a name until the user either picks a new name or confirms replacing an
                // existing file. Answering No asks again, and cancelling the input leaves without
                // saving.
                while (true)
                {
                    if (ip.ShowDialog(LangResx.GetString("inpu_msgSaveColors", LangCulture), mnuCtxtDrawSaveColors.Text.TrimEnd('.'), "") == DialogResult.OK) userPrefsName = ip.InputText;
                    else return;

                    userPrefsDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar + "dortavel" + System.IO.Path.DirectorySeparatorChar + "GeoSuite" + System.IO.Path.DirectorySeparatorChar + "Drawing";
                    // Characters not allowed in file names are removed before the path is built,
                    // and ".dat" is appended.
                    userPrefsName = Serialization.RemoveInvalidFileNameChars(userPrefsName);
                    userPrefFileName = System.IO.Path.Combine(userPrefsDir, userPrefsName + ".dat");
                    if (System.IO.File.Exists(userPrefFileName))
                    {
                        if (MessageBox.Show(LangResx.GetString("draw_msgSaveColorsReplace", LangCulture).Replace("{NAME}", userPrefsName).Replace("\\n", "\r\n"), mnuCtxtDrawSaveColors.Text.TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) continue;
                        else
                        {
                            try { System.IO.File.Delete(userPrefFileName); }
                            catch (Exception) { }
                            break;
                        }
                    }
                    else
                        break;
                }

                // proceed with save
                if (!System.IO.Directory.Exists(userPrefsDir)) System.IO.Directory.CreateDirectory(userPrefsDir);
                try
                {
                    Serialization.SetSettingToFile<DisplayUserPrefs>(userPrefFileName, userPrefs);
                }
                catch (Exception) { }

                // reload list and select new entry
                LoadUserPrefsList();
                // The list is reloaded first so the menu item for the new preset exists before
                // SetUserPrefs tries to check it.
                SetUserPrefs(userPrefsName);
            }
        }

        /// <summary>
        /// A null name switches back to default colours: it clears the loaded preset, unchecks
        /// every preset item and clears LastUserPrefs. Otherwise it loads the preset file and
        /// checks only the menu item whose Tag equals the name.
        /// </summary>
        private void SetUserPrefs(string userPrefsName)
        {
            if (userPrefsName == null)
            {
                this._userPrefs = null;

                this.btnColorsDefault.Checked = true;
                foreach (ToolStripMenuItem item in this.btnColorsUserDefined.DropDownItems) item.Checked = false;

                Properties.Settings.Default.LastUserPrefs = null;
            }
            else
            {
                string userPrefsDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar + "dortavel" + System.IO.Path.DirectorySeparatorChar + "GeoSuite" + System.IO.Path.DirectorySeparatorChar + "Drawing";
                string userPrefFileName = System.IO.Path.Combine(userPrefsDir, userPrefsName + ".dat");

                // A missing file, or one that fails to load, leaves the current preset and menu
                // state unchanged.
                if (System.IO.File.Exists(userPrefFileName))
                {
                    try
                    {
                        this._userPrefs = Serialization.GetSettingFromFile<DisplayUserPrefs>(userPrefFileName);

                        // LastUserPrefs is updated only after the file loaded successfully.
                        Properties.Settings.Default.LastUserPrefs = userPrefsName;

                        this.btnColorsDefault.Checked = false;
                        foreach (ToolStripMenuItem item in this.btnColorsUserDefined.DropDownItems)
                        {
                            if (item.Tag.ToString() == userPrefsName) item.Checked = true; else item.Checked = false;
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        private void btnColorsDefault_Click(object sender, EventArgs e)
        {
            SetUserPrefs(null);
        }

        private void btnColorsUserDefinedItem_Click(object sender, EventArgs e)
        {
            // Each preset menu item carries its preset name in Tag.
            SetUserPrefs(((ToolStripMenuItem)sender).Tag.ToString());
        }

        /// <summary>
        /// Asks for two input cache files with the same open dialog, then for an output file.
        /// SaveTileCacheToFile receives the output path and the two input paths in one object
        /// array, and cancelling any dialog stops the process.
        /// </summary>
        private void btnMergeCache_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                string f1 = dlgOpen.FileName;
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    string f2 = dlgOpen.FileName;
                    SaveFileDialog dlgSave = new SaveFileDialog();
                    if (dlgSave.ShowDialog() == DialogResult.OK)
                    {
                        string fOut = dlgSave.FileName;
                        SaveTileCacheToFile(new object[] { fOut, new string[] { f1, f2 } });
                    }
                }
            }
        }

        #endregion UI Functions

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components created by the designer are disposed only on an explicit dispose, not
            // from the finalizer path, and the base control is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
