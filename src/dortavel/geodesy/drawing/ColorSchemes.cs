using System;
using System.Drawing;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// Colour helpers of the graphical view: the default layer colours (after the "pastel",
    /// "normal", "loud" and "dark" choice of the options), contrast and saturation.
    /// </summary>
    public static class ColorSchemes
    {
        private static Random _random = new Random();

        /// <summary>
        /// Saturation and brightness of the default colour schemes, in the order of the options
        /// list (LayersDefaultColors).
        /// </summary>
        private static readonly double[,] _schemes = { { 0.35, 0.95 }, { 0.65, 0.8 }, { 1.0, 1.0 }, { 0.8, 0.45 } };

        /// <summary>
        /// Returns five colours of neighbouring hues, from a random start hue, in the scheme chosen
        /// in the options. On a background of similar brightness the colours are darkened or
        /// lightened so they stay visible.
        /// </summary>
        public static Color[] GetRandomColorGradient(Color background)
        {
            int scheme = Math.Max(0, Math.Min(3, Properties.Settings.Default.LayersDefaultColors));
            double saturation = _schemes[scheme, 0];
            double value = _schemes[scheme, 1];
            if (Math.Abs(background.GetBrightness() - value * (1 - saturation / 2)) < 0.25)
            {
                value = background.GetBrightness() > 0.5 ? value * 0.6 : Math.Min(1.0, value + 0.4);
            }
            double hue = _random.Next(360);
            Color[] colors = new Color[5];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = FromHsv((hue + 30 * i) % 360, saturation, value);
            }
            return colors;
        }

        /// <summary>
        /// Black for light colours and white for dark ones.
        /// </summary>
        public static Color GetContrastColor(Color color)
        {
            return color.GetBrightness() > 0.5 ? Color.Black : Color.White;
        }

        /// <summary>
        /// Raises the saturation of a colour to at least the given value (0 to 1). Greys stay grey.
        /// </summary>
        public static Color Saturate(Color color, double saturation)
        {
            double max = Math.Max(color.R, Math.Max(color.G, color.B)) / 255.0;
            double min = Math.Min(color.R, Math.Min(color.G, color.B)) / 255.0;
            if (max == min) return color;
            return FromHsv(color.GetHue(), Math.Max(saturation, (max - min) / max), max);
        }

        internal static Color FromHsv(double hue, double saturation, double value)
        {
            double c = value * saturation;
            double x = c * (1 - Math.Abs((hue / 60) % 2 - 1));
            double m = value - c;
            double[] rgb;
            switch ((int)(hue / 60) % 6)
            {
                case 0: rgb = new double[] { c, x, 0 }; break;
                case 1: rgb = new double[] { x, c, 0 }; break;
                case 2: rgb = new double[] { 0, c, x }; break;
                case 3: rgb = new double[] { 0, x, c }; break;
                case 4: rgb = new double[] { x, 0, c }; break;
                default: rgb = new double[] { c, 0, x }; break;
            }
            return Color.FromArgb((int)Math.Round((rgb[0] + m) * 255), (int)Math.Round((rgb[1] + m) * 255), (int)Math.Round((rgb[2] + m) * 255));
        }
    }
}
