using System;
using System.Collections.Generic;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The saved state of the graphical view: origin, false origin and scale, the settings of each
    /// view and its layers, the drawing order and the external WMS layers. It is stored with the
    /// binary serialization (wms.dat, project drawing.dat, file display settings).
    /// </summary>
    [Serializable]
    public class DisplaySettings
    {
        private Dictionary<string, ViewSettings> _views = new Dictionary<string, ViewSettings>();
        private List<Drawing2D.WmsLayer> _wmsLayers = new List<Drawing2D.WmsLayer>();

        public double[] Origin { get; private set; }
        public double[] FalseXY { get; private set; }
        public float Scale { get; private set; }
        public string[] LayerNamesOrdered { get; private set; }

        /// <summary>
        /// Null when no WMS layer was stored.
        /// </summary>
        public Drawing2D.WmsLayer[] WmsLayerDefs
        {
            get { return _wmsLayers.Count > 0 ? _wmsLayers.ToArray() : null; }
        }

        public DisplaySettings(double[] origin, double[] falseXY, float scale)
        {
            Origin = origin;
            FalseXY = falseXY;
            Scale = scale;
        }

        public void AddView(ref View view, Layer[] layers)
        {
            ViewSettings viewSettings = new ViewSettings(view.GetName(), view.GetLabel(), view.IsVisible(), view.GetTranslation());
            if (layers != null)
            {
                foreach (Layer layer in layers)
                {
                    viewSettings.AddLayer(layer);
                }
            }
            _views[view.GetName()] = viewSettings;
        }

        public void AddWmsLayer(Drawing2D.WmsLayer wmsLayer)
        {
            _wmsLayers.Add(wmsLayer);
        }

        public string[] GetViewNames()
        {
            return new List<string>(_views.Keys).ToArray();
        }

        /// <summary>
        /// Returns null for a view that was not stored.
        /// </summary>
        public ViewSettings GetViewSettings(string viewName)
        {
            ViewSettings viewSettings;
            return _views.TryGetValue(viewName, out viewSettings) ? viewSettings : null;
        }

        public void SetLayersOrder(string[] layerNamesOrdered)
        {
            LayerNamesOrdered = layerNamesOrdered;
        }

        [Serializable]
        public class ViewSettings
        {
            private List<LayerSettings> _layers = new List<LayerSettings>();

            public string Name { get; private set; }
            public string Label { get; private set; }
            public bool Visible { get; private set; }
            public double[] Translation { get; private set; }

            internal ViewSettings(string name, string label, bool visible, double[] translation)
            {
                Name = name;
                Label = label;
                Visible = visible;
                Translation = translation;
            }

            internal void AddLayer(Layer layer)
            {
                PointD translation = layer.GetTranslation();
                _layers.Add(new LayerSettings(layer.GetName(), layer.IsDefaultLabel() ? null : layer.GetLabel(), new double[] { translation.X, translation.Y },
                    layer.GetScaleFactor(), layer.IsVisible(), layer.IsLabelVisible(), layer.GetStyle(), layer.GetFilter()));
            }

            /// <summary>
            /// A layer that was not stored gives settings whose Name is null.
            /// </summary>
            public LayerSettings GetLayerSettings(string layerName)
            {
                return _layers.Find(l => l.Name == layerName);
            }

            public LayerSettings[] GetLayersSettings()
            {
                return _layers.ToArray();
            }

            /// <summary>
            /// Layer names start with the name of their view (a window handle), which changes when
            /// a file is opened again. The stored names are moved from the old view name to the
            /// new one, and the view takes the new name.
            /// </summary>
            public void UpdateLayerNames(string oldViewName, string newViewName)
            {
                for (int i = 0; i < _layers.Count; i++)
                {
                    LayerSettings layer = _layers[i];
                    if (oldViewName != null && layer.Name.StartsWith(oldViewName))
                    {
                        layer.Name = newViewName + layer.Name.Substring(oldViewName.Length);
                        _layers[i] = layer;
                    }
                }
                Name = newViewName;
            }
        }

        [Serializable]
        public struct LayerSettings
        {
            public string Name;
            public string Label;
            public double[] Translation;
            public double Scale;
            public bool Visible;
            public bool LabelVisible;
            public LayerStyle Style;
            public DrawFilter Filter;

            internal LayerSettings(string name, string label, double[] translation, double scale, bool visible, bool labelVisible, LayerStyle style, DrawFilter filter)
            {
                Name = name;
                Label = label;
                Translation = translation;
                Scale = scale;
                Visible = visible;
                LabelVisible = labelVisible;
                Style = style;
                Filter = filter;
            }
        }
    }

    /// <summary>
    /// A saved colour set: the layer styles of the views, found again by the view's label (its
    /// file name) or, failing that, by the label's extension, and by the layer's geometry type.
    /// </summary>
    [Serializable]
    public class DisplayUserPrefs
    {
        private List<ViewPrefs> _views;

        public DisplayUserPrefs(List<ViewPrefs> views)
        {
            _views = views;
        }

        /// <summary>
        /// Returns null when the set holds no style for this view label and geometry type.
        /// </summary>
        internal LayerStyle GetLayerStyle(string viewLabel, string geometryName)
        {
            string alias = viewLabel != null && viewLabel.IndexOf(".") > -1 ? viewLabel.Substring(viewLabel.IndexOf(".")).ToUpper() : "";
            ViewPrefs view = _views.Find(v => v.OriginName == viewLabel) ?? _views.Find(v => alias != "" && v.OriginAlias == alias);
            if (view == null) return null;
            LayerPrefs layer = view.Layers.Find(l => l.Geometry == geometryName);
            return layer == null ? null : layer.Style;
        }

        [Serializable]
        public class ViewPrefs
        {
            public string OriginAlias { get; private set; }
            public string OriginName { get; private set; }
            public List<LayerPrefs> Layers { get; private set; }

            public ViewPrefs(string originAlias, string originName, List<LayerPrefs> layers)
            {
                OriginAlias = originAlias;
                OriginName = originName;
                Layers = layers;
            }
        }

        [Serializable]
        public class LayerPrefs
        {
            public string Name { get; private set; }
            public string Geometry { get; private set; }
            public LayerStyle Style { get; private set; }

            public LayerPrefs(string name, string geometry, LayerStyle style)
            {
                Name = name;
                Geometry = geometry;
                Style = style;
            }
        }
    }
}
