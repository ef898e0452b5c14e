namespace dortavel.geodesy.geosuite.transformer.transint.Properties
{
    /// <summary>
    /// The TRANSINT images, read from Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("dortavel.geodesy.geosuite.transformer.transint.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap bin_full { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bin_full", resourceCulture); } }
        internal static System.Drawing.Bitmap bookmark_remove { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bookmark_remove", resourceCulture); } }
        internal static System.Drawing.Bitmap btnMinus2 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("btnMinus2", resourceCulture); } }
        internal static System.Drawing.Bitmap btnPlus2 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("btnPlus2", resourceCulture); } }
        internal static System.Drawing.Bitmap card { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("card", resourceCulture); } }
        internal static System.Drawing.Bitmap card_add { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("card_add", resourceCulture); } }
        internal static System.Drawing.Bitmap card_edit { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("card_edit", resourceCulture); } }
        internal static System.Drawing.Bitmap card_remove { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("card_remove", resourceCulture); } }
        internal static System.Drawing.Bitmap cards { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cards", resourceCulture); } }
        internal static System.Drawing.Bitmap check_uncheck { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("check_uncheck", resourceCulture); } }
        internal static System.Drawing.Bitmap clipboard_add { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("clipboard_add", resourceCulture); } }
        internal static System.Drawing.Bitmap control_play { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("control_play", resourceCulture); } }
        internal static System.Drawing.Bitmap doc_bookmark { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_bookmark", resourceCulture); } }
        internal static System.Drawing.Bitmap doc_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_line", resourceCulture); } }
        internal static System.Drawing.Bitmap doc_line_delete { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_line_delete", resourceCulture); } }
        internal static System.Drawing.Bitmap doc_line_insert_above { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_line_insert_above", resourceCulture); } }
        internal static System.Drawing.Bitmap doc_open { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_open", resourceCulture); } }
        internal static System.Drawing.Bitmap doc_view { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_view", resourceCulture); } }
        internal static System.Drawing.Bitmap folder_open { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder_open", resourceCulture); } }
        internal static System.Drawing.Bitmap int_transint_weight { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("int_transint_weight", resourceCulture); } }
        internal static System.Drawing.Bitmap save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save", resourceCulture); } }
        internal static System.Drawing.Bitmap save_as { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_as", resourceCulture); } }
        internal static System.Drawing.Bitmap sort { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sort", resourceCulture); } }
        internal static System.Drawing.Bitmap sort_asc { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sort_asc", resourceCulture); } }
        internal static System.Drawing.Bitmap sort_desc { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sort_desc", resourceCulture); } }
        internal static System.Drawing.Bitmap star_add { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("star_add", resourceCulture); } }
        internal static System.Drawing.Bitmap star_remove { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("star_remove", resourceCulture); } }
        internal static System.Drawing.Bitmap table_edit { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_edit", resourceCulture); } }
    }
}
