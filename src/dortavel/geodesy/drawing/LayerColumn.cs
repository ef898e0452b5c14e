namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// The columns of the layers grid of the view properties, in display order. A raster group
    /// shows only the first four, with the opacity in the "width" column.
    /// </summary>
    internal enum LayerColumn
    {
        vis = 0,
        geo_type = 1,
        geo_name = 2,
        width = 3,
        col = 4,
        pcol = 5,
        label_vis = 6,
        label_text = 7,
        label_unit = 8,
        label_format = 9,
        label_col = 10,
        label_font = 11,
        label_halo_visible = 12,
        label_halo_col = 13
    }
}
