using System;
using System.Collections.Generic;
using System.IO;
using dortavel.geodesy.transint.util;

namespace dortavel.geodesy.transint.files
{
    /// <summary>
    /// A TRANSINT support points list (*.pp): one point a line, "name [input mean error
    /// [output mean error]]" with the mean errors in mm (0 when left out). Blank lines and lines
    /// starting with # or $$ are skipped. The list can also be built from the points that a local
    /// and a global coordinate file have in common.
    /// </summary>
    public class PPFile
    {
        private readonly List<object[]> _points = new List<object[]>();

        /// <summary>
        /// Reads a support points file. A line whose mean errors are not numbers throws a
        /// FileLoadException whose message is that line's number and text.
        /// </summary>
        public void ParseFile(string file)
        {
            _points.Clear();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line == "" || line.StartsWith("#") || line.StartsWith("$$"))
                {
                    continue;
                }
                string[] tokens = line.Split(new char[] { ' ', '\t', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                double[] meanErrors = new double[2];
                for (int j = 1; j < tokens.Length && j < 3; j++)
                {
                    if (!CoordinatesFile.TryParse(tokens[j], out meanErrors[j - 1]))
                    {
                        throw new FileLoadException((i + 1).ToString() + ": " + lines[i]);
                    }
                }
                _points.Add(new object[] { tokens[0], meanErrors[0] / 1000, meanErrors[1] / 1000 });
            }
        }

        /// <summary>
        /// Takes the points found in both coordinate files, in the order of the local file, as
        /// the support points when commonPointsAsSupportPoints is set.
        /// </summary>
        public void ReadCoordinates(string localFile, string globalFile, bool commonPointsAsSupportPoints)
        {
            CoordinatesFile local = new CoordinatesFile(localFile);
            CoordinatesFile global = new CoordinatesFile(globalFile);
            if (commonPointsAsSupportPoints)
            {
                _points.Clear();
                foreach (string name in local.Names)
                {
                    if (global.GetPoint(name) != null)
                    {
                        _points.Add(new object[] { name, 0.0, 0.0 });
                    }
                }
            }
        }

        /// <summary>
        /// One entry per point: name, active flag, input and output mean errors in m (planimetry,
        /// altimetry).
        /// </summary>
        public object[] GetSupportPoints(bool active)
        {
            object[] result = new object[_points.Count];
            for (int i = 0; i < _points.Count; i++)
            {
                result[i] = new object[] { _points[i][0], active, new double[] { (double)_points[i][1], 0 }, new double[] { (double)_points[i][2], 0 } };
            }
            return result;
        }
    }
}
