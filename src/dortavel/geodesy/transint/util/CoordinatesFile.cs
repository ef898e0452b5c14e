using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.transint.util
{
    /// <summary>
    /// Reads the points of a coordinate file: LTOP KOO lines (name in columns 1-10, E in 33-44,
    /// N in 45-56, H in 61-70) or free lines "name E N [H]" separated by blanks, commas or
    /// semicolons. Header and comment lines ($$, #, !) and lines without coordinates are skipped.
    /// </summary>
    public class CoordinatesFile
    {
        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, double[]> _points = new Dictionary<string, double[]>();

        /// <summary>
        /// Point names in file order; a name that appears again keeps its first place and its
        /// last coordinates.
        /// </summary>
        public List<string> Names { get { return _names; } }

        public CoordinatesFile(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                string name;
                double[] coords;
                if (ParseLine(line, out name, out coords))
                {
                    if (!_points.ContainsKey(name))
                    {
                        _names.Add(name);
                    }
                    _points[name] = coords;
                }
            }
        }

        /// <summary>
        /// E, N and H of a point (H is NaN when the file has none), or null when it is missing.
        /// </summary>
        public double[] GetPoint(string name)
        {
            double[] coords;
            return _points.TryGetValue(name.Trim(), out coords) ? coords : null;
        }

        private static bool ParseLine(string line, out string name, out double[] coords)
        {
            name = null;
            coords = null;
            string trimmed = line.Trim();
            if (trimmed == "" || trimmed.StartsWith("$$") || trimmed.StartsWith("#") || trimmed.StartsWith("!"))
            {
                return false;
            }
            double e, n, h = double.NaN;
            if (line.Length >= 56 && TryParse(line.Substring(32, 12), out e) && TryParse(line.Substring(44, 12), out n))
            {
                name = line.Substring(0, 10).Trim();
                if (line.Length >= 62 && !TryParse(line.Substring(60, Math.Min(10, line.Length - 60)), out h))
                {
                    h = double.NaN;
                }
            }
            else
            {
                string[] tokens = trimmed.Split(new char[] { ' ', '\t', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length < 3 || !TryParse(tokens[1], out e) || !TryParse(tokens[2], out n))
                {
                    return false;
                }
                name = tokens[0];
                if (tokens.Length < 4 || !TryParse(tokens[3], out h))
                {
                    h = double.NaN;
                }
            }
            coords = new double[] { e, n, h };
            return name != "";
        }

        internal static bool TryParse(string text, out double value)
        {
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
