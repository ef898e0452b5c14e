/*
 * Handles the drawing control's teardown, its toolbar commands, typed scale entry and the layers
 * tree. On disposal it writes the splitter layout, print page settings and display settings to
 * user settings and files, then starts a background save of the tile cache. The mode buttons share
 * one mouseMode field, and each handler leaves only one of them checked. The tree handlers keep
 * group and layer check boxes, the visibility of views and layers, the legend and the redraw in
 * step, and use lock fields so that nested check events don't repeat that work. They also rebuild
 * the context menus and the move and edit buttons from the node that was clicked or selected.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.ComponentModel;

namespace dortavel.geodesy.drawing
{
#region DISPOSE

    public partial class Drawing2D
    {

        /// <summary>
        /// Runs once when the control is disposed and persists its state for the next session. The
        /// order matters: the settings are saved before the file work, so an exception in the
        /// guarded block cannot lose them, and the bitmap buffer is released last.
        /// </summary>
        private void Drawing2D_Disposed(object sender, EventArgs e)
        {
            // The web window is closed only when it still exists and has not been disposed,
            // because Close on a disposed form would throw.
            if (wmtsWebWindow != null)
            {
                if (!wmtsWebWindow.IsDisposed)
                {
                    wmtsWebWindow.Close();
                }
            }

            // The splitter positions are stored so the layers panel width and legend height come
            // back the same next time; btnLegend_Click reads LegendSplitHeight back when the
            // legend is shown again.
            Properties.Settings.Default.LayersSplitWidth = splitContainer.SplitterDistance;
            Properties.Settings.Default.LegendSplitHeight = splitContainer2.SplitterDistance;
            if (_pageSettings.Landscape)
            {
                Properties.Settings.Default.PrintPageOrientation = (int)PrintOrientation.Landscape;
            }
            else
            {
                Properties.Settings.Default.PrintPageOrientation = (int)PrintOrientation.Portrait;
            }
            // A new collection replaces the old one so the margins don't pile up across sessions.
            // They are stored as four strings in the fixed order left, right, top, bottom, and
            // that order must match wherever they are read back.
            Properties.Settings.Default.PrintPageMargins = new StringCollection();
            Properties.Settings.Default.PrintPageMargins.AddRange(
                new string[] {
                    _pageSettings.Margins.Left.ToString(),
                    _pageSettings.Margins.Right.ToString(),
                    _pageSettings.Margins.Top.ToString(),
                    _pageSettings.Margins.Bottom.ToString()
                }
            );
            Properties.Settings.Default.Save();

            // A failure while building or writing the display settings is swallowed, so disposal
            // always goes on to start the tile cache save and free the buffer.
            try
            {
                // The display settings file sits in the per-user roaming application data folder,
                // under dortavel and GeoSuite.
                string wmsDataFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                + Path.DirectorySeparatorChar.ToString()
                                + "dortavel" + Path.DirectorySeparatorChar.ToString()
                                + "GeoSuite" + Path.DirectorySeparatorChar.ToString()
                                + "wms.dat";

                DisplaySettings displaySettings = GetDisplaySettings();

                // With no settings to keep, an existing wms.dat is deleted instead, so a stale
                // file is not loaded later.
                if (displaySettings != null)
                {
                    Serialization.SetSettingToFile(wmsDataFile, displaySettings);
                }
                else
                {
                    if (File.Exists(wmsDataFile))
                    {
                        File.Delete(wmsDataFile);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // The tile cache folder lies under the machine-wide common application data path, not
            // the per-user one used for wms.dat, and its path is built with a trailing separator
            // so the file name can be appended directly.
            string wmtsCacheDirStrg = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                            + Path.DirectorySeparatorChar.ToString()
                            + "dortavel" + Path.DirectorySeparatorChar.ToString()
                            + "geosuite" + Path.DirectorySeparatorChar.ToString()
                            + "cache" + Path.DirectorySeparatorChar.ToString();


            // Async save wmts file
            BackgroundWorker bwSaveTileCache = new BackgroundWorker();
            // Nothing ever cancels the save, and it runs on a worker thread so that closing the
            // control does not wait for a large cache to be written.
            bwSaveTileCache.WorkerSupportsCancellation = false;
            bwSaveTileCache.DoWork += new DoWorkEventHandler(bwSaveTileCache_DoWork);
            // The full path of wmts.dat is passed as the worker argument and reaches
            // bwSaveTileCache_DoWork as e.Argument.
            bwSaveTileCache.RunWorkerAsync(wmtsCacheDirStrg + "wmts.dat");


            // The buffer is set to null after disposal so a later check against null sees it as
            // gone.
            if (bmpBuffer != null)
            {
                bmpBuffer.Dispose();
                bmpBuffer = null;
            }
        }

        /// <summary>
        /// Runs on the worker thread and passes the path string, wrapped in an object array, to
        /// SaveTileCacheToFile.
        /// </summary>
        private void bwSaveTileCache_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveTileCacheToFile(new object[] { e.Argument.ToString() });
        }

#endregion

#region TOOLBAR BUTTONS
        
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            // Zoom out passes a fixed factor of about two thirds to Zoom. There is no zoom-out
            // mode; each click applies the factor once.
            Zoom(0.6666667f);
        }

        /// <summary>
        /// Acts as a toggle: the first click enters zoom-in mode with its own cursor loaded from an
        /// embedded resource, and a second click on the checked button goes back to select mode
        /// through btnSelect_Click.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            if (!btnZoomIn.Checked)
            {
                btnSelect.Checked = false;
                btnQuery.Checked = false;
                btnPan.Checked = false;
                btnZoomIn.Checked = true;
                btnMeasure.Checked = false;
                mouseMode = MouseMode.ZoomIn;
                picDraw.Cursor = new Cursor(this.GetType(), "img.zoomin.cur");
            }
            else
            {
                btnSelect_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each tick pans the view by 100 screen pixels converted to world units, in the direction
        /// shown by the current pan cursor; with any other cursor nothing moves but Refresh still
        /// runs.
        /// </summary>
        private void tmrAutoPan_Tick(object sender, EventArgs e)
        {
            using (Graphics g = CreateGraphics())
            {
                // The graphics transform must be set before pixelsToReal, since the pixel-to-world
                // conversion depends on it.
                SetGraphicsWorld(g);

                double step = pixelsToReal(100, g);
                if (picDraw.Cursor == Cursors.PanEast)
                {
                    // The origin moves by the step, and ptTranslation collects the opposite
                    // offset. For example, two east ticks with a step of 5.0 give a translation of
                    // (-10, 0), which Refresh then draws with.
                    MoveOrigin(step, 0);
                    ptTranslation = ptTranslation.Add(new PointD(-step, 0));
                }
                else if (picDraw.Cursor == Cursors.PanWest)
                {
                    MoveOrigin(-step, 0);
                    ptTranslation = ptTranslation.Add(new PointD(step, 0));
                }
                else if (picDraw.Cursor == Cursors.PanNorth)
                {
                    MoveOrigin(0, step);
                    ptTranslation = ptTranslation.Add(new PointD(0, -step));
                }
                else if (picDraw.Cursor == Cursors.PanSouth)
                {
                    MoveOrigin(0, -step);
                    ptTranslation = ptTranslation.Add(new PointD(0, step));
                }
                Refresh(ptTranslation);
            }
        }

        /// <summary>
        /// Select is the mode every other toggle falls back to. It is not a toggle itself, so
        /// clicking it when it is already checked changes nothing.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            btnSelect.Checked = true;
            btnQuery.Checked = false;
            btnPan.Checked = false;
            btnZoomIn.Checked = false;
            btnMeasure.Checked = false;
            mouseMode = MouseMode.Select;
            picDraw.Cursor = Cursors.Cross;
        }

        /// <summary>
        /// Works like the zoom-in toggle: the first click enters query mode with its cursor, and a
        /// second click returns to select mode.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (!btnQuery.Checked)
            {
                btnSelect.Checked = false;
                btnQuery.Checked = true;
                btnPan.Checked = false;
                btnZoomIn.Checked = false;
                btnMeasure.Checked = false;
                mouseMode = MouseMode.Query;
                picDraw.Cursor = new Cursor(this.GetType(), "img.query.cur");
            }
            else
            {
                btnSelect_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same toggle pattern for pan mode; the context menu's pan item is then synced to the
        /// button so both show the same state.
        /// </summary>
        private void btnPan_Click(object sender, EventArgs e)
        {
            if (!btnPan.Checked)
            {
                btnSelect.Checked = false;
                btnQuery.Checked = false;
                btnPan.Checked = true;
                btnZoomIn.Checked = false;
                btnMeasure.Checked = false;
                mouseMode = MouseMode.Pan;
                picDraw.Cursor = new Cursor(this.GetType(), "img.pan.cur");
            }
            else
            {
                btnSelect_Click(this, new EventArgs());
            }
            mnuCtxtDrawPan.Checked = this.btnPan.Checked;
        }

        /// <summary>
        /// Entering measure mode shows the measure text box and keeps the current cursor. Leaving
        /// it ends the measurement, repaints to clear what was drawn and hides the box before going
        /// back to select mode.
        /// </summary>
        private void btnMeasure_Click(object sender, EventArgs e)
        {
            if (!btnMeasure.Checked)
            {
                btnSelect.Checked = false;
                btnQuery.Checked = false;
                btnPan.Checked = false;
                btnZoomIn.Checked = false;
                btnMeasure.Checked = true;
                txtMeasure.Visible = true;
                mouseMode = MouseMode.Measure;
            }
            else
            {
                EndOfMeasure();
                picDraw.Refresh();
                txtMeasure.Visible = false;
                btnSelect_Click(this, new EventArgs());
            }
            // Syncs the context menu's measure item with the button after either branch.
            mnuCtxtDrawMeasure.Checked = this.btnMeasure.Checked;
        }

        private void btnZoomAll_Click(object sender, EventArgs e)
        {
            ZoomAll();
        }

        private void btnZoomPrev_Click(object sender, EventArgs e)
        {
            UndoZoomHistoryStep();
        }

        private void btnZoomNext_Click(object sender, EventArgs e)
        {
            RedoZoomHistoryStep();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Redraw();
        }

        /// <summary>
        /// Flips the pin state and reports the new value through OnPinStateChanged.
        /// SetPinBtnCheckState sets the button without raising that event.
        /// </summary>
        private void btnPin_Click(object sender, EventArgs e)
        {
            btnPin.Checked = !btnPin.Checked;
            OnPinStateChanged(new PinStateEventArgs(this, btnPin.Checked));
        }

        public void SetPinBtnCheckState(bool checkState)
        {
            btnPin.Checked = checkState;
        }

        /// <summary>
        /// Only the web window's TopMost flag is changed, and only while that window still exists.
        /// </summary>
        public void SetQueryResultTopMost(bool topMost)
        {
            if (wmtsWebWindow != null)
            {
                if (!wmtsWebWindow.IsDisposed)
                {
                    wmtsWebWindow.TopMost = topMost;
                }
            }
        }

        /// <summary>
        /// A root node is a view, so its properties open; any child node is a layer, so the layer
        /// properties open.
        /// </summary>
        private void btnDisplayProperties_Click(object sender, EventArgs e)
        {
            if (tvLayers.SelectedNode != null)
            {
                if (tvLayers.SelectedNode.Parent == null)
                {
                    mnuCtxtViewProperties_Click(sender, e);
                }
                else if (tvLayers.SelectedNode.Parent != null)
                {
                    mnuCtxtLayerProperties_Click(sender, e);
                }
            }
        }

#endregion

#region TOOLBAR LOW DISPLAY INPUTS

        /// <summary>
        /// Accepts the scale as "1:N", "N:1" or a bare N, which means 1:N. Spaces are removed
        /// first, so text like "1 : 500" that this handler writes back can be parsed again.
        /// </summary>
        private void txtScale_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                try
                {
                    float scaleValue = 1;

                    string scaleStrg = txtScale.Text.Trim().Replace(" ", "");
                    // PadRight(2) keeps Substring from throwing on input shorter than two
                    // characters. For example, "1:500" gives scaleValue 500, text "1 : 500" and
                    // SetScale(1/500). The input "1:1" also takes this branch.
                    if (scaleStrg.PadRight(2).Substring(0, 2) == "1:")
                    {
                        scaleValue = Convert.ToSingle(scaleStrg.Substring(2, (scaleStrg.Length - 2)));
                        txtScale.Text = "1 : " + scaleValue.ToString("0");
                        SetScale(1 / scaleValue, true);
                        Redraw();
                    }
                    else if (scaleStrg.PadRight(2).Substring(scaleStrg.PadRight(2).Length - 2, 2) == ":1")
                    {
                        scaleValue = Convert.ToSingle(scaleStrg.Substring(0, scaleStrg.Length - 2));
                        txtScale.Text = scaleValue.ToString("0") + " : 1";
                        SetScale(scaleValue, true);
                        Redraw();
                    }
                    else if (scaleStrg.IndexOf(":") > -1)
                    {
                        // no valid format entered
                        System.Console.Beep();
                        return;
                    }
                    else
                    {
                        // A bare number such as "500" is read as 1:500. Text that does not convert
                        // throws, and the catch below answers with a beep.
                        scaleValue = Convert.ToSingle(scaleStrg);
                        txtScale.Text = "1 : " + scaleValue.ToString("0");
                        SetScale(1 / scaleValue, true);
                        Redraw();
                    }
                }
                catch (Exception ex)
                {
                    System.Console.Beep();
                }
            }
        }


#endregion

#region TOOLBAR LOW DISPLAY BUTTONS

        /// <summary>
        /// Toggles the north arrow, redraws and saves the choice at once as 0 or 1 in the ShowNorth
        /// setting.
        /// </summary>
        private void btnNorth_Click(object sender, EventArgs e)
        {
            btnNorth.Checked = !btnNorth.Checked;
            Redraw();

            Properties.Settings.Default.ShowNorth = Convert.ToInt32(btnNorth.Checked);
            Properties.Settings.Default.Save();
        }

        private void btnLayers_Click(object sender, EventArgs e)
        {
            // Hiding the layers collapses the left panel. The legend button is then enabled only
            // while the layers are shown and the query button is enabled.
            btnLayers.Checked = !btnLayers.Checked;
            splitContainer.Panel1Collapsed = !btnLayers.Checked;
            Redraw();

            btnLegend.Enabled = btnLayers.Checked & btnQuery.Enabled;

            Properties.Settings.Default.ShowLayers = Convert.ToInt32(btnLayers.Checked);
            Properties.Settings.Default.Save();
        }

        private void btnLegend_Click(object sender, EventArgs e)
        {
            btnLegend.Checked = !btnLegend.Checked;
            // When the legend is shown again, its height comes back from the setting saved at
            // disposal.
            splitContainer2.Panel2Collapsed = !btnLegend.Checked;
            if (!splitContainer2.Panel2Collapsed)
            {
                splitContainer2.SplitterDistance = Properties.Settings.Default.LegendSplitHeight;
            }

            Properties.Settings.Default.ShowLegend = Convert.ToInt32(btnLegend.Checked);
            Properties.Settings.Default.Save();
        }

#endregion

#region LAYERS TREEVIEW

        /// <summary>
        /// Applies a check change to the matching view or layer, then propagates it across the
        /// tree. The same handler runs again for each Checked assignment it makes, so the work is
        /// split by two locks. Visibility is applied unless VisibilityChangeLock is set.
        /// Propagation, the legend update and the redraw run only in the outermost call, the one
        /// that sets CheckStateChangeLock.
        /// </summary>
        private void tvLayers_AfterCheck(object sender, TreeViewEventArgs e)
        {
            bool ownsCheckStateChangeLock = false;
            try
            {
                if (!tvLayers_AfterCheck_VisibilityChangeLock)
                {
                    // A root node is a view group, and its visibility follows the check box.
                    if (e.Node.Parent == null)
                    {
                        // TREEVIEW GROUPING NODES
                        View view = GetViewByName(e.Node.Name);
                        if (view != null)
                        {
                            view.SetVisible(e.Node.Checked);
                        }
                    }
                    else
                    {
                        // TREEVIEW LAYER NODE
                        if (e.Node.Checked && e.Node.ImageKey == "map_warn.png")
                        {
                            if (MessageBox.Show(LangResx.GetString("draw_msgWmsLayerError", _language).Replace("{NAME}", e.Node.Text).Replace("\\n", "\n"), LangResx.GetString("draw_msgWmsError", _language), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                            {
                                e.Node.Checked = false;
                            }
                        }
                        Layer layer = GetLayer(e.Node.Name);
                        if (layer != null)
                        {
                            layer.SetVisible(e.Node.Checked);
                        }
                    }
                }

                if (!tvLayers_AfterCheck_CheckStateChangeLock)
                {
                    tvLayers_AfterCheck_CheckStateChangeLock = true;
                    ownsCheckStateChangeLock = true;

                    if (e.Node.Parent == null)
                    {
                        // TREEVIEW GROUPING NODES
                        bool isChecked = e.Node.Checked;
                        foreach (TreeNode layerNode in e.Node.Nodes)
                        {
                            // Checking a group checks only its children without the warning image,
                            // while unchecking clears them all. For example, a group with children
                            // A, B and a warned C checks A and B and leaves C unchecked.
                            if (!isChecked || (isChecked && layerNode.ImageKey != "map_warn.png"))
                            {
                                layerNode.Checked = isChecked;
                            }
                        }
                        // The children's nested calls skip the legend update below, so the group
                        // updates it once for all of them.
                        if (e.Node.Name.CompareTo("ch.dortavel.wmts") == 0 || e.Node.Name.CompareTo("ch.external.wms") == 0)
                        {
                            UpdateWmtsLegend();
                        }
                    }
                    else
                    {
                        // TREEVIEW LAYER NODE
                        if (e.Node.Parent.Name.CompareTo("ch.dortavel.wmts") == 0 || e.Node.Parent.Name.CompareTo("ch.external.wms") == 0)
                        {
                            UpdateWmtsLegend();
                        }

                        // The parent's check box mirrors whether any sibling is checked.
                        // Unchecking the last checked child unchecks the group, and checking one
                        // child checks the group again.
                        bool hasCheckedNode = false;
                        foreach (TreeNode _node in e.Node.Parent.Nodes)
                        {
                            if (_node.Checked)
                            {
                                hasCheckedNode = true;
                                break;
                            }
                        }
                        e.Node.Parent.Checked = hasCheckedNode;
                    }

                    // Any running redraw is aborted and given a short pause before a new one
                    // starts, so one check change ends in a single redraw.
                    if (!tvLayers_AfterCheck_VisibilityChangeLock)
                    {
                        AbortRedraw();
                        System.Threading.Thread.Sleep(100);
                        Redraw();
                    }

                }
                // The lock is released in the finally block below, and only by the call that set
                // it, so nested calls cannot clear it early.

            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (ownsCheckStateChangeLock)
                {
                    tvLayers_AfterCheck_CheckStateChangeLock = false;
                }
            }
        }

        /// <summary>
        /// Returns a task that completes once, after the given milliseconds. The period of -1 stops
        /// the timer from firing again, and the continuation runs on a thread-pool thread.
        /// </summary>
        private static Task Delay(int milliseconds)
        {
            var tcs = new TaskCompletionSource<object>();
            new System.Threading.Timer((_) =>
            {
                tcs.SetResult(null);
            }).Change(milliseconds, -1);
            return tcs.Task;
        }

        /// <summary>
        /// Only changes made by the user are filtered here, so changes made in code, such as the
        /// propagation in tvLayers_AfterCheck, always go through.
        /// </summary>
        private void tvLayers_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
            {
                // A second check on the same node within about 1.5 seconds, such as a double-click
                // on the check box, is cancelled so it cannot toggle the node back at once.
                if (tvLayers_BeforeCheck_DoubleClickLock == e.Node.Name)
                {
                    e.Cancel = true;
                    return;
                }
                tvLayers_BeforeCheck_DoubleClickLock = e.Node.Name;

                if (!e.Node.Checked)
                {
                    // Checking the whole WMTS group, or an external WMS group with more than five
                    // children, would switch on many layers at once, so the user must confirm; the
                    // default answer is No.
                    if ((e.Node.Name == "ch.external.wms" && e.Node.Nodes.Count > 5) || e.Node.Name == "ch.dortavel.wmts")
                    {
                        if (MessageBox.Show(LangResx.GetString("draw_msgLayersCheckAllChildren", _language).Replace("\\n", "\n"), LangResx.GetString("view_tabLayers", _language), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                // Clears the double-click lock 1.5 seconds later. The continuation runs on a
                // worker thread and only resets the field.
                Delay(1500).ContinueWith(_ => tvLayers_BeforeCheck_DoubleClickLock = null);
            }

        }

        /// <summary>
        /// Enables the layer toolbar buttons from the selected node. Root nodes are views and child
        /// nodes are layers; the WMTS and external WMS groups get fewer actions.
        /// </summary>
        private void tvLayers_AfterSelect(object sender, TreeViewEventArgs e)
        {
            bool hasSelection = false;
            bool isNodeLayer = false;
            Layer layer = null;
            if (tvLayers.SelectedNode != null)
            {
                hasSelection = true;
                isNodeLayer = (e.Node.Parent != null);
                layer = GetLayer(e.Node.Name);
            }
            btnDisplayProperties.Enabled = hasSelection;
            btnFilter.Enabled = isNodeLayer && e.Node.Parent.Name.CompareTo("ch.dortavel.wmts") != 0 && e.Node.Parent.Name.CompareTo("ch.external.wms") != 0;
            btnRename.Enabled = isNodeLayer;
            // Copy is offered only for an original layer and Remove only for a duplicate, so for a
            // given layer node at most one of the two is enabled.
            btnCopy.Enabled = isNodeLayer && layer != null && !layer.IsDuplicate();
            btnRemove.Enabled = isNodeLayer && layer != null && layer.IsDuplicate();

            if (isNodeLayer)
            {
                // Layers inside the WMTS group never move. Other layers can move up unless they
                // are first and down unless they are last in their group.
                btnMoveUp.Enabled = e.Node.Parent.Name.CompareTo("ch.dortavel.wmts") != 0 && !(e.Node.Parent.FirstNode == e.Node);
                btnMoveDown.Enabled = e.Node.Parent.Name.CompareTo("ch.dortavel.wmts") != 0 && !(e.Node.Parent.LastNode == e.Node);
            }
            else
            {
                btnMoveUp.Enabled = e.Node.Name.CompareTo("ch.dortavel.wmts") != 0 && e.Node.Name.CompareTo("ch.external.wms") != 0 && e.Node.PrevNode != null;
                // The WMTS and external WMS groups never move. Another group cannot move down past
                // one of them, so those two stay after the groups before them.
                btnMoveDown.Enabled = e.Node.Name.CompareTo("ch.dortavel.wmts") != 0
                                    && e.Node.Name.CompareTo("ch.external.wms") != 0
                                    && e.Node.NextNode != null
                                    && e.Node.NextNode.Name.CompareTo("ch.dortavel.wmts") != 0
                                    && e.Node.NextNode.Name.CompareTo("ch.external.wms") != 0;
            }
        }

        private void tvLayers_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Select current node
            e.Node.TreeView.SelectedNode = e.Node;

            // A right-click on a group node sets up the view context menu from that group's
            // current state before the menu appears.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Node.Parent == null)
            {
                // TREEVIEW GROUPING NODES
                if (e.Node.Checked)
                {
                    mnuCtxtViewShow.Text = LangResx.GetString("draw_mnuCtxtViewHide", _language);
                    mnuCtxtViewShow.Image = dortavel.geodesy.drawing.Properties.Resources.eye_half;
                    mnuCtxtWmsShow.Text = LangResx.GetString("draw_mnuCtxtViewHide", _language);
                    mnuCtxtWmsShow.Image = dortavel.geodesy.drawing.Properties.Resources.eye_half;
                }
                else
                {
                    mnuCtxtViewShow.Text = LangResx.GetString("draw_mnuCtxtViewShow", _language);
                    mnuCtxtViewShow.Image = dortavel.geodesy.drawing.Properties.Resources.eye;
                    mnuCtxtWmsShow.Text = LangResx.GetString("draw_mnuCtxtViewShow", _language);
                    mnuCtxtWmsShow.Image = dortavel.geodesy.drawing.Properties.Resources.eye;
                }

                if (e.Node.Nodes.Count > 0)
                {
                    Layer layer = GetLayer(e.Node.Nodes[0].Name);
                    // The label item depends on the group's first layer only. It is enabled when
                    // that layer is checked and has label content with a non-zero labelValue.
                    mnuCtxtViewLabel.Enabled = e.Node.Nodes[0].Checked && layer != null && layer.GetStyle().GetLabelContent() != null && layer.GetStyle().GetLabelContent().labelValue != 0;

                    // A null layer is treated like a layer whose label is hidden.
                    if (layer != null && layer.IsLabelVisible())
                    {
                        mnuCtxtViewLabel.Text = LangResx.GetString("draw_mnuCtxtLayerLabelHide", _language);
                    }
                    else
                    {
                        mnuCtxtViewLabel.Text = LangResx.GetString("draw_mnuCtxtLayerLabelShow", _language);
                    }
                }
                else
                {
                    mnuCtxtViewLabel.Enabled = false;
                }

                // Translation, export and their separators are hidden for the WMTS group.
                mnuCtxtViewTranslate.Visible = (e.Node.Name != "ch.dortavel.wmts");
                mnuCtxtViewExport.Visible = (e.Node.Name != "ch.dortavel.wmts");
                mnuCtxtViewSep0.Visible = (e.Node.Name != "ch.dortavel.wmts");
                mnuCtxtViewSep1.Visible = (e.Node.Name != "ch.dortavel.wmts");
                // The file editor is hidden for the WMTS group and for groups whose name starts
                // with "_dortavel".
                mnuCtxtViewFileEditor.Visible = (e.Node.Name != "ch.dortavel.wmts") && (!e.Node.Name.StartsWith("_dortavel"));
                // Clearing is enabled only on the external WMS group and only when it has layers.
                mnuCtxtWmsClear.Enabled = (e.Node.Name == "ch.external.wms") && (e.Node.Nodes.Count > 0);


                // All translation items are unchecked first, so that exactly one of them ends up
                // checked below when the view exists. Separators and other item types are skipped.
                for (int i = 0; i < this.mnuCtxtViewTranslate.DropDownItems.Count; i++)
                {
                    if (this.mnuCtxtViewTranslate.DropDownItems[i].GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                    {
                        ((ToolStripMenuItem)this.mnuCtxtViewTranslate.DropDownItems[i]).Checked = false;
                    }
                }
                mnuCtxtViewTransCustom.Text = LangResx.GetString("draw_mnuCtxtViewTransCustom", _language);
                View view = GetViewByName(e.Node.Name);
                // The view's translation pair is matched exactly against five fixed pairs, each
                // tied to its own menu item. Any other pair, such as (12.5, -3), checks the custom
                // item, whose text then shows the pair as "12.5 / -3.0..." in place of the
                // trailing dots.
                if (view != null)
                {
                    double[] translXY = view.GetTranslation();
                    if (translXY[0] == 0 && translXY[1] == 0) {
                        mnuCtxtViewTransNone.Checked = true;
                    }
                    else if (translXY[0] == 2000000 && translXY[1] == 1000000) {
                        mnuCtxtViewTransLv95p.Checked = true;
                    }
                    else if (translXY[0] == -2000000 && translXY[1] == -1000000) {
                        mnuCtxtViewTransLv95m.Checked = true;
                    }
                    else if (translXY[0] == 600000 && translXY[1] == 200000)
                    {
                        mnuCtxtViewTransLv03p.Checked = true;
                    }
                    else if (translXY[0] == -600000 && translXY[1] == -200000) {
                        mnuCtxtViewTransLv03m.Checked = true;
                    }
                    else {
                        mnuCtxtViewTransCustom.Checked = true;
                        mnuCtxtViewTransCustom.Text = LangResx.GetString("draw_mnuCtxtViewTransCustom", _language).Replace("...", translXY[0].ToString("0.0") + " / " + translXY[1].ToString("0.0") + "...");
                    }
                }

                // The dortavel item and its separator follow the toolbar button's visibility and
                // checked state.
                mnuCtxtViewDortavel.Visible = btnDortavel.Visible;
                mnuCtxtViewDortavel.Checked = btnDortavel.Checked;
                mnuCtxtViewSep3.Visible = btnDortavel.Visible;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Node.Parent != null)
            {
                // TREEVIEW LAYERS NODES
                if (e.Node.Checked)
                {
                    mnuCtxtLayerShow.Text = LangResx.GetString("draw_mnuCtxtLayerHide", _language);
                    mnuCtxtLayerShow.Image = dortavel.geodesy.drawing.Properties.Resources.eye_half;
                }
                else
                {
                    mnuCtxtLayerShow.Text = LangResx.GetString("draw_mnuCtxtLayerShow", _language);
                    mnuCtxtLayerShow.Image = dortavel.geodesy.drawing.Properties.Resources.eye;
                }


                Layer layer = GetLayer(e.Node.Name);
                if (layer == null)
                {
                    return;
                }
                // Labels can be toggled only for a checked layer whose style has label content
                // with a non-zero labelValue.
                mnuCtxtLayerLabel.Enabled = e.Node.Checked && layer.GetStyle().GetLabelContent() != null && layer.GetStyle().GetLabelContent().labelValue != 0;

                if (layer.IsLabelVisible())
                {
                    mnuCtxtLayerLabel.Text = LangResx.GetString("draw_mnuCtxtLayerLabelHide", _language);
                }
                else
                {
                    mnuCtxtLayerLabel.Text = LangResx.GetString("draw_mnuCtxtLayerLabelShow", _language);
                }

                mnuCtxtLayerLabel.Visible = e.Node.Parent.Name != "ch.dortavel.wmts" && e.Node.Parent.Name != "ch.external.wms";
                mnuCtxtLayerFilter.Enabled = e.Node.Checked;
                mnuCtxtLayerFilter.Visible = e.Node.Parent.Name != "ch.dortavel.wmts" && e.Node.Parent.Name != "ch.external.wms";
                // The remove-filter item appears only when the layer has a filter that is not
                // null-valued.
                if (layer.GetFilter() != null && !layer.GetFilter().IsNull())
                {
                    mnuCtxtLayerFilterRemove.Visible = true;
                }
                else
                {
                    mnuCtxtLayerFilterRemove.Visible = false;
                }


                // An original layer can be duplicated but not removed. A duplicate, or any
                // external WMS layer, can be removed.
                bool isLayerDuplicate = layer.IsDuplicate();
                mnuCtxtLayerDuplicate.Enabled = isLayerDuplicate == false;
                mnuCtxtLayerRemove.Enabled = isLayerDuplicate || e.Node.Parent.Name == "ch.external.wms";
                mnuCtxtLayerDuplicate.Visible = e.Node.Parent.Name != "ch.dortavel.wmts" && e.Node.Parent.Name != "ch.external.wms";
                mnuCtxtLayerRemove.Visible = e.Node.Parent.Name != "ch.dortavel.wmts" ;

                // Nodes with image index 5 get no export item or separator.
                mnuCtxtLayerExport.Visible = !(e.Node.ImageIndex == 5);
                mnuCtxtLayerSep2.Visible = !(e.Node.ImageIndex == 5);
                // Harmonised scale is enabled only when the layer geometry's type text names a
                // vector, ellipse or rectangle drawing.
                mnuCtxtLayerHarmScale.Enabled = layer.GetGeometry().ToString().IndexOf("DrawVector") > -1 || layer.GetGeometry().ToString().IndexOf("DrawEllipse") > -1 || layer.GetGeometry().ToString().IndexOf("DrawRectangle") > -1;
                mnuCtxtLayerHarmScale.Visible = e.Node.Parent.Name != "ch.dortavel.wmts" && e.Node.Parent.Name != "ch.external.wms";
                mnuCtxtLayerSep3.Visible = e.Node.Parent.Name != "ch.dortavel.wmts" && e.Node.Parent.Name != "ch.external.wms";

                // External WMS layers show the info item normally and the check item only when
                // they carry the warning image.
                mnuCtxtLayerWmsInfo.Visible = e.Node.Name.StartsWith("ch.external.wms.") && e.Node.ImageKey != "map_warn.png";
                mnuCtxtLayerWmsCheck.Visible = e.Node.Name.StartsWith("ch.external.wms.") && e.Node.ImageKey == "map_warn.png";
            }
        }

        /// <summary>
        /// A double-click on a layer node opens the properties of its parent view. A double-click
        /// on the check box is ignored, so it only toggles the box.
        /// </summary>
        private void tvLayers_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Point pt = e.Node.TreeView.PointToClient(Cursor.Position);
            if (e.Node.TreeView.HitTest(pt).Location == TreeViewHitTestLocations.StateImage)
            {
                return;
            }
            // Select current node
            e.Node.TreeView.SelectedNode = e.Node;

            if (e.Node.Parent != null)
            {
                e.Node.TreeView.SelectedNode = e.Node.Parent;
                mnuCtxtViewProperties_Click(sender, e);
            }

        }

        /// <summary>
        /// Draws each node as a full-width row instead of the text-only highlight. Only root nodes
        /// keep the tree's own font; layer nodes are drawn in regular style.
        /// </summary>
        private void tvLayers_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Font nodeFont = e.Node.TreeView.Font;
            if (e.Node.Parent != null)
            {
                nodeFont = new Font(nodeFont, FontStyle.Regular);
            }
            // Setting the font repaints the node, so it is set only when it changes; else each
            // paint would start the next one.
            if (!nodeFont.Equals(e.Node.NodeFont)) e.Node.NodeFont = nodeFont;

            // Highlight only entire node row

            Rectangle rowBounds = new Rectangle(e.Node.Bounds.X,
                                                e.Node.Bounds.Y,
                                                tvLayers.Width - e.Node.Bounds.Left - 5,
                                                e.Node.Bounds.Height);

            // A transparent node takes the tree's background. A selected node with no color of its
            // own takes the system highlight color. Any other color set on the node is used as it
            // is, even when the node is selected.
            SolidBrush backColor = new SolidBrush(e.Node.BackColor);
            if (e.Node.BackColor == Color.Transparent)
            {
                backColor = new SolidBrush(e.Node.TreeView.BackColor);
            }
            else if (e.Node.BackColor == Color.Empty && e.Node.IsSelected)
            {
                backColor = new SolidBrush(SystemColors.Highlight);
            }
            e.Graphics.FillRectangle(backColor, rowBounds);

            // The selected row also gets a one-pixel border, inset by one pixel so its right and
            // bottom edges stay inside the row.
            if (e.Node.IsSelected)
            {
                e.Graphics.DrawRectangle(new Pen(SystemBrushes.Highlight, 1), new Rectangle(rowBounds.X, rowBounds.Y, rowBounds.Width - 1, rowBounds.Height - 1));
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, rowBounds.Location, e.Node.ForeColor);
        }

        /// <summary>
        /// Dragging starts with the node itself as the data, and only a move is allowed.
        /// </summary>
        private void tvLayers_ItemDrag(object sender, ItemDragEventArgs e)
        {
            tvLayers.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// A move is shown only when the node is dropped onto a different sibling under the same
        /// parent. The WMTS and external WMS groups and the layers inside the WMTS group cannot be
        /// dragged, matching the rules of the move buttons.
        /// </summary>
        private void tvLayers_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true))
            {
                TreeNode nodeSource = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                Point pt = tvLayers.PointToClient(new Point(e.X, e.Y));
                TreeNode nodeTarget = tvLayers.GetNodeAt(pt);

                if (nodeTarget != null)
                {
                    if (nodeSource != nodeTarget && nodeTarget.Parent == nodeSource.Parent &&
                        nodeSource.Name != "ch.dortavel.wmts" && nodeSource.Name != "ch.external.wms" &&
                        (nodeSource.Parent == null || nodeSource.Parent.Name != "ch.dortavel.wmts"))
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                }
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Checks the same rules as tvLayers_DragOver again, because the drop point is computed
        /// anew and may differ from the last drag-over check.
        /// </summary>
        private void tvLayers_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true))
            {
                TreeNode nodeSource = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                Point pt = tvLayers.PointToClient(new Point(e.X, e.Y));
                TreeNode nodeTarget = tvLayers.GetNodeAt(pt);

                if (nodeTarget != null)
                {
                    if (nodeSource != nodeTarget && nodeTarget.Parent == nodeSource.Parent && 
                        nodeSource.Name != "ch.dortavel.wmts" && nodeSource.Name != "ch.external.wms" &&
                        (nodeSource.Parent == null || nodeSource.Parent.Name != "ch.dortavel.wmts"))
                    {
                        // A failure partway through the moves is swallowed, so the node may end up
                        // between its old and target positions.
                        try
                        {
                            // The index gap becomes that many single moves through the move button
                            // handlers. For example, a source at index 1 dropped on index 4 runs
                            // btnMoveDown_Click three times, and a drop on index 0 runs
                            // btnMoveUp_Click once.
                            int nodeIndexStep = (nodeTarget.Index - nodeSource.Index);

                            if (nodeIndexStep > 0)
                            {
                                for (int i = 0; i < nodeIndexStep; i++)
                                {
                                    btnMoveDown_Click(sender, e);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Math.Abs(nodeIndexStep); i++)
                                {
                                    btnMoveUp_Click(sender, e);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                        }
                    }
                }
            }

        }

#endregion
    }

}
