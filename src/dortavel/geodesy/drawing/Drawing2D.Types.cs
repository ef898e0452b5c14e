using System;
using System.ComponentModel;
using System.Threading;

namespace dortavel.geodesy.drawing
{
    public partial class Drawing2D
    {
        #region Enums

        /// <summary>
        /// What a click in the drawing does. Select is the normal mode: a click or a box selects.
        /// </summary>
        internal enum MouseMode
        {
            Normal = 0,
            Select = Normal,
            Pan,
            ZoomIn,
            Measure,
            Query
        }

        private enum DrawStyle
        {
            Normal,
            Highlighted,
            Hidden
        }

        /// <summary>
        /// The stored page orientation (setting PrintPageOrientation).
        /// </summary>
        private enum PrintOrientation
        {
            Portrait = 0,
            Landscape = 1
        }

        #endregion

        #region Events

        public delegate void PinStateChangedEventHandler(object sender, PinStateEventArgs e);
        public delegate void FileTabOpenEventHandler(object sender, FileTabOpenEventArgs e);
        public delegate void DortavelClickEventHandler(object sender, DortavelClickEventArgs e);
        public delegate void SelectionChangedEventHandler(object sender, EventArgs e);
        public delegate void FileLineSelectionRequestEventHandler(object sender, FileLineSelectionEventArgs e);

        public event SelectionChangedEventHandler SelectionChanged;
        public event FileLineSelectionRequestEventHandler FileLineSelectionRequest;

        #endregion

        #region Raster layers

        /// <summary>
        /// An external WMS layer of the drawing: where and how its map images are asked for.
        /// Name is the WMS layer name, with a ".2", ".3"... suffix when it was added more than once.
        /// </summary>
        [Serializable]
        public class WmsLayer
        {
            public string Name { get; set; }
            public string Title { get; private set; }
            public string Label { get; private set; }
            /// <summary>
            /// The GetMap address, ending with "?" or "&amp;".
            /// </summary>
            public string WmsUrl { get; private set; }
            public string LayerNames { get; private set; }
            public string WmsVersion { get; private set; }
            public string ImageFormat { get; private set; }
            /// <summary>
            /// The EPSG code of the requests (21781, 2056, 21780, 4326 or 4258).
            /// </summary>
            public int Srs { get; private set; }
            /// <summary>
            /// [minx, miny, maxx, maxy] in LV03, or null when unknown.
            /// </summary>
            public double[] BoundingBox { get; private set; }
            public string LegendUrl { get; private set; }
            /// <summary>
            /// [width, height] when the server serves only this size, else null.
            /// </summary>
            public int[] FixedImageSize { get; private set; }
            public float DefaultOpacity { get; private set; }

            public WmsLayer(string name, string title, string label, string getMapUrl, string layerNames, string version, string format,
                int srs, double[] boundingBox, string legendUrl, int[] fixedImageSize, float opacity)
            {
                Name = name;
                Title = title;
                Label = label;
                WmsUrl = getMapUrl;
                LayerNames = layerNames;
                WmsVersion = version;
                ImageFormat = format;
                Srs = srs;
                BoundingBox = boundingBox;
                LegendUrl = legendUrl;
                FixedImageSize = fixedImageSize;
                DefaultOpacity = opacity;
            }

            public void SetLabel(string label)
            {
                Label = label;
            }
        }

        /// <summary>
        /// A base map of the federal geodata (WMTS tiles in the LV95 grid). Past WmtsZoomMax (a
        /// row of the zoom table in GetWmtsImages) the tiles come from WmsUrl when it is set.
        /// Layers with a legend can be queried by their Id.
        /// </summary>
        internal class WmtsLayer
        {
            internal string Name { get; private set; }
            internal string Id { get; private set; }
            /// <summary>
            /// The tile address; "{COL_ROW}" becomes "zoom/col/row".
            /// </summary>
            internal string WmtsUrl { get; private set; }
            /// <summary>
            /// A GetMap address with "{BBOX}", "{WIDTH}" and "{HEIGHT}", or null.
            /// </summary>
            internal string WmsUrl { get; private set; }
            internal int WmtsZoomMax { get; private set; }
            /// <summary>
            /// The legend image address; "{LANG}" becomes the language code. Null for base maps.
            /// </summary>
            internal string LegendUrl { get; private set; }
            internal float DefaultOpacity { get; private set; }

