using System;
using System.Drawing;
using System.Text;

namespace dortavel.geodesy.drawing.formats
{
    /// <summary>
    /// Names of the DXF export.
    /// </summary>
    internal static class Autocad
    {
        /// <summary>
        /// The DXF layer of a drawing layer: the view's label and the layer's export name joined
        /// by "_", with characters DXF does not allow in names, and non-ASCII ones, replaced by "_".
        /// </summary>
        internal static string ToLayerName(ref View view, ref Layer layer)
        {
            string name = (view.GetLabel() ?? view.GetName()) + "_" + (layer.GetExportName() ?? layer.GetLabel() ?? layer.GetName());
            StringBuilder sb = new StringBuilder();
            foreach (char c in name.Trim())
            {
                sb.Append(c > 31 && c < 127 && "<>/\\\":;?*|=`,.".IndexOf(c) < 0 ? c : '_');
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// The AutoCAD Color Index (1 to 255) nearest to a colour.
    /// </summary>
    internal class AciColor
    {
        private static Color[] _palette;

        internal int Index { get; private set; }

        internal AciColor(Color color)
        {
            Color[] palette = GetPalette();
            double best = double.MaxValue;
            for (int i = 1; i < palette.Length; i++)
            {
                double d = Math.Pow(palette[i].R - color.R, 2) + Math.Pow(palette[i].G - color.G, 2) + Math.Pow(palette[i].B - color.B, 2);
                if (d < best)
                {
                    best = d;
                    Index = i;
                }
            }
        }

        /// <summary>
        /// The standard colours 1 to 9, the hue wheel 10 to 249 (24 hues of 15 degrees, each in
        /// five brightnesses, full and half saturated) and the greys 250 to 255.
        /// </summary>
        private static Color[] GetPalette()
        {
            if (_palette != null) return _palette;
            Color[] palette = new Color[256];
            Color[] standard = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
            standard.CopyTo(palette, 0);
            double[] values = { 1.0, 0.65, 0.5, 0.3, 0.15 };
            for (int i = 10; i < 250; i++)
            {
                palette[i] = ColorSchemes.FromHsv((i - 10) / 10 * 15, (i - 10) % 2 == 0 ? 1.0 : 0.5, values[(i - 10) % 10 / 2]);
            }
            int[] greys = { 51, 80, 105, 130, 190, 255 };
            for (int i = 0; i < greys.Length; i++)
            {
                palette[250 + i] = Color.FromArgb(greys[i], greys[i], greys[i]);
            }
            _palette = palette;
            return palette;
        }
    }
}
