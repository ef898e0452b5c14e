/*
 * A Windows Forms user control that shows a map drawing, with a layer tree beside a picture box,
 * toolbars, a status strip and context menus. The constructor restores the view (origin, false-XY
 * point, scale), the panel layout, the display preferences and the print margins from application
 * settings, and empties the tile cache folder when it is old or too large. On load it starts a
 * background thread that reads a tile-cache file and probes a web service to decide whether to
 * work offline; in offline mode it also reads the list of cached levels. SetUILanguage replaces
 * the culture, which is static and so shared by every instance, and relabels controls using
 * resource keys with a prefix built from the control's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Resources;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Diagnostics.Eventing;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// Summary description for Drawing2D.
    /// </summary>
    public partial class Drawing2D : System.Windows.Forms.UserControl
    {
        #region Properties

        /// <summary>
        /// One static resource manager serves every instance. Labels are read from it with the
        /// culture held in _language.
        /// </summary>
        private static System.Resources.ResourceManager _langResx = Localization.Language.ResourceManager;
        internal static ResourceManager LangResx
        {
            get { return Drawing2D._langResx; }
        }
        /// <summary>
        /// Static, so each constructor call and each SetUILanguage call replaces the culture for
        /// all open instances: the most recent one wins.
        /// </summary>
        private static System.Globalization.CultureInfo _language;
        internal static System.Globalization.CultureInfo LangCulture
        {
            get { return Drawing2D._language; }
        }

        /// <summary>
        /// Untyped tables: callers must cast the values they read back.
        /// </summary>
        protected System.Collections.Hashtable layers = new System.Collections.Hashtable();
        /// <summary>
        /// A SortedList keeps its integer keys in ascending order, so enumerating it gives the
        /// layer names by position. A duplicate key makes Add throw.
        /// </summary>
        protected System.Collections.Generic.SortedList<int, string> layersOrder = new System.Collections.Generic.SortedList<int, string>();
        protected System.Collections.Hashtable views = new System.Collections.Hashtable();

        private SearchWindow _searchWindow;

        private System.Drawing.Bitmap bmpBuffer;

        private PointD ptOrigin = new PointD(0.0, 0.0);
        private PointD ptFalseXY = new PointD(0.0, 0.0);
        private float scale = 1.0f;
        private PointD ptTranslation = new PointD(0.0, 0.0);
        private PointD ptMouseDown = new PointD(0.0, 0.0);

        internal PointD ptWmtsQuery;
        internal PointD ptSearch;
        private PointD ptCursor = new PointD(0.0, 0.0);
        private List<PointD> ptTemp = new List<PointD>();

        private ArrayList oSelection = new ArrayList();

        private Cursor mousePrevCursor = Cursors.Cross;

        private Drawing2D.MouseMode mouseMode;
        private Drawing2D.MouseMode mousePrevMode;

        private DisplayUserPrefs _userPrefs;

        private System.Drawing.Printing.PageSettings _pageSettings;

        /// <summary>
        /// Each entry is an untyped object array. With the index at -1 the history holds no current
        /// position, which is the state before any zoom is recorded.
        /// </summary>
        private List<object[]> zoomHistory = new List<object[]>();
        private int zoomHistoryIdx = -1;
        private string wmtsReferer = "https://map.geo.admin.ch";

        /// <summary>
        /// The three dictionaries are keyed by string, so a key can be used only once in each
        /// dictionary.
        /// </summary>
        private Dictionary<string, WmtsLayer> wmtsLayers = new Dictionary<string, WmtsLayer>();
        private Dictionary<string, WmsLayer> wmsLayers = new Dictionary<string, WmsLayer>();
        private Dictionary<string, LocalFileLayer> fileLayers = new Dictionary<string, LocalFileLayer>();

        /// <summary>
        /// The folder of the cached tile files, in the user's local application data (writable on
        /// every system, which the all-users folder of "wmts.dat" is not on Linux).
        /// </summary>
        internal static string BaseCachePath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar +
                        "dortavel" + Path.DirectorySeparatorChar + "geosuite" + Path.DirectorySeparatorChar + "cache" + Path.DirectorySeparatorChar;

        private bool _offlineMode;
        private int[] _offlineLods;

        private WebContentWindow wmtsWebWindow;

        /// <summary>
        /// Flags and a node name kept between tree-view check events. They are plain fields with no
        /// locking, so they are only consistent on the UI thread.
        /// </summary>
        private bool tvLayers_AfterCheck_VisibilityChangeLock;
        private bool tvLayers_AfterCheck_CheckStateChangeLock;
        private string tvLayers_BeforeCheck_DoubleClickLock;

        #endregion

        /// <summary>
        /// The culture must be stored first, because the web window built two lines later already
        /// reads a localised title through LangResx and _language.
        /// </summary>
        public Drawing2D(System.Globalization.CultureInfo culture)
        {
            _language = culture;
            
            InitializeComponent();
            wmtsWebWindow = new WebContentWindow(this, LangResx.GetString("draw_btnQuery", _language), "<html></html>");
            #region Settings

            Color bgColor = dortavel.geodesy.drawing.Properties.Settings.Default.BackgroundColor;
            this.picDraw.BackColor = dortavel.geodesy.drawing.Properties.Settings.Default.BackgroundColor;

            // WMS layers are loaded before the optional dataset button handler runs. That handler
            // is called directly with null event arguments, so it must not read e.
            LoadWmsLayers();

            if (dortavel.geodesy.drawing.Properties.Settings.Default.UseDortavelDatasets != 0)
            {
                btnDortavel_Click(this, null);
            }

            // Restores the panel layout: the layer panel is collapsed only when ShowLayers is
            // exactly 0, and each button is checked only when its setting is exactly 1. Any other
            // stored value leaves the button unchecked.
            this.splitContainer.SplitterDistance = dortavel.geodesy.drawing.Properties.Settings.Default.LayersSplitWidth;
            this.splitContainer.Panel1Collapsed = dortavel.geodesy.drawing.Properties.Settings.Default.ShowLayers == 0;
            this.btnLegend.Checked = dortavel.geodesy.drawing.Properties.Settings.Default.ShowLegend == 1;
            this.btnNorth.Checked = dortavel.geodesy.drawing.Properties.Settings.Default.ShowNorth == 1;

            // Creates the cache folder before the size scan below. GetFiles on a folder that does
            // not exist would throw.
            if (!Directory.Exists(BaseCachePath)) Directory.CreateDirectory(BaseCachePath);

            // LastCacheClear holds DateTime ticks. A stored 0 gives 1 January of year 1, so
            // clearDiff is huge and the cache is emptied on the first run.
            DateTime clearDate = new DateTime(dortavel.geodesy.drawing.Properties.Settings.Default.LastCacheClear);
            double clearDiff = (DateTime.Now - clearDate).TotalDays;

            long cacheSize = 0;
            // Sizes are summed only when the cache is younger than 15 days. Older caches are
            // emptied anyway, so the scan is skipped and cacheSize stays 0.
            if (clearDiff < 15)
            {
                foreach (FileInfo fi in new DirectoryInfo(BaseCachePath).GetFiles())
                {
                    cacheSize += fi.Length;
                }
            }

            // Integer division by 1024000 before comparing with MaxCacheSize. For example,
            // 2,500,000 bytes gives 2, so with a limit of 2 the cache is kept, and it is emptied
            // only once the quotient reaches 3. The top-level files are summed with no recursion.
            if (clearDiff >= 15 || cacheSize/1024000 > dortavel.geodesy.drawing.Properties.Settings.Default.MaxCacheSize)
            {
                EmptyCache();
                // The clear time is saved right away, so the 15-day interval is counted from this
                // run.
                dortavel.geodesy.drawing.Properties.Settings.Default.LastCacheClear = DateTime.Now.Ticks;
                dortavel.geodesy.drawing.Properties.Settings.Default.Save();
            }

            try
            {
                // The stored origin is a pair of strings, parsed with the current culture. A
                // missing second element or a bad number throws, and the catch resets the origin
                // to (0, 0).
                if (dortavel.geodesy.drawing.Properties.Settings.Default.LastOrigin != null)
                    this.ptOrigin = new PointD(double.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.LastOrigin[0]), double.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.LastOrigin[1]));
            }
            catch (System.Exception) { this.ptOrigin = new PointD(0.0, 0.0); }

            try
            {
                if (dortavel.geodesy.drawing.Properties.Settings.Default.LastFalseXY != null)
                    this.ptFalseXY = new PointD(double.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.LastFalseXY[0]), double.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.LastFalseXY[1]));
            }
            catch (System.Exception) { this.ptFalseXY = new PointD(0.0, 0.0); }
            
            try
            {
                // A scale of 0 would collapse every coordinate to one point, so it falls back to
                // 1. If the cast or the read fails, the scale is also 1.
                this.scale = (float)dortavel.geodesy.drawing.Properties.Settings.Default.LastScale;
                if (this.scale == 0) this.scale = 1f;
            }
            catch (System.Exception) { this.scale = 1; }

            // The saved-preferences menu is rebuilt before the last used preference set is applied
            // by name.
            this.LoadUserPrefsList();
            this.SetUserPrefs(dortavel.geodesy.drawing.Properties.Settings.Default.LastUserPrefs);

            this._pageSettings = new PageSettings();
            
            // The orientation is landscape only when the stored integer equals the Landscape enum
            // value. Any other value gives portrait.
            this._pageSettings.Landscape = dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageOrientation == (int)PrintOrientation.Landscape;
            
            // PageSettings margins are in hundredths of an inch, so the default of 200 is two
            // inches on each side. It is used when no list is stored or when the list does not
            // hold exactly four entries.
            if (dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageMargins == null || dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageMargins.Count != 4)
            {
                this._pageSettings.Margins.Top = 200;
                this._pageSettings.Margins.Bottom = 200;
                this._pageSettings.Margins.Left = 200;
                this._pageSettings.Margins.Right = 200;
            }
            else
            {
                // The stored order is left, right, top, bottom (indices 0 to 3). A parse failure
                // is swallowed and keeps the margins already set, so if index 3 is bad, Top stays
                // parsed while Bottom, Left and Right keep their earlier values.
                try
                {
                    this._pageSettings.Margins.Top = int.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageMargins[2]);
                    this._pageSettings.Margins.Bottom = int.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageMargins[3]);
                    this._pageSettings.Margins.Left = int.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageMargins[0]);
                    this._pageSettings.Margins.Right = int.Parse(dortavel.geodesy.drawing.Properties.Settings.Default.PrintPageMargins[1]);
                }
                catch (Exception) { }
            }

            #endregion
        }

        /// <summary>
        /// Builds one menu item for each .dat file in the user's roaming data folder. The file name
        /// without its extension becomes both the item text and its Tag, and every item shares a
        /// single click handler.
        /// </summary>
        private void LoadUserPrefsList()
        {
            // Cleared first so that repeated calls do not add duplicate items.
            this.btnColorsUserDefined.DropDownItems.Clear();

            string dataDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                        "dortavel" + Path.DirectorySeparatorChar +
                        "GeoSuite" + Path.DirectorySeparatorChar +
                        "Drawing";
            if (Directory.Exists(dataDir))
            {
                string[] files = Directory.GetFiles(dataDir, "*.dat");
                foreach (string file in files)
                {
                    string name = System.IO.Path.GetFileNameWithoutExtension(file);
                    ToolStripMenuItem item = new ToolStripMenuItem(name, null, btnColorsUserDefinedItem_Click);
                    item.Tag = name;
                    this.btnColorsUserDefined.DropDownItems.Add(item);
                }
                // Enabled is updated only when the folder exists. If it is missing, the button
                // keeps whatever Enabled state it had before.
                btnColorsUserDefined.Enabled = btnColorsUserDefined.DropDownItems.Count > 0;
            }
        }

        private void Drawing2D_Load(object sender, System.EventArgs e)
        {
			// Drag N Drop support
			try { this.tvLayers.AllowDrop = true; } catch (Exception) { }

            // The all-users data folder, which is not the same as BaseCachePath in local
            // application data.
            string cachePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar +
                        "dortavel" + Path.DirectorySeparatorChar +
                        "geosuite" + Path.DirectorySeparatorChar +
                        "cache" + Path.DirectorySeparatorChar;

            // A background thread reads the cache file, so the UI is not blocked and the thread
            // does not keep the process alive at exit. The path is passed as the single element of
            // an object array.
            new System.Threading.Thread(new ParameterizedThreadStart(LoadTileCacheFromFile)) { IsBackground = true }.Start(new object[] { cachePath + "wmts.dat" });

            // The web probe runs synchronously on the UI thread during load. Any failure puts the
            // control into offline mode.
            _offlineMode = !CheckForInternetConnection();
            if (_offlineMode)
            {
                try
                {
                    // The level file is read as UTF-16 and split on commas. Empty entries, such as
                    // one left by a trailing comma, are skipped, so "10,12," gives {10, 12}.
                    string[] strLods = System.IO.File.ReadAllText(cachePath + "wmts.dat.lod", System.Text.Encoding.Unicode).Split(new char[] { ',' });
                    List<int> lods = new List<int>();
                    for (int i = 0; i < strLods.Length; i++)
                    {
                        if (strLods[i] != "") lods.Add(int.Parse(strLods[i]));
                    }
                    // If reading or parsing fails, the catch leaves _offlineLods unchanged, which
                    // is null when nothing was assigned before.
                    this._offlineLods = lods.ToArray();
                }
                catch (Exception) { }
            }

            // The two cache buttons are shown only when the OS user name matches one fixed value.
            // For every other user they keep their designer visibility.
            if (System.Environment.UserName == "U12345678")
            {
                this.btnCache.Visible = true;
                this.btnMergeCache.Visible = true;
            }
        }

        /// <summary>
        /// Returns true as soon as a stream to the service can be opened; both using blocks then
        /// dispose the stream and the client. Any exception, whether DNS, TLS, timeout or HTTP
        /// error, returns false.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (var stream = client.OpenRead("https://api3.geo.admin.ch/"))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        ~Drawing2D()
        {
        }

        /// <summary>
        /// The new culture applies to every instance, because _language is static. The control
        /// itself, its direct children, each context menu and the tool strip are relabelled, all
        /// with the "draw_" prefix.
        /// </summary>
        public void SetUILanguage(System.Globalization.CultureInfo langCulture)
        {
            _language = langCulture;

            UpdateUI(this);
            UpdateUIControl(this.ctxtMnuView, "draw_");
            UpdateUIControl(this.ctxtMnuWms, "draw_");
            UpdateUIControl(this.ctxtMnuLayer, "draw_");
            UpdateUIControl(this.ctxtMnuTree, "draw_");
            UpdateUIControl(this.ctxtMnuDrawing, "draw_");
            UpdateUIControl(this.tStrip, "draw_");
            UpdateSelectionStatus();

            try
            {
                foreach (TreeNode node in this.tvLayers.Nodes)
                {
                    // Only the node named "ch.dortavel.wmts" has localised labels. Its child keys
                    // come from the node name with "ch.dortavel." removed, appended to
                    // "draw_msgTypeDrawRaster_".
                    if (node.Name == "ch.dortavel.wmts")
                    {
                        string s = LangResx.GetString("draw_msgViewDortavel", LangCulture);
                        View v = GetViewByName(node.Name);
                        if (v != null) v.SetLabel(s);
                        node.Text = s;

                        foreach (TreeNode nodeLayer in node.Nodes)
                        {
                            // Example: a child named "ch.dortavel.x" is looked up as
                            // "draw_msgTypeDrawRaster_x". The same text goes to the Layer object,
                            // when one is found, and to the tree node.
                            string sLayer = LangResx.GetString("draw_msgTypeDrawRaster_" + nodeLayer.Name.Replace("ch.dortavel.", ""), LangCulture);
                            Layer l = GetLayer(nodeLayer.Name);
                            if(l != null) l.SetLabel(sLayer);
                            nodeLayer.Text = sLayer;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the resource prefix from the control name: it is lowered, "window" and "box" are
        /// removed, the result is padded to at least 4 characters and cut to 4, then trimmed.
        /// "Drawing2D" gives "draw_" and "SearchWindow" gives "sear_", while a short name like "Ab"
        /// gives "ab_". The control and each direct child are then relabelled, children in reverse
        /// order.
        /// </summary>
        private static void UpdateUI(System.Windows.Forms.UserControl form)
        {
            string ctrlPrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";
            UpdateUIControl(form, ctrlPrefix);
            for (int i = form.Controls.Count - 1; i >= 0; i--)
            {
                UpdateUIControl(form.Controls[i], ctrlPrefix);
            }
        }

        /// <summary>
        /// Same prefix rule and walk as the UserControl overload, applied to a Form, and reachable
        /// from other classes in the assembly.
        /// </summary>
        internal static void UpdateUI(System.Windows.Forms.Form form)
        {
            string ctrlPrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";
            UpdateUIControl(form, ctrlPrefix);
            for (int i = form.Controls.Count - 1; i >= 0; i--)
            {
                UpdateUIControl(form.Controls[i], ctrlPrefix);
            }
        }

        #region base events override

        /// <summary>
        /// If painting the background throws, the hosting form is closed rather than letting the
        /// exception escape the paint cycle.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                base.OnPaintBackground(e);
            }
            catch (System.Exception)
            {
                this.ParentForm.Close();
            }
        }

        #endregion

        #region private settings and members

        private bool _isDrawingBg;   // Indique si la thread dessinant les images de fonds (rasters) est en cours d'exécution
        private bool _isCancellationPending;    // Indique si l'utilisateur a demandé à abandonner le tracé en cours

        /// <summary>
        /// A list of web clients to run, held as a plain List with no locking of its own.
        /// </summary>
        private List<WebClient> _downloadQueue = new List<WebClient>();   // Queue de tous les clients web à exécuter

        private int _cacheTilesNumber;     // Nombre de tuiles contenues dans le cache
        private int _cacheTilesOk;         // Nombre de tuiles du cache correspondant à celles dont le tracé à besoin
        /// <summary>
        /// An untyped table, so values read back must be cast.
        /// </summary>
        private Hashtable _tiles = new Hashtable();

        private Drawing2D.AbortableBackgroundWorker bwRasters;
        private List<DrawRaster> rasters;
        private Hashtable images;
        private List<DrawRaster> rasterObjects;

        /// <summary>
        /// A token source for cancelling asynchronous work. Cancelling it signals only the work
        /// that was given its token.
        /// </summary>
        private CancellationTokenSource _cancelTs;

        private bool _isDrawing; //indique si un tracé est actuellement en cours;

        private Bitmap bmpBackground;
        private bool _isDrawViewActive;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStrip tStrip;
        private System.Windows.Forms.StatusStrip sStrip;
        private System.Windows.Forms.ToolStripStatusLabel lblCoords;
        private System.Windows.Forms.ToolStripButton btnZoomIn;
        private System.Windows.Forms.ToolStripButton btnZoomOut;
        private System.Windows.Forms.Timer tmrAutoPan;
        private System.Windows.Forms.ToolStripButton btnZoomAll;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripButton btnPan;
        private System.Windows.Forms.ToolStripSeparator tSep1;
        private System.Windows.Forms.ToolStripSeparator tSep3;
        private System.Windows.Forms.ToolStripTextBox txtScale;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripStatusLabel lblObjects;
        private System.Windows.Forms.ToolStripButton btnMeasure;
        private System.Windows.Forms.ToolStripSeparator tSep2;
        private System.Windows.Forms.ToolStripTextBox txtMeasure;
        private System.Windows.Forms.ToolStripStatusLabel lblSelection;
        private System.Windows.Forms.ToolStripButton btnLayers;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TreeView tvLayers;
        private System.Windows.Forms.PictureBox picDraw;
        private System.Windows.Forms.ToolStripSeparator tSep0;
        private System.Windows.Forms.ToolStripButton btnPin;
        private System.Windows.Forms.ContextMenuStrip ctxtMnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewShow;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtViewSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTranslate;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTransLv95p;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTransLv95m;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtViewTransSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTransLv03p;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTransLv03m;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtViewTransSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTransCustom;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewTransNone;
        private System.Windows.Forms.ToolStripButton btnDisplayProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewZoomAll;
        /// <summary>
        /// Internal, so other classes in the assembly can use the layer icons.
        /// </summary>
        internal System.Windows.Forms.ImageList ilLayers;
        private System.Windows.Forms.ToolStripSeparator tSep4;
        private System.Windows.Forms.ContextMenuStrip ctxtMnuLayer;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerShow;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerZoomAll;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtLayerSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerLabel;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtLayerSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerFilter;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerFilterRemove;
        private System.Windows.Forms.ToolStripSeparator tSep5;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerDuplicate;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerRemove;
        private System.Windows.Forms.ToolStripButton btnRename;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerRename;
        private System.Windows.Forms.ToolStripSeparator tsSep5;
        private System.Windows.Forms.ToolStripButton btnDortavel;
        private System.Windows.Forms.ToolStripStatusLabel lblBgInfo;
        private System.Windows.Forms.ToolStripProgressBar pbBackground;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerExport;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtLayerSep2;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtViewSep1;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtViewSep2;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewExport;
        private System.Windows.Forms.ToolStripSeparator tsSep7;
        private System.Windows.Forms.ToolStripButton btnMoveUp;
        private System.Windows.Forms.ToolStripButton btnMoveDown;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerHarmScale;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtLayerSep3;
        private System.Windows.Forms.ToolStripButton btnNorth;
        private System.Windows.Forms.ToolStripButton btnOptions;
        /// <summary>
        /// Public, so code outside the assembly can reach and change this toolbar button.
        /// </summary>
        public System.Windows.Forms.ToolStripButton btnExport;
        private System.Windows.Forms.ContextMenuStrip ctxtMnuDrawing;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawRefresh;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtDrawSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawZoomAll;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawZoomIn;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawZoomOut;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawPan;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawMeasure;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtDrawSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawExport;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtDrawSep2;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawOptions;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtDrawSep3;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawShowLayers;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewDortavel;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtViewSep3;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtDrawSep4;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawObjects;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawShowNorth;
        private System.Windows.Forms.ContextMenuStrip ctxtMnuTree;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtTreeHideLayers;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtTreeDortavel;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtTreeSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtTreeOptions;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripButton btnQuery;
        private System.Windows.Forms.ToolStripButton btnLegend;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawShowLegend;
        private System.Windows.Forms.Panel panLegend;
        private System.Windows.Forms.TableLayoutPanel tlpLegend;
        private System.Windows.Forms.ToolStripButton btnZoomPrev;
        private System.Windows.Forms.ToolStripButton btnZoomNext;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewFileEditor;
        private System.Windows.Forms.ContextMenuStrip ctxtMnuWms;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtWmsAdd;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtWmsShow;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtWmsSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtWmsClear;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtWmsSep2;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtWmsProperties;
        private System.Windows.Forms.ToolStripButton btnWmsAdd;
        private System.Windows.Forms.ToolStripSeparator tsSep8;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtWmsZoomAll;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawWmsAdd;
        private System.Windows.Forms.ToolStripSeparator mnuCtxtDrawSep5;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawAbout;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerWmsInfo;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtLayerWmsCheck;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripButton btnPrintSetup;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawPageSetup;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawPrint;
        private System.Windows.Forms.ToolStripButton btnRegen;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtDrawRegen;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtViewLabel;
        private ToolStripButton btnAbort;
        internal ToolStripButton btnSearch;
        private ToolStripButton btnGoto;
        private ToolStripMenuItem mnuCtxtDrawGoto;
        internal ToolStripMenuItem mnuCtxtDrawSearch;
        /// <summary>
        /// Drawing2D_Load makes these two cache buttons visible only for one specific user name.
        /// </summary>
        private ToolStripButton btnCache;
        private ToolStripButton btnMergeCache;
        private ToolStripDropDownButton btnColors;
        private ToolStripMenuItem mnuCtxtDrawSaveColors;
        private ToolStripMenuItem btnColorsDefault;
        private ToolStripSeparator btnColorsSep;
        private ToolStripMenuItem btnColorsSaveAs;
        /// <summary>
        /// Its drop-down is refilled by LoadUserPrefsList from the saved .dat files, and it is
        /// disabled when that folder holds none.
        /// </summary>
        private ToolStripMenuItem btnColorsUserDefined;

        #endregion
    }
}
