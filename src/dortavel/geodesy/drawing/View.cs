/*
 * Holds a named, labelled group of Layer objects with a visibility flag, a translation offset and
 * a list of linked view names. A translation set on the view is pushed down to the layers it holds
 * at that moment. SetDisplaySettings restores visibility, label, translation and per-layer
 * settings from a saved DisplaySettings.ViewSettings entry. ExportToDxf writes DXF LAYER table
 * records for the layers it exports. Linked views are tracked by their names, not by object
 * reference.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.drawing.formats;

namespace dortavel.geodesy.drawing {

    public class View {
        
        private String name = null;
        private String label = null;
        private bool visible = false;
        private ArrayList layers = new ArrayList();
        private ArrayList linkedViews = new ArrayList();
        /// <summary>
        /// Starts at {0, 0} and is replaced by a new array on each SetTranslation call;
        /// GetTranslation hands out this same array.
        /// </summary>
        private double[] translation = new double[] {0.0, 0.0};

        public View(String name, String label, Layer[] layers, bool visible) {
            this.name = name;
            this.label = label;
            this.layers = new ArrayList();
            this.visible = visible;
            // A null layer array gives a view with no layers.
            if (layers!=null) {
                this.layers.AddRange(layers);
            }
            linkedViews = new ArrayList();
        }

        public String GetName() {
            return name;
        }

        public String GetLabel() {
            return label;
        }

        internal void SetLabel(String label) {
            this.label = label;
        }

        public bool IsVisible() {
            return visible;
        }

        public void SetVisible(bool visible) {
            this.visible = visible;
        }

        public bool IsRastersGroup()
        {
            return this.GetName().CompareTo("ch.dortavel.wmts")==0 || this.GetName().CompareTo("ch.external.wms")==0;
        }
        
        public Layer[] GetLayers() {
            return (layers.ToArray(typeof(Layer)) as Layer[]);
        }

        public String[] GetLayerNames() {
            String[] result = new String[layers.Count];
            for (int i = 0; i < layers.Count; i++) {
                result[i] = ((Layer)layers[i]).GetName();
            }
            return result;
        }
        
        /// <summary>
        /// Returns the first layer whose name compares equal, or null when none matches.
        /// </summary>
        public Layer GetLayer(String name) {
            for (int i = 0; i < layers.Count; i++) {
                Layer layer = (Layer)layers[i];
                if (name.CompareTo(layer.GetName())==0) {
                    return layer;
                }
            }
            return null;
        }

        public void AddLayer(Layer layer) {
            layers.Add(layer);
        }

        public bool ContainsLayer(Layer layer) {
            return layers.IndexOf(layer) > -1;
        }

        public void RemoveLayer(Layer layer) {
            // Only the first matching entry is removed; a layer not in the list leaves it
            // unchanged.
            layers.Remove(layer);
        }

        /// <summary>
        /// Only layers held now are translated, so a layer added afterwards keeps its own offset
        /// until this is called again.
        /// </summary>
        public void SetTranslation(double translationX, double translationY) {
            this.translation = new double[] {translationX, translationY};
            Layer[] layers = GetLayers();
            if (layers!=null) {
                foreach (Layer layer in layers) {
                    layer.SetTranslation(translationX, translationY);
                }
            }
        }

        public double[] GetTranslation() {
            return translation;
        }

        /// <summary>
        /// Nothing happens unless the saved entry has a name. Layer names are updated from the
        /// saved view name to this view's name before any layer settings are looked up by layer
        /// name. If any step throws, the remaining steps are skipped and the steps already applied
        /// stay in effect.
        /// </summary>
        internal void SetDisplaySettings(DisplaySettings.ViewSettings viewSettings) {
            if (viewSettings.Name!=null) {
                try {
                    viewSettings.UpdateLayerNames(viewSettings.Name, name);
                    SetVisible(viewSettings.Visible);
                    SetLabel(viewSettings.Label);
                    SetTranslation(viewSettings.Translation[0], viewSettings.Translation[1]);
                    for (int i=0; i<layers.Count; i++) {
                        Layer layer = (Layer)layers[i];
                        layer.SetDisplaySettings(viewSettings.GetLayerSettings(layer.GetName()));
                        layers[i] = layer;
                    }
                } catch (Exception) {
                    
                }
            }
        }

        public override String ToString() {
            return label;
        }

        public void AddLinkedView(View view) {
            // Deduplication is by name, so two View objects with the same name count as a single
            // link.
            if (!linkedViews.Contains(view.GetName())) {
                linkedViews.Add(view.GetName());
            }
        }

        public void RemoveLinkedView(View view) {
            String name = view.GetName();
            if (linkedViews.Contains(name)) {
                linkedViews.Remove(name);
            }
        }

        public String[] GetLinkedViewsNames() {
            String[] names = new String[linkedViews.Count];
            for (int i = 0; i < linkedViews.Count; i++) {
                names[i] = (String)linkedViews[i];
            }
            return names;
        }
        
        /// <summary>
        /// A hidden view writes nothing, whatever is passed as exportLayer.
        /// </summary>
        internal void ExportToDxf(ref StreamWriter sw, Layer exportLayer)
        {
            if (this.visible)
            {
                for (int i = 0; i < this.layers.Count; i++ )
                {
                    Layer layer = (Layer)layers[i];
                    // A layer is written if it is visible, or if its name matches exportLayer even
                    // while it is hidden.
                    if ((exportLayer != null && exportLayer.GetName() == layer.GetName()) || layer.IsVisible()) //we need to handle the unvisible layer if in particular case (enabled each item)
                    {
                        View view = this;
                        // The draw colour is saturated by a factor of 0.7 before it is mapped to
                        // an AutoCAD colour index.
                        AciColor Layercolor = new AciColor(ColorSchemes.Saturate(layer.GetStyle().GetDrawColor(), 0.7));

                        // Each DXF group code is followed by its value: 0 starts a LAYER record, 2
                        // gives the name, 70 the flags (0), 6 the linetype and 62 the colour
                        // number, right-aligned to three characters.
                        sw.WriteLine("  0");
                        sw.WriteLine("LAYER");
                        sw.WriteLine("  2");
                        sw.WriteLine(Autocad.ToLayerName(ref view, ref layer));
                        sw.WriteLine(" 70");
                        sw.WriteLine("  0");
                        sw.WriteLine("  6");
                        sw.WriteLine("CONTINUOUS");
                        sw.WriteLine(" 62");
                        sw.WriteLine((Layercolor.Index).ToString().PadLeft(3));
                        // Shown labels get a second record that uses the same layer name plus
                        // "-TEXT" and takes its colour from the label colour, so the text can be
                        // handled apart from the geometry.
                        if (layer.IsLabelVisible())
                        {
                            AciColor Layercolor2 = new AciColor(ColorSchemes.Saturate(layer.GetStyle().GetLabelColor(), 0.7));
                            sw.WriteLine("  0");
                            sw.WriteLine("LAYER");
                            sw.WriteLine("  2");
                            sw.WriteLine(Autocad.ToLayerName(ref view, ref layer) + "-TEXT");
                            sw.WriteLine(" 70");
                            sw.WriteLine("  0");
                            sw.WriteLine("  6");
                            sw.WriteLine("CONTINUOUS");
                            sw.WriteLine(" 62");
                            sw.WriteLine((Layercolor2.Index).ToString().PadLeft(3));
                        }
                    }
                }
            }
        }
    }
}