            internal WmtsLayer(string name, string id, string wmtsUrl, string wmsUrl, int wmtsZoomMax, string legendUrl, float defaultOpacity)
            {
                Name = name;
                Id = id;
                WmtsUrl = wmtsUrl;
                WmsUrl = wmsUrl;
                WmtsZoomMax = wmtsZoomMax;
                LegendUrl = legendUrl;
                DefaultOpacity = defaultOpacity;
            }
        }

        /// <summary>
        /// A raster layer from a local file; this version of the drawing adds none.
        /// </summary>
        private class LocalFileLayer
        {
        }

        /// <summary>
        /// A background worker whose work can be stopped at once by aborting its thread.
        /// </summary>
        private class AbortableBackgroundWorker : BackgroundWorker
        {
            private Thread _workerThread;

            protected override void OnDoWork(DoWorkEventArgs e)
            {
                _workerThread = Thread.CurrentThread;
                try
                {
                    base.OnDoWork(e);
                }
                catch (ThreadAbortException)
                {
                    e.Cancel = true;
                    Thread.ResetAbort();
                }
            }

            internal void Abort()
            {
                if (_workerThread != null)
                {
                    _workerThread.Abort();
                    _workerThread = null;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// A found entity and the name of its layer.
    /// </summary>
    public class SearchResult
    {
        public string layer;
        public DrawEntity entity;

        public SearchResult(string layer, DrawEntity entity)
        {
            this.layer = layer;
            this.entity = entity;
        }

        public override bool Equals(object obj)
        {
            SearchResult other = obj as SearchResult;
            return other != null && other.layer == layer && other.entity == entity;
        }

        public override int GetHashCode()
        {
            return entity == null ? 0 : entity.GetHashCode();
        }
    }

    public class PinStateEventArgs : EventArgs
    {
        public bool PinState { get; private set; }
        /// <summary>
        /// The drawing control whose pin button was pressed.
        /// </summary>
        public object Source { get; private set; }

        public PinStateEventArgs(object source, bool pinState)
        {
            Source = source;
            PinState = pinState;
        }
    }

    /// <summary>
    /// Asks to show the file window of a view; the view's name is the window handle.
    /// </summary>
    public class FileTabOpenEventArgs : EventArgs
    {
        public string WindowLabel { get; private set; }
        public string WindowHandle { get; private set; }

        public FileTabOpenEventArgs(string windowLabel, string windowHandle)
        {
            WindowLabel = windowLabel;
            WindowHandle = windowHandle;
        }
    }

    public class DortavelClickEventArgs : EventArgs
    {
        public double[] Coordinates { get; private set; }

        public DortavelClickEventArgs(double[] coordinates)
        {
            Coordinates = coordinates;
        }
    }

    /// <summary>
    /// Asks the file window of a view (by handle, else by name) to select the lines of the
    /// selected entities, whose ids are the line numbers.
    /// </summary>
    public class FileLineSelectionEventArgs : EventArgs
    {
        public object Source { get; private set; }
        public string FileWindowHandle { get; private set; }
        public string FileWindowName { get; private set; }
        public SearchResult[] SelectedEntities { get; private set; }
        public bool AddToSelection { get; private set; }

        public FileLineSelectionEventArgs(object source, string fileWindowHandle, string fileWindowName, SearchResult[] selectedEntities, bool addToSelection)
        {
            Source = source;
            FileWindowHandle = fileWindowHandle;
            FileWindowName = fileWindowName;
            SelectedEntities = selectedEntities;
            AddToSelection = addToSelection;
        }
    }
}
