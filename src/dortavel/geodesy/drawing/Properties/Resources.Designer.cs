namespace dortavel.geodesy.drawing.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dortavel.geodesy.drawing.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        private static global::System.Drawing.Bitmap GetBitmap(string name) {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject(name, resourceCulture)));
        }
        
        internal static global::System.Drawing.Bitmap application_dock_tab {
            get { return GetBitmap("application_dock_tab"); }
        }
        
        internal static global::System.Drawing.Bitmap application_resize {
            get { return GetBitmap("application_resize"); }
        }
        
        internal static global::System.Drawing.Bitmap arrow_270 {
            get { return GetBitmap("arrow_270"); }
        }
        
        internal static global::System.Drawing.Bitmap arrow_90 {
            get { return GetBitmap("arrow_90"); }
        }
        
        internal static global::System.Drawing.Bitmap arrow_double {
            get { return GetBitmap("arrow_double"); }
        }
        
        internal static global::System.Drawing.Bitmap arrow_goto {
            get { return GetBitmap("arrow_goto"); }
        }
        
        internal static global::System.Drawing.Bitmap arrow_move {
            get { return GetBitmap("arrow_move"); }
        }
        
        internal static global::System.Drawing.Bitmap balance {
            get { return GetBitmap("balance"); }
        }
        
        internal static global::System.Drawing.Bitmap broom {
            get { return GetBitmap("broom"); }
        }
        
        internal static global::System.Drawing.Bitmap colors {
            get { return GetBitmap("colors"); }
        }
        
        internal static global::System.Drawing.Bitmap control_stop {
            get { return GetBitmap("control_stop"); }
        }
        
        internal static global::System.Drawing.Bitmap cursor {
            get { return GetBitmap("cursor"); }
        }
        
        internal static global::System.Drawing.Bitmap doc_bookmark {
            get { return GetBitmap("doc_bookmark"); }
        }
        
        internal static global::System.Drawing.Bitmap doc_layout {
            get { return GetBitmap("doc_layout"); }
        }
        
        internal static global::System.Drawing.Bitmap eye {
            get { return GetBitmap("eye"); }
        }
        
        internal static global::System.Drawing.Bitmap eye_half {
            get { return GetBitmap("eye_half"); }
        }
        
        internal static global::System.Drawing.Bitmap find {
            get { return GetBitmap("find"); }
        }
        
        internal static global::System.Drawing.Bitmap funnel {
            get { return GetBitmap("funnel"); }
        }
        
        internal static global::System.Drawing.Bitmap funnel_remove {
            get { return GetBitmap("funnel_remove"); }
        }
        
        internal static global::System.Drawing.Bitmap globe_add {
            get { return GetBitmap("globe_add"); }
        }
        
        internal static global::System.Drawing.Bitmap globe_del {
            get { return GetBitmap("globe_del"); }
        }
        
        internal static global::System.Drawing.Bitmap infocard {
            get { return GetBitmap("infocard"); }
        }
        
        internal static global::System.Drawing.Bitmap information {
            get { return GetBitmap("information"); }
        }
        
        internal static global::System.Drawing.Bitmap information_balloon {
            get { return GetBitmap("information_balloon"); }
        }
        
        internal static global::System.Drawing.Bitmap label {
            get { return GetBitmap("label"); }
        }
        
        internal static global::System.Drawing.Bitmap layer_add {
            get { return GetBitmap("layer_add"); }
        }
        
        internal static global::System.Drawing.Bitmap layer_remove {
            get { return GetBitmap("layer_remove"); }
        }
        
        internal static global::System.Drawing.Bitmap layers {
            get { return GetBitmap("layers"); }
        }
        
        internal static global::System.Drawing.Bitmap nav_up {
            get { return GetBitmap("nav_up"); }
        }
        
        internal static global::System.Drawing.Bitmap network_wifi {
            get { return GetBitmap("network_wifi"); }
        }
        
        internal static global::System.Drawing.Bitmap printer {
            get { return GetBitmap("printer"); }
        }
        
        internal static global::System.Drawing.Bitmap property {
            get { return GetBitmap("property"); }
        }
        
        internal static global::System.Drawing.Bitmap rename {
            get { return GetBitmap("rename"); }
        }
        
        internal static global::System.Drawing.Bitmap ruler_toolbox {
            get { return GetBitmap("ruler_toolbox"); }
        }
        
        internal static global::System.Drawing.Bitmap ruler_triangle {
            get { return GetBitmap("ruler_triangle"); }
        }
        
        internal static global::System.Drawing.Bitmap save_as {
            get { return GetBitmap("save_as"); }
        }
        
        internal static global::System.Drawing.Bitmap sidebar {
            get { return GetBitmap("sidebar"); }
        }
        
        internal static global::System.Drawing.Bitmap switzerland {
            get { return GetBitmap("switzerland"); }
        }
        
        internal static global::System.Drawing.Bitmap toolbox {
            get { return GetBitmap("toolbox"); }
        }
        
        internal static global::System.Drawing.Bitmap zoom_fit {
            get { return GetBitmap("zoom_fit"); }
        }
        
        internal static global::System.Drawing.Bitmap zoom_in {
            get { return GetBitmap("zoom_in"); }
        }
        
        internal static global::System.Drawing.Bitmap zoom_next {
            get { return GetBitmap("zoom_next"); }
        }
        
        internal static global::System.Drawing.Bitmap zoom_out {
            get { return GetBitmap("zoom_out"); }
        }
        
        internal static global::System.Drawing.Bitmap zoom_prev {
            get { return GetBitmap("zoom_prev"); }
        }
    }
}
