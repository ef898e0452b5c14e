namespace dortavel.geodesy.fileeditor.Properties {
    /// <summary>
    ///   The file editor's images (blank placeholders in Resources.resx).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("dortavel.geodesy.fileeditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap arrow_0 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_0")));
            }
        }

        internal static global::System.Drawing.Bitmap arrow_180 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_180")));
            }
        }

        internal static global::System.Drawing.Bitmap arrow_270 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_270")));
            }
        }

        internal static global::System.Drawing.Bitmap arrow_90 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_90")));
            }
        }

        internal static global::System.Drawing.Bitmap btnXls {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("btnXls")));
            }
        }

        internal static global::System.Drawing.Bitmap control_play {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("control_play")));
            }
        }

        internal static global::System.Drawing.Bitmap edit {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("edit")));
            }
        }

        internal static global::System.Drawing.Bitmap eraser {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("eraser")));
            }
        }

        internal static global::System.Drawing.Bitmap star_add {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("star_add")));
            }
        }

        internal static global::System.Drawing.Bitmap star_remove {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("star_remove")));
            }
        }
    }
}
