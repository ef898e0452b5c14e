/*
 * Connects the Drawing2D control's toolbar buttons and its context menus on the layer tree and the
 * drawing area to the layer model. The handlers work on state shared across the class: the
 * tvLayers tree, the layersOrder sorted list (an integer key per layer name), and the layers,
 * views, wmsLayers and wmtsLayers collections. Moving a group or a layer changes the tree nodes
 * and layersOrder together, so the two stay in the same order. After a move, tvLayers_AfterSelect
 * runs again to refresh the UI for the selected node. Many menu items simply forward to the
 * matching button handler, so a click from a menu and from the toolbar take the same path.
 */
using System;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using InputBox = dortavel.geodesy.geosuite.InputBox;
namespace dortavel.geodesy.drawing
{
  /// <summary>
  /// Handles all user interface events.
  /// </summary>
  public partial class Drawing2D : UserControl
  {
        #region EVENTS ON CONTROLS
        /// <summary>
        /// Moves the selected layer or label up.
        /// </summary>
        private void btnMoveUp_Click(System.Object sender, System.EventArgs e)
        {
            // With nothing selected there is nothing to move, and the code below dereferences
            // SelectedNode.
            if (tvLayers.SelectedNode == null)
            {
                return;
            }
            System.Windows.Forms.TreeNode selectedNode = tvLayers.SelectedNode;
            // A top-level node is a view (group). When it has a sibling above it, the whole group
            // changes places with that sibling, and the layer keys of both groups are rewritten.
            if (tvLayers.SelectedNode.Parent == null && tvLayers.SelectedNode.PrevNode != null)
            {
                List<string> wmtsNames = new List<string>();
                List<string> viewNames = new List<string>();
                int layerKey = -1;
                try
                {
                    // The move starts at the key of the first layer in the view above. If that
                    // view has no children, Nodes[0] throws. If its first layer is not in
                    // layersOrder, IndexOfValue gives -1 and Keys[-1] throws. In both cases the
                    // handler returns without changing anything.
                    layerKey = layersOrder.Keys[layersOrder.IndexOfValue(selectedNode.PrevNode.Nodes[0].Name)];
                }
                catch (Exception)
                {
                    return;
                }

                int layerKeyIdx = layerKey;
                // This assumes the view above holds consecutive descending keys starting at
                // layerKey, followed by the selected view's layers. Each child removes one key,
                // counting down from layerKey.
                foreach (System.Windows.Forms.TreeNode viewNode in selectedNode.PrevNode.Nodes)
                {
                    viewNames.Add(viewNode.Name);
                    layersOrder.Remove(layerKeyIdx);
                    layerKeyIdx--;
                }
                foreach (System.Windows.Forms.TreeNode layersNode in selectedNode.Nodes)
                {
                    wmtsNames.Add(layersNode.Name);
                    layersOrder.Remove(layerKeyIdx);
                    layerKeyIdx--;
                }
                // Add them in reverse order.
                layerKeyIdx = layerKey;
                // The keys are refilled from layerKey downward, with the selected view's layers
                // first and then the other view's. Example: the previous view holds A(5) and B(4),
                // and the selected view holds C(3). The result is C=5, A=4, B=3.
                foreach (string wmtsName in wmtsNames)
                {
                    layersOrder.Add(layerKeyIdx, wmtsName);
                    layerKeyIdx--;
                }
                foreach (string viewName in viewNames)
                {
                    layersOrder.Add(layerKeyIdx, viewName);
                    layerKeyIdx--;
                }
                wmtsNames.Clear();
                viewNames.Clear();
                // The sibling is cloned before it is removed, because Remove detaches the node
                // from the tree.
                System.Windows.Forms.TreeNode nd = (TreeNode)selectedNode.PrevNode.Clone();
                selectedNode.PrevNode.Remove();
                // Once the sibling above is removed, the selected node's index drops by one.
                // Adding 1 then places the clone just below it. Example: sibling at 2 and selected
                // at 3 become selected at 2, with the clone inserted at 3.
                tvLayers.Nodes.Insert((selectedNode.Index + 1), nd);
            }
            else
            {
                string selectedName = selectedNode.Name;
                string prevName = selectedNode.PrevNode.Name;
                // For an external WMS layer, the tree nodes are swapped first. The wmsLayers
                // collection is then rebuilt from the parent's children in their new tree order.
                if (selectedName.StartsWith("ch.external.wms."))
                {
                    System.Windows.Forms.TreeNode nd = (TreeNode)selectedNode.PrevNode.Clone();
                    selectedNode.PrevNode.Remove();
                    selectedNode.Parent.Nodes.Insert((selectedNode.Index + 1), nd);
                    try
                    {
                        // Every lookup runs before wmsLayers.Clear. A node missing from wmsLayers
                        // therefore throws, the empty catch takes it, and the collection stays as
                        // it was. The tree swap has already happened by then.
                        List<WmsLayer> newDataset = new List<WmsLayer>();
                        foreach (System.Windows.Forms.TreeNode node in selectedNode.Parent.Nodes)
                        {
                            newDataset.Add(wmsLayers[node.Name]);
                        }
                        wmsLayers.Clear();
                        // Entries are added from the last tree child to the first. Each key is
                        // rebuilt as the "ch.external.wms." prefix plus the layer's own Name.
                        for (int i = (newDataset.Count - 1); i >= 0; i--)
                        {
                            wmsLayers.Add(("ch.external.wms." + newDataset[i].Name), newDataset[i]);
                        }
                        newDataset.Clear();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (layersOrder.ContainsValue(selectedName) && layersOrder.ContainsValue(prevName))
                {
                    // For two ordinary layers, the two keys are exchanged. Both entries are
                    // removed before re-adding, because a sorted list rejects duplicate keys.
                    // Example: selected=3 and previous=4 become selected=4 and previous=3.
                    int selectedKey = layersOrder.Keys[layersOrder.IndexOfValue(selectedName)];
                    int prevKey = layersOrder.Keys[layersOrder.IndexOfValue(prevName)];
                    layersOrder.Remove(selectedKey);
                    layersOrder.Remove(prevKey);
                    layersOrder.Add(prevKey, selectedName);
                    layersOrder.Add(selectedKey, prevName);
                    // The tree nodes are swapped the same way as the group case, so the tree order
                    // matches the new keys.
                    System.Windows.Forms.TreeNode nd = (TreeNode)selectedNode.PrevNode.Clone();
                    selectedNode.PrevNode.Remove();
                    selectedNode.Parent.Nodes.Insert((selectedNode.Index + 1), nd);
                }
            }
            // Re-runs the selection handler, so state that depends on the selected node's position
            // is refreshed after the move.
            tvLayers_AfterSelect(tvLayers, new System.Windows.Forms.TreeViewEventArgs(tvLayers.SelectedNode));
        }

        /// <summary>
        /// Moves the selected layer or label down.
        /// </summary>
        private void btnMoveDown_Click(System.Object sender, System.EventArgs e)
        {
            // Without a selection there is nothing to move.
            if (tvLayers.SelectedNode == null)
            {
                return;
            }
            System.Windows.Forms.TreeNode selectedNode = tvLayers.SelectedNode;
            // This mirrors the group case of moving up. The selected view changes places with the
            // view below it.
            if (tvLayers.SelectedNode.Parent == null && tvLayers.SelectedNode.NextNode != null)
            {
                List<string> wmtsNames = new List<string>();
                List<string> viewNames = new List<string>();
                int layerKey = -1;
                try
                {
                    // Here the starting key comes from the selected view's first layer, because
                    // that view comes first in key order. Any lookup failure returns without
                    // changing anything.
                    layerKey = layersOrder.Keys[layersOrder.IndexOfValue(selectedNode.Nodes[0].Name)];
                }
                catch (Exception)
                {
                    return;
                }

                // The selected view's layers are removed first, then the next view's, counting
                // keys down from layerKey.
                int layerKeyIdx = layerKey;
                foreach (System.Windows.Forms.TreeNode layersNode in selectedNode.Nodes)
                {
                    wmtsNames.Add(layersNode.Name);
                    layersOrder.Remove(layerKeyIdx);
                    layerKeyIdx--;
                }
                foreach (System.Windows.Forms.TreeNode viewNode in selectedNode.NextNode.Nodes)
                {
                    viewNames.Add(viewNode.Name);
                    layersOrder.Remove(layerKeyIdx);
                    layerKeyIdx--;
                }
                // Add them in reverse order.
                layerKeyIdx = layerKey;
                // The next view's layers now take the higher keys. Example: the selected view
                // holds A(5) and B(4), and the next view holds C(3). The result is C=5, A=4, B=3.
                foreach (string viewName in viewNames)
                {
                    layersOrder.Add(layerKeyIdx, viewName);
                    layerKeyIdx--;
                }
                foreach (string wmtsName in wmtsNames)
                {
                    layersOrder.Add(layerKeyIdx, wmtsName);
                    layerKeyIdx--;
                }
                wmtsNames.Clear();
                viewNames.Clear();
                // The next sibling is cloned and removed. The clone is inserted at the selected
                // node's index, which puts it above the selected node. Example: selected at 3 and
                // next at 4 become the clone at 3 and selected at 4.
                System.Windows.Forms.TreeNode nd = (TreeNode)selectedNode.NextNode.Clone();
                selectedNode.NextNode.Remove();
                tvLayers.Nodes.Insert(selectedNode.Index, nd);
            }
            else
            {
                string selectedName = selectedNode.Name;
                // WMS layers are swapped in the tree and then wmsLayers is rebuilt. This follows
                // the same steps, and swallows errors the same way, as moving up.
                if (selectedName.StartsWith("ch.external.wms."))
                {
                    System.Windows.Forms.TreeNode nd = (TreeNode)selectedNode.NextNode.Clone();
                    selectedNode.NextNode.Remove();
                    selectedNode.Parent.Nodes.Insert(selectedNode.Index, nd);
                    try
                    {
                        // The lookups run before the collection is cleared, so a failed lookup
                        // leaves wmsLayers as it was.
                        List<WmsLayer> newDataset = new List<WmsLayer>();
                        foreach (System.Windows.Forms.TreeNode node in selectedNode.Parent.Nodes)
                        {
                            newDataset.Add(wmsLayers[node.Name]);
                        }
                        wmsLayers.Clear();
                        for (int i = (newDataset.Count - 1); i >= 0; i--)
                        {
                            wmsLayers.Add(("ch.external.wms." + newDataset[i].Name), newDataset[i]);
                        }
                        newDataset.Clear();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (layersOrder.ContainsValue(selectedName))
                {
                    // The two keys are exchanged, removing both before re-adding, so the layer
                    // below takes the selected layer's key and the reverse.
                    string nextName = selectedNode.NextNode.Name;
                    int selectedKey = layersOrder.Keys[layersOrder.IndexOfValue(selectedName)];
                    int nextKey = layersOrder.Keys[layersOrder.IndexOfValue(nextName)];
                    layersOrder.Remove(selectedKey);
                    layersOrder.Remove(nextKey);
                    layersOrder.Add(nextKey, selectedName);
                    layersOrder.Add(selectedKey, nextName);
                    // The tree nodes are reordered to match the swapped keys.
                    System.Windows.Forms.TreeNode nd = (TreeNode)selectedNode.NextNode.Clone();
                    selectedNode.NextNode.Remove();
                    selectedNode.Parent.Nodes.Insert(selectedNode.Index, nd);
                }
            }
            // Refreshes the selection-dependent UI after the move.
            tvLayers_AfterSelect(tvLayers, new System.Windows.Forms.TreeViewEventArgs(tvLayers.SelectedNode));
        }

        /// <summary>
        /// Filters the currently selected item in the layer pane.
        /// </summary>
        private void btnFilter_Click(System.Object sender, System.EventArgs e)
        {
            this.mnuCtxtLayerFilter_Click(sender, e);
        }

        /// <summary>
        /// Renames the currently selected layer.
        /// </summary>
        private void btnRename_Click(System.Object sender, System.EventArgs e)
        {
            RenameLayer(null, null);
        }

        /// <summary>
        /// Renames either the selected layer (when layer is null) or the given layer, whose tree
        /// node is found by name. A null newLabel means the user is asked for one.
        /// </summary>
        internal void RenameLayer(Layer layer, string newLabel)
        {
            TreeNode nd = null;
            if (layer == null)
            {
                // The layer is looked up from the selected node's name. If no layer has that name,
                // the method does nothing.
                layer = GetLayer(tvLayers.SelectedNode.Name);
                nd = tvLayers.SelectedNode;
            }
            else
            {
                nd = GetNode(layer.GetName());
            }
            if (layer != null)
            {
                if (newLabel == null)
                {
                    // The dialog is prefilled with the current label. Cancelling leaves the label,
                    // export name and node text unchanged.
                    InputBox form = new InputBox();
                    if (form.ShowDialog(LangResx.GetString("inpu_msgRename", LangCulture), this.btnRename.ToolTipText.TrimEnd(new char[] { '.' }), layer.GetLabel(), false, false) == DialogResult.OK)
                    {
                        newLabel = form.InputText;
                    }
                    else
                    {
                        return;
                    }
                }
                // The same text becomes both the display label and the export name, and it is
                // shown on the tree node.
                layer.SetLabel(newLabel);
                layer.SetExportName(newLabel);
                nd.Text = newLabel;
                // External WMS layers also carry the label in their wmsLayers entry. The updated
                // entry is stored back under the same key.
                if (nd.Name.StartsWith("ch.external.wms"))
                {
                    WmsLayer info = wmsLayers[nd.Name];
                    info.SetLabel(newLabel);
                    wmsLayers[nd.Name] = info;
                }
            }
        }

        /// <summary>
        /// Duplicates the currently selected layer.
        /// </summary>
        private void btnCopy_Click(System.Object sender, System.EventArgs e)
        {
            // The copy is named after the source layer plus a "_#copy{n}#" suffix.
            Layer selectedLayer = GetLayer(tvLayers.SelectedNode.Name);
            if ( selectedLayer != null )
            {
                int count = 1;
                string newName = null;
                // Finds the first free suffix number. Example: if "roads_#copy1#" exists and
                // "roads_#copy2#" does not, count ends at 2.
                while ( GetLayer(selectedLayer.GetName() + "_#copy" + count + "#") != null ) { count++; }
                // The first copy's default label drops the {NUMBER} placeholder. Later copies fill
                // it with the count followed by a space.
                if (count == 1)
                    newName = LangResx.GetString("draw_msgCopyOf", LangCulture).Replace("{NUMBER}", "") + " " + selectedLayer.GetLabel();
                else
                    newName = LangResx.GetString("draw_msgCopyOf", LangCulture).Replace("{NUMBER}", count + " ") + " " + selectedLayer.GetLabel();
                InputBox form = new InputBox();
                if (form.ShowDialog(LangResx.GetString("inpu_msgCopy", LangCulture), this.btnCopy.ToolTipText.TrimEnd(new char[] { '.' }), newName, false, false) == DialogResult.OK)
                {
                    // The suffix chosen above is used for the new name, so it cannot clash with an
                    // existing layer. The label is whatever the user typed.
                    string newLayerName = selectedLayer.GetName() + "_#copy" + count + "#";
                    Layer newLayer = selectedLayer.Copy(newLayerName, form.InputText);
                    layers.Add(newLayer.GetName(), newLayer);
                    int selNodeIndex = tvLayers.SelectedNode.Index;
                    // The new node goes at the selected node's index under the same parent, so it
                    // appears next to the original.
                    TreeNode nd = InsertLayerNode(newLayer, tvLayers.SelectedNode.Parent, selNodeIndex);
                    nd.ToolTipText = LangResx.GetString("draw_msgCopyOf", LangCulture) + " " + selectedLayer.GetLabel();
                    // The copy starts checked, so it is visible.
                    CheckNode(nd.Name, true, false);
                    // The copy is added to the parent view's layers when that parent resolves to a
                    // view.
                    View parView = GetViewByName(tvLayers.SelectedNode.Parent.Name);
                    if ( parView != null ) { parView.AddLayer(newLayer); }
                    // The position of the original in layersOrder is also used as a key, so this
                    // assumes keys run 0..Count-1. If the original is not listed, the copy is
                    // appended with key Count.
                    int selLayerIndex = layersOrder.IndexOfValue(selectedLayer.GetName());
                    if ( selLayerIndex > -1 ) // is <= than layersOrder.Count
                    {
                        // The loop counts down from the highest key, so moving key idx to idx+1
                        // never collides with a key that is still present. Example: keys 0:A, 1:B,
                        // 2:C, copying A. Key 2 moves to 3, key 1 moves to 2, and the copy takes
                        // key 1.
                        for ( int idx = layersOrder.Count - 1; idx > selLayerIndex; idx-- )
                        {
                            // Adds 1 to the position of the succesor layers
                            int succIdx = layersOrder.IndexOfKey(idx);
                            if ( succIdx > -1 )
                            {
                                string key = layersOrder.Values[succIdx];
                                layersOrder.RemoveAt(succIdx);
                                layersOrder.Add(idx + 1, key);
                            }
                        }
                        layersOrder.Add(selLayerIndex + 1, newLayerName);
                    }
                    else { layersOrder.Add(layersOrder.Count, newLayerName); }
                }
            }
        }

        /// <summary>
        /// Removes the selected layer.
        /// </summary>
        private void btnRemove_Click(System.Object sender, System.EventArgs e)
        {
            Layer selectedLayer = GetLayer(tvLayers.SelectedNode.Name);
            // The layer is removed only after the user confirms with Yes. The prompt names the
            // layer by its label.
            if ( selectedLayer != null && MessageBox.Show(this, LangResx.GetString("draw_msgRemove", LangCulture).Replace("{NAME}", selectedLayer.GetLabel()), this.btnRemove.ToolTipText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // An external WMS layer is also dropped from wmsLayers, so it is not left behind
                // after RemoveLayer.
                if ( selectedLayer.GetName().StartsWith("ch.external.wms") ) { wmsLayers.Remove(selectedLayer.GetName()); }
                RemoveLayer(selectedLayer);
            }
        }

        /// <summary>
        /// Exports the map to a file.
        /// </summary>
        private void btnExport_Click(System.Object sender, System.EventArgs e)
        {
            ExportToFile(null);
        }

        /// <summary>
        /// Prints the drawing panel.
        /// </summary>
        private void btnPrint_Click(System.Object sender, System.EventArgs e)
        {
            PrintToPdf(null, true);
        }

        /// <summary>
        /// Shows the page setup dialog. It reuses the page settings kept from the last accepted
        /// setup, or fresh defaults the first time.
        /// </summary>
        public void ShowPageSetup()
        {
            PageSetupDialog printDlg = new PageSetupDialog();
            if (_pageSettings != null)
            {
                printDlg.PageSettings = _pageSettings;
            }
            else
            {
                printDlg.PageSettings = new System.Drawing.Printing.PageSettings();
            }
            try
            {
                if (printDlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Only an accepted dialog replaces the stored page settings.
                    _pageSettings = printDlg.PageSettings;
                    // When the current UI culture's region is metric, each margin is multiplied by
                    // 2.54 and rounded to an integer. For example, 100 becomes 254.
                    if (new System.Globalization.RegionInfo(System.Threading.Thread.CurrentThread.CurrentUICulture.LCID).IsMetric)
                    {
                        printDlg.PageSettings.Margins.Left = Convert.ToInt32((printDlg.PageSettings.Margins.Left * 2.54));
                        printDlg.PageSettings.Margins.Right = Convert.ToInt32((printDlg.PageSettings.Margins.Right * 2.54));
                        printDlg.PageSettings.Margins.Top = Convert.ToInt32((printDlg.PageSettings.Margins.Top * 2.54));
                        printDlg.PageSettings.Margins.Bottom = Convert.ToInt32((printDlg.PageSettings.Margins.Bottom * 2.54));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while showing or applying the dialog is reported with the
                // no-printer message.
                MessageBox.Show(this, LangResx.GetString("draw_msgNoPrinter", LangCulture), this.mnuCtxtDrawPageSetup.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Opens the page setup dialog.
        /// </summary>
        private void btnPrintSetup_Click(System.Object sender, System.EventArgs e)
        {
            this.ShowPageSetup();
        }

        /// <summary>
        /// Switch on and off the dortavel datasets.
        /// </summary>
        private void btnDortavel_Click(object sender, System.EventArgs e)
        {
            // The button's checked state is flipped first. Both branches below go by the new
            // state.
            btnDortavel.Checked = !btnDortavel.Checked;
            try
            {
                // Switching off hides the query and legend tools and collapses the second panel.
                // It then removes every WMTS layer and their group view.
                if (btnDortavel.Checked == false)
                {
                    btnQuery.Visible = false;
                    btnLegend.Visible = false;
                    splitContainer2.Panel2Collapsed = true;
                    // Only WMTS entries that still have a drawing layer are removed.
                    foreach (WmtsLayer wmtsLayer in wmtsLayers.Values)
                    {
                        Layer lay = GetLayer(wmtsLayer.Name);
                        if (lay != null)
                        {
                            RemoveLayer(lay);
                        }
                    }
                    // The group goes too, so switching on again can add it anew.
                    RemoveView(GetViewByName("ch.dortavel.wmts"), false);
                    wmtsLayers.Clear();
                }
                else
                {
                    // Switching on starts from an empty WMTS collection, so a repeated call does
                    // not duplicate entries before LoadWmtsLayers refills it.
                    wmtsLayers.Clear();
                    // use is always true here, so the query and legend buttons are always shown
                    // and the layers are always loaded.
                    bool use = true;
                    btnQuery.Visible = use;
                    btnLegend.Visible = use;
                    if (use)
                    {
                        LoadWmtsLayers();
                    }
                    List<Layer> drawLayers = new List<Layer>();
                    foreach (WmtsLayer info in wmtsLayers.Values)
                    {
                        // Each WMTS dataset becomes a raster layer with its default opacity. The
                        // label is looked up as "draw_msgTypeDrawRaster_" plus the name without
                        // its "ch.dortavel." prefix, and that same short name is the export name.
                        Layer lay = new Layer(info.Name, typeof(DrawRaster), new LayerStyle(info.DefaultOpacity), false, false);
                        lay.SetLabel(LangResx.GetString(("draw_msgTypeDrawRaster_" + info.Name.Replace("ch.dortavel.", "")), LangCulture));
                        lay.SetExportName(info.Name.Replace("ch.dortavel.", ""));
                        layers.Add(info.Name, lay);
                        drawLayers.Add(lay);
                    }
                    // All datasets are grouped under one view named "ch.dortavel.wmts", which is
                    // expanded in the tree.
                    View view = new View("ch.dortavel.wmts", LangResx.GetString("draw_msgViewDortavel", LangCulture), drawLayers.ToArray(), true);
                    views.Add(view.GetName(), view);
                    AddViewNode(view).Expand();
                    drawLayers.Clear();
                }
            }
            catch (Exception)
            {
            }
            // The new state is saved as 0 or 1. This runs even when the block above failed,
            // because its exceptions are swallowed.
            Properties.Settings.Default.UseDortavelDatasets = Convert.ToInt32(btnDortavel.Checked);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Starts the WMS query panel.
        /// </summary>
        private void btnWmsAdd_Click(System.Object sender, System.EventArgs e)
        {
            mnuCtxtWmsAdd_Click(sender, e);
        }

        /// <summary>
        /// Shows the options window.
        /// </summary>
        private void btnOptions_Click(object sender, System.EventArgs e)
        {
            OptionsWindow opts = new OptionsWindow();
            if (opts.ShowDialog(this) == DialogResult.OK)
            {
                // Applies the settings changed in the options window.
                this.picDraw.BackColor = Properties.Settings.Default.BackgroundColor;
                // Each toggle handler flips its own state, so it is called only when the button
                // and the saved setting disagree. Calling it otherwise would undo the setting.
                if (this.btnLayers.Checked != (Properties.Settings.Default.ShowLayers == 1))
                {
                    btnLayers_Click(sender, e);
                }
                if (this.btnDortavel.Checked != (Properties.Settings.Default.UseDortavelDatasets == 1))
                {
                    btnDortavel_Click(sender, e);
                }
                if (this.btnLegend.Checked != (Properties.Settings.Default.ShowLegend == 1))
                {
                    btnLegend_Click(sender, e);
                }
                // The north arrow state is assigned directly, and then the drawing is redrawn once
                // for all the changes.
                this.btnNorth.Checked = (Properties.Settings.Default.ShowNorth == 1);
                this.Redraw();
            }
        }

        #endregion

        #region EVENTS ON RIGHT-CLICK MENUS

        /// <summary>
        /// Enables or disables a view on drawing area.
        /// </summary>
        private void mnuCtxtViewShow_Click(object sender, System.EventArgs e)
        {
            TreeNode layerNode = tvLayers.SelectedNode;
            // Only top-level (view) nodes are toggled here. The change is passed to CheckNode with
            // the inverted check state.
            if (layerNode.Parent == null)
            {
                CheckNode(layerNode.Name, !(layerNode.Checked), true);
            }
        }

        /// <summary>
        /// Enables or disables the labels of all the layers in the view.
        /// </summary>
        private void mnuCtxtViewLabel_Click(object sender, System.EventArgs e)
        {
            TreeNode layerNode = tvLayers.SelectedNode;
            if (layerNode.Nodes.Count > 0)
            {
                Layer firstLayer = GetLayer(layerNode.Nodes[0].Name);
                // The new visibility is the opposite of the first layer's. All layers in the view
                // then get that same value, even if their states were mixed before.
                bool labelVis = !firstLayer.IsLabelVisible();
                firstLayer.SetLabelVisible(labelVis);
                for (int i = 1; (i < layerNode.Nodes.Count); i++)
                {
                    GetLayer(layerNode.Nodes[i].Name).SetLabelVisible(labelVis);
                }
                Redraw();
            }
        }

        /// <summary>
        /// Sets the translation for the selected view as LV95+.
        /// </summary>
        private void mnuCtxtViewTransLv95p_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null)
            {
                // Applies a fixed shift of (2000000, 1000000) to the selected view.
                GetViewByName(tvLayers.SelectedNode.Name).SetTranslation(2000000, 1000000);
                // The drawing is redrawn only when the view is checked, because an unchecked view
                // is not drawn anyway.
                if (tvLayers.SelectedNode.Checked == true)
                {
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Sets the translation for the selected view as LV95-.
        /// </summary>
        private void mnuCtxtViewTransLv95m_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null)
            {
                // Applies the shift (-2000000, -1000000), redrawing only when the view is visible.
                GetViewByName(tvLayers.SelectedNode.Name).SetTranslation(-2000000, -1000000);
                if (tvLayers.SelectedNode.Checked == true)
                {
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Sets the translation for the selected view as LV03+.
        /// </summary>
        private void mnuCtxtViewTransLv03p_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null)
            {
                // Applies the shift (600000, 200000), redrawing only when the view is visible.
                GetViewByName(tvLayers.SelectedNode.Name).SetTranslation(600000, 200000);
                if (tvLayers.SelectedNode.Checked == true)
                {
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Sets the translation for the selected view as LV03-.
        /// </summary>
        private void mnuCtxtViewTransLv03m_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null)
            {
                // Applies the shift (-600000, -200000), redrawing only when the view is visible.
                GetViewByName(tvLayers.SelectedNode.Name).SetTranslation(-600000, -200000);
                if (tvLayers.SelectedNode.Checked == true)
                {
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Removes any translation from the selected view.
        /// </summary>
        private void mnuCtxtViewTransNone_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null)
            {
                // A zero shift removes any translation from the view.
                GetViewByName(tvLayers.SelectedNode.Name).SetTranslation(0, 0);
                if (tvLayers.SelectedNode.Checked == true)
                {
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Sets a custom translation for the selected view.
        /// </summary>
        private void mnuCtxtViewTransCustom_Click(object sender, System.EventArgs e)
        {
            this.mnuCtxtViewProperties_Click(sender, e);
        }

        /// <summary>
        /// Shows the view properties and filter dialog.
        /// </summary>
        private void mnuCtxtViewProperties_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null)
            {
                // A null layer argument opens the settings for the view as a whole.
                EditViewSettings(GetViewByName(tvLayers.SelectedNode.Name), null);
            }
        }

        /// <summary>
        /// Zooms to the extents of all the layers within the selected view.
        /// </summary>
        private void mnuCtxtViewZoomAll_Click(object sender, System.EventArgs e)
        {
            if ( tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent == null )
            {
                // Only a top-level node is a view, so the zoom applies only when one is selected.
                ZoomAll(GetViewByName(tvLayers.SelectedNode.Name));
            }
        }

        /// <summary>
        /// Exports all geometry in a view to a file.
        /// </summary>
        private void mnuCtxtViewExport_Click(object sender, System.EventArgs e)
        {
            if ( tvLayers.SelectedNode.Parent == null )
            {
                View vw = GetViewByName(tvLayers.SelectedNode.Name);
                // The whole view is exported with a null layer argument.
                if ( vw != null ) { ExportToFile(null, vw, null); }
            }
        }

        /// <summary>
        /// Opens the source code editor for the selected view.
        /// </summary>
        private void mnuCtxtViewFileEditor_Click(object sender, System.EventArgs e)
        {
            if ( tvLayers.SelectedNode.Parent == null )
            {
                View vw = GetViewByName(tvLayers.SelectedNode.Name);
                // Raises the file-tab-open event with the view's label and name.
                if ( vw != null ) { OnFileTabOpen(new FileTabOpenEventArgs(vw.GetLabel(), vw.GetName())); }
            }
        }

        /// <summary>
        /// Enabled or disables the selected layer on screen.
        /// </summary>
        private void mnuCtxtLayerShow_Click(object sender, System.EventArgs e)
        {
            TreeNode layerNode = tvLayers.SelectedNode;
            // Only child (layer) nodes are toggled here.
            if (layerNode.Parent != null)
            {
                CheckNode(layerNode.Name, !(layerNode.Checked), true);
            }
        }

        /// <summary>
        /// Zooms to the extents of the selected layer.
        /// </summary>
        private void mnuCtxtLayerZoomAll_Click(object sender, System.EventArgs e)
        {
            if ( tvLayers.SelectedNode != null )
            {
                ZoomAll(GetLayer(tvLayers.SelectedNode.Name));
            }
        }

        /// <summary>
        /// Shows the layer properties and filter dialog.
        /// </summary>
        private void mnuCtxtLayerProperties_Click(object sender, System.EventArgs e)
        {
            if (tvLayers.SelectedNode != null && tvLayers.SelectedNode.Parent != null)
            {
                // Opens the settings of the layer's parent view, focused on the selected layer.
                EditViewSettings(GetViewByName(tvLayers.SelectedNode.Parent.Name), GetLayer(tvLayers.SelectedNode.Name));
            }
        }

        /// <summary>
        /// Shows or hides the selected layer labels.
        /// </summary>
        private void mnuCtxtLayerLabel_Click(object sender, System.EventArgs e)
        {
            TreeNode nd = tvLayers.SelectedNode;
            Layer layer = GetLayer(nd.Name);
            layer.SetLabelVisible(!layer.IsLabelVisible());
            Redraw();
        }

        /// <summary>
        /// Shows the layer filter selection window.
        /// </summary>
        private void mnuCtxtLayerFilter_Click(object sender, System.EventArgs e)
        {
            TreeNode nd = tvLayers.SelectedNode;
            Layer layer = GetLayer(nd.Name);
            View view = GetViewByName(nd.Parent.Name);
            if ( layer != null )
            {
                // The filter window gets the view and the layer by reference and is shown as a
                // modal dialog.
                FilterWindow filter = new FilterWindow(this, ref view, ref layer, false);
                filter.ShowDialog(this);
            }
        }

        /// <summary>
        /// Resets the filter of the selected layer to an empty one.
        /// </summary>
        private void mnuCtxtLayerFilterRemove_Click(object sender, System.EventArgs e)
        {
            TreeNode nd = tvLayers.SelectedNode;
            Layer layer = GetLayer(nd.Name);
            View view = GetViewByName(nd.Parent.Name);
            if ( layer != null )
            {
                // Replaces the layer's filter with a new DrawFilter and redraws.
                layer.SetFilter(new DrawFilter());
                Redraw();
            }
        }

        // Menus
        private void mnuCtxtLayerRename_Click(object sender, System.EventArgs e)
        {
            this.btnRename_Click(sender, e);
        }

        private void mnuCtxtLayerDuplicate_Click(object sender, System.EventArgs e)
        {
            this.btnCopy_Click(sender, e);
        }

        private void mnuCtxtLayerRemove_Click(object sender, System.EventArgs e)
        {
            this.btnRemove_Click(sender, e);
        }

        private void mnuCtxtLayerExport_Click(object sender, System.EventArgs e)
        {
            TreeNode srcNode = tvLayers.SelectedNode;
            // geometry and WMS layers don't have View for parent node.
            if (srcNode.ImageIndex > 0 && srcNode.ImageIndex != 5)
            {
                // Only nodes whose image index is above 0 and not 5 get this far. Both the parent
                // view and the layer must resolve before the export runs.
                View view = GetViewByName(tvLayers.SelectedNode.Parent.Name);
                Layer layer = GetLayer(tvLayers.SelectedNode.Name);
                if (view != null && layer != null)
                {
                    ExportToFile(null, view, layer);
                }
            }
        }

        private void mnuCtxtLayerHarmScale_Click(object sender, System.EventArgs e)
        {
            TreeNode srcNode = tvLayers.SelectedNode;
            // geometry and WMS layers don't have View for parent node.
            if (srcNode.ImageIndex > 0 && srcNode.ImageIndex != 5)
            {
                Layer layer = GetLayer(tvLayers.SelectedNode.Name);
                if (layer != null)
                {
                    // The type text comes from the geometry type name, starting at "Draw". For
                    // example, a name ending in "DrawLine" gives the key "draw_msgTypeDrawLine".
                    string type = LangResx.GetString(("draw_msgType" + layer.geometry.ToString().Substring(layer.geometry.ToString().IndexOf("Draw"))), _language);
                    InputBox form = new InputBox();
                    double factor;
                    // The prompt repeats until the user enters a value that parses or cancels.
                    // Cancelling either dialog returns without changing anything.
                    while (true)
                    {
                        if (form.ShowDialog(LangResx.GetString("draw_msgHarmScale", _language).Replace("{TYPE}", type), this.mnuCtxtLayerHarmScale.Text.TrimEnd(new char[] { '.' }), layer.GetScaleFactor().ToString(), false, false) == DialogResult.OK)
                        {
                            factor = 0.0;
                            // A ratio such as "1:500" gives num=1 and den=500, so the factor is
                            // 0.002 divided by the current scale.
                            if (form.InputText.IndexOf(":") > -1)
                            {
                                string[] ratios = form.InputText.Replace(" ", "").Split(':');
                                double num, den;
                                if (ratios.Length == 2 && double.TryParse(ratios[0], out num) && double.TryParse(ratios[1], out den))
                                {
                                    factor = ((num / den) / GetScale());
                                }
                            }
                            // A factor of zero means the ratio was missing or did not parse, so
                            // the input is tried as a plain number such as "2.5".
                            if (factor == 0.0)
                            {
                                if (!double.TryParse(form.InputText, out factor))
                                {
                                    DialogResult result = MessageBox.Show(LangResx.GetString("draw_msgHarmScaleError", _language), this.mnuCtxtLayerHarmScale.Text.TrimEnd(new char[] { '.' }), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                                    // If the input is not a number, OK shows the prompt again and
                                    // Cancel leaves the method.
                                    if (result == DialogResult.OK)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            break;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // The factor is applied to every layer in the layers collection, not only the
                    // selected one, and the drawing is redrawn once afterwards.
                    foreach (DictionaryEntry entry in layers)
                    {
                        ((Layer)(layers[entry.Key.ToString()])).SetScaleFactor((float)factor);
                    }
                    Redraw();
                }
            }
        }

        private void mnuCtxtLayerWmsInfo_Click(object sender, System.EventArgs e)
        {
            TreeNode nd = tvLayers.SelectedNode;
            if (GetLayer(nd.Name) != null)
            {
                // The WMS entry is looked up by the node's name once the node resolves to a layer.
                // The info window is shown before its data is loaded.
                WmsLayer info = wmsLayers[nd.Name];
                WmsInfoWindow winf = new WmsInfoWindow(this, nd.Text);
                winf.Show(this);
                winf.LoadWmsInformation(info);
            }
        }

        private void mnuCtxtLayerWmsCheck_Click(object sender, System.EventArgs e)
        {
            TreeNode nd = tvLayers.SelectedNode;
            // Runs only for a selected node that has a wmsLayers entry.
            if (nd != null && wmsLayers.ContainsKey(nd.Name))
            {
                // The availability check runs on a background thread, so it does not block the UI.
                // IsBackground means it does not keep the process alive.
                Thread thrWmsCheck = new Thread(new ParameterizedThreadStart(CheckWmsAvailability));
                thrWmsCheck.Name = this.mnuCtxtLayerWmsCheck.Text;
                thrWmsCheck.IsBackground = true;
                // CheckWmsAvailability receives an object array holding the WMS entry and true.
                thrWmsCheck.Start(new object[] { (WmsLayer)(wmsLayers[nd.Name]), true });
            }
        }

        private void mnuCtxtLayerDortavel_Click(object sender, System.EventArgs e)
        {
            btnDortavel_Click(sender, e);
        }

        private void mnuCtxtViewDortavel_Click(object sender, System.EventArgs e)
        {
            btnDortavel_Click(sender, e);
        }

        private void mnuCtxtDrawShowLayers_Click(object sender, System.EventArgs e)
        {
            this.btnLayers_Click(sender, e);
        }

        private void mnuCtxtDrawShowLegend_Click(object sender, System.EventArgs e)
        {
            btnLegend_Click(sender, e);
        }

        private void mnuCtxtDrawShowNorth_Click(object sender, System.EventArgs e)
        {
            this.btnNorth_Click(sender, e);
        }

        private void mnuCtxtDrawWmsAdd_Click(object sender, System.EventArgs e)
        {
            this.btnWmsAdd_Click(sender, e);
        }

        // Menus
        private void ctxtMnuDrawing_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Collects the entities within a tolerance of 7 around the last cursor position, to
            // build the objects item of the menu.
            ArrayList objects = this.GetEntitiesAtCoordinates(ptCursor, 7);
            // With no hits, the objects item and its separator are hidden.
            if (objects.Count == 0)
            {
                this.mnuCtxtDrawObjects.Visible = false;
                this.mnuCtxtDrawSep0.Visible = false;
            }
            else if (objects.Count == 1)
            {
                // A single hit is shown directly on the item. The search result is kept in its Tag
                // for the click handler, and any old submenu is cleared.
                this.mnuCtxtDrawObjects.Text = ((SearchResult)(objects[0])).entity.ToString();
                this.mnuCtxtDrawObjects.Tag = objects[0];
                this.mnuCtxtDrawObjects.DropDownItems.Clear();
                // The handler is removed before it is added, so it stays attached exactly once
                // however often the menu opens. Removing a handler that is not attached has no
                // effect.
                this.mnuCtxtDrawObjects.Click -= new System.EventHandler(this.mnuCtxtDrawObjects_Click);
                this.mnuCtxtDrawObjects.Click += new System.EventHandler(this.mnuCtxtDrawObjects_Click);
                this.mnuCtxtDrawObjects.Visible = true;
                this.mnuCtxtDrawSep0.Visible = true;
            }
            else
            {
                // With several hits, the parent item gets a generic caption and loses its own
                // click handler. Each hit becomes a submenu item.
                this.mnuCtxtDrawObjects.Text = LangResx.GetString("mnuCtxtDrawObjects", _language);
                this.mnuCtxtDrawObjects.Visible = true;
                this.mnuCtxtDrawSep0.Visible = true;
                this.mnuCtxtDrawObjects.Click -= new System.EventHandler(this.mnuCtxtDrawObjects_Click);
                this.mnuCtxtDrawObjects.DropDownItems.Clear();
                for (int i = 0; (i < objects.Count); i++)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(((SearchResult)(objects[i])).entity.ToString());
                    item.Tag = objects[i];
                    item.Click += new System.EventHandler(this.mnuCtxtDrawObjects_Click);
                    this.mnuCtxtDrawObjects.DropDownItems.Add(item);
                    // The break comes after the item is added, so at most 21 entries are listed
                    // (indexes 0 to 20).
                    if ((i >= 20))
                    {
                        break;
                    }
                }
            }
            // The check marks are synced with the toolbar buttons each time the menu opens.
            this.mnuCtxtDrawShowLayers.Checked = this.btnLayers.Checked;
            this.mnuCtxtDrawShowLegend.Checked = this.btnLegend.Checked;
            this.mnuCtxtDrawShowNorth.Checked = this.btnNorth.Checked;
            double[] unit = new double[] { 600970, 197450 };
            double[] cursor = new double[] { ptCursor.X, ptCursor.Y };
            // The about item appears only when X modulo 2000000 is within 50 of 600970 and Y
            // modulo 1000000 is within 50 of 197450. For example, X=2600975 gives 600975, which is
            // 5 away.
            this.mnuCtxtDrawAbout.Visible = 
                (Math.Abs(cursor[0] % 2000000 - unit[0]) < 50 &&
                 Math.Abs(cursor[1] % 1000000 - unit[1]) < 50);
        }

        private void mnuCtxtDrawObjects_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both the single item and the submenu items carry their SearchResult in Tag.
                SearchResult result = ((SearchResult)(((ToolStripMenuItem)(sender)).Tag));
                Layer layer = GetLayer(result.layer);
                // The follow-up runs only when SelectEntity returns 1.
                if (SelectEntity(ref layer, result.entity.id, true, true) == 1)
                {
                    View layerOwner = GetViewByLayer(ref layer);
                    string newName = null;
                    // Scans views for the key whose value is the owner view. That key is passed on
                    // as the name in the line-selection request.
                    foreach (DictionaryEntry entry in views)
                    {
                        View currKey = ((View)(views[entry.Key.ToString()]));
                        if (layerOwner == currKey)
                        {
                            newName = entry.Key.ToString();
                            break;
                        }
                    }
                    if (layerOwner != null)
                    {
                        // Asks the file editor to select the entity's line and then opens the
                        // view's tab. Any exception in this handler is caught and ignored.
                        OnFileLineSelectionRequest(new FileLineSelectionEventArgs(this, layerOwner.GetName(), newName, new SearchResult[] { result }, false));
                        OnFileTabOpen(new FileTabOpenEventArgs(layerOwner.GetLabel(), layerOwner.GetName()));
                    }
                }
            }
            catch (Exception exc)
            {
                string err = exc.Message;
            }
        }

        private void mnuCtxtDrawAbout_Click(object sender, System.EventArgs e)
        {
            // Easter egg.  ;-)
            OnDortavelClick(new DortavelClickEventArgs(
                new double[] { ptCursor.X, ptCursor.Y }));
        }

        private void mnuCtxtDrawOptions_Click(object sender, System.EventArgs e)
        {
            this.btnOptions_Click(sender, e);
        }

        private void mnuCtxtDrawExport_Click(object sender, System.EventArgs e)
        {
            this.btnExport_Click(sender, e);
        }

        private void mnuCtxtDrawPageSetup_Click(object sender, System.EventArgs e)
        {
            this.btnPrintSetup_Click(sender, e);
        }

        private void mnuCtxtDrawPrint_Click(object sender, System.EventArgs e)
        {
            this.btnPrint_Click(sender, e);
        }

        private void mnuCtxtDrawZoomAll_Click(object sender, System.EventArgs e)
        {
            this.btnZoomAll_Click(sender, e);
        }

        private void mnuCtxtDrawZoomIn_Click(object sender, System.EventArgs e)
        {
            // Zooms in by a factor of 2 around the cursor position where the menu was opened.
            Zoom(ptCursor, 2f);
        }

        private void mnuCtxtDrawZoomOut_Click(object sender, System.EventArgs e)
        {
            // Zooms out by a factor of 0.5 around the same cursor position.
            Zoom(ptCursor, 0.5f);
        }

        private void mnuCtxtDrawPan_Click(object sender, System.EventArgs e)
        {
            this.btnPan_Click(sender, e);
        }

        private void mnuCtxtDrawMeasure_Click(object sender, System.EventArgs e)
        {
            this.btnMeasure_Click(sender, e);
        }
        private void mnuCtxtDrawRefresh_Click(object sender, System.EventArgs e)
        {
            btnRefresh_Click(sender, e);
        }
        // Menus
        private void ctxtMnuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Syncs the menu's check mark with the toolbar button before the tree menu is shown.
            this.mnuCtxtTreeDortavel.Checked = this.btnDortavel.Checked;
        }

        private void mnuCtxtTreeHideLayers_Click(object sender, System.EventArgs e)
        {
            this.btnLayers_Click(sender, e);
        }

        private void mnuCtxtTreeDortavel_Click(object sender, System.EventArgs e)
        {
            this.btnDortavel_Click(sender, e);
        }

        private void mnuCtxtTreeOptions_Click(object sender, System.EventArgs e)
        {
            this.btnOptions_Click(sender, e);
        }

        private void mnuCtxtWmsShow_Click(object sender, System.EventArgs e)
        {
            TreeNode layerNode = tvLayers.SelectedNode;
            // Only top-level nodes are toggled, as with the view show item.
            if (layerNode.Parent == null)
            {
                CheckNode(layerNode.Name, !(layerNode.Checked), true);
            }
        }
        #endregion
    }
}
