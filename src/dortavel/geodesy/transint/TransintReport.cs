/*
 * Builds the report as one HTML page in a string builder and writes it to the report file in UTF-8
 * at the end of Write. Write fills the sections in fixed order through the Title and Table
 * helpers: heading and embedded style, then files, transformation, support points, interpolation
 * and points. Every value taken from the definition, file names or points is HTML-encoded, while
 * labels are literals. Numbers are formatted with the culture given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using dortavel.geodesy.transint.framework;
using dortavel.geodesy.transint.transformation;

namespace dortavel.geodesy.transint
{
    /// <summary>
    /// The HTML report of a TRANSINT calculation: files, transformation parameters, residuals at
    /// the support points, interpolation and the number of points computed. The style sheet
    /// report/dortavel.css beside the program is embedded when present.
    /// </summary>
    internal class TransintReport
    {
        /// <summary>
        /// Labels indexed by the definition's Method, 0 to 3.
        /// </summary>
        private static readonly string[] Methods = { "TRANSINT (weighted mean)", "Shepard (inverse distance weighting)", "Interpolation grid", "FINELTRA (triangular network)" };

        private readonly TransintDefinition _def;
        private readonly CultureInfo _culture;
        /// <summary>
        /// When false, file paths are shown as file names only.
        /// </summary>
        private readonly bool _fullPaths;
        private readonly StringBuilder _html = new StringBuilder();

        public TransintReport(TransintDefinition definition, CultureInfo culture, bool fullPaths)
        {
            _def = definition;
            _culture = culture;
            _fullPaths = fullPaths;
        }

        public void Write(string reportFile, object reportExternalData, Helmert transformation, List<transintLib.SupportPoint> support, int pointsCount, List<object[]> warnings)
        {
            string css = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "report"), "dortavel.css");
            _html.Append("<!DOCTYPE html>\n<html>\n<head>\n\t<title>TRANSINT</title>\n\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n\t<style type=\"text/css\">\n");
            // Without the style sheet the style element stays empty, and the report is still
            // written.
            if (File.Exists(css))
            {
                _html.Append(File.ReadAllText(css));
            }
            _html.Append("\t</style>\n</head>\n<body>\n");
            _html.Append("<p class=\"title1\" align=\"center\">TRANSINT " + Encode(_def.Name) + "</p>\n<p>" + DateTime.Now.ToString("g", _culture) + "</p>\n");

            Title("Files");
            // The input and output file names come from reportExternalData as an object array,
            // input at index 0 and output at index 1. Any other value gives empty cells.
            Table(new string[][] {
                Row("Input file", FileName(reportExternalData, 0)),
                Row("Output file", FileName(reportExternalData, 1)),
                Row("Local coordinates (support points)", PathText(_def.InputPointsFile)),
                Row("Global coordinates (support points)", PathText(_def.OutputPointsFile)) });

            if (_def.Transform)
            {
                Title("Transformation");
                double[] t = transformation.Translations, r = transformation.Rotations, s = transformation.Scales;
                List<string[]> rows = new List<string[]> {
                    Row("Parameters", _def.ParametersCount + (_def.ParametersFixed ? " (fixed)" : " (estimated)")),
                    Row("Origin input / output [m]", Pair(transformation.InputOrigin, "0.000") + " / " + Pair(transformation.OutputOrigin, "0.000")),
                    Row("Translations E / N [m]", Pair(t, "0.0000")) };
                // Two parameters show translations only, three add one rotation, and four or more
                // add a scale. With six, rotation and scale are each shown as a pair of two
                // values.
                if (_def.ParametersCount > 2) rows.Add(Row("Rotation(s) [gon]", _def.ParametersCount == 6 ? Pair(r, "0.000000") : r[0].ToString("0.000000", _culture)));
                if (_def.ParametersCount > 3) rows.Add(Row("Scale(s) [mm/km]", _def.ParametersCount == 6 ? Pair(s, "0.000") : s[0].ToString("0.000", _culture)));
                // The standard deviation and the robust coefficient are listed only for estimated
                // parameters.
                if (!_def.ParametersFixed)
                {
                    rows.Add(Row("Standard deviation of unit weight", transformation.Sigma0.ToString("0.000", _culture)));
                    if (_def.Robust > 0) rows.Add(Row("Robust coefficient", _def.Robust.ToString("0.0", _culture)));
                }
                Table(rows.ToArray());
            }

            if (support.Count > 0)
            {
                Title("Support points");
                List<string[]> rows = new List<string[]> { new string[] { "Name", "Active", "vE [mm]", "vN [mm]", "v / mean error", "Robust weight" } };
                foreach (transintLib.SupportPoint p in support)
                {
                    // Residuals are in metres and listed in mm. For a residual of (0.003, 0.004)
                    // the norm is 0.005, so vE is 3.0 and vN is 4.0. With Sigma 0.002 the ratio is
                    // 2.50, and a tolerance of 2 marks it with " !" because 0.005 exceeds 0.004.
                    // The mark is set only when transforming with a positive tolerance.
                    double norm = Math.Sqrt(p.Residual[0] * p.Residual[0] + p.Residual[1] * p.Residual[1]);
                    rows.Add(new string[] { Encode(p.Name), p.Active ? "yes" : "no", (p.Residual[0] * 1000).ToString("0.0", _culture), (p.Residual[1] * 1000).ToString("0.0", _culture),
                        (norm / p.Sigma).ToString("0.00", _culture) + (_def.Transform && _def.Tolerance > 0 && norm > _def.Tolerance * p.Sigma ? " !" : ""), p.RobustFactor.ToString("0.00", _culture) });
                }
                Table(rows.ToArray());
            }

            if (_def.Interpolate && _def.Method >= 0)
            {
                Title("Interpolation");
                // Method 0 lists the power, adding d0 and the radius only when d0 is positive.
                // Method 1 lists the radius when the nodal function is negative, otherwise the
                // nodal function parameters. Method 2 lists the grid file. Any other method lists
                // the network file and the direction given by Sense.
                string details = _def.Method == 0 ? "p = " + _def.Power.ToString(_culture) + (_def.D0 > 0 ? ", d0 = " + _def.D0.ToString(_culture) + " m" + (_def.Radius > 0 ? ", radius " + _def.Radius.ToString(_culture) + " m" : "") : "")
                    : _def.Method == 1 ? (_def.NodalFunction < 0 ? "radius " + _def.Radius.ToString(_culture) + " m" : "nodal function " + _def.NodalFunction + ", nq = " + _def.NQ + ", nw = " + _def.NW)
                    : _def.Method == 2 ? PathText(_def.GridFile) : PathText(_def.NetworkFile) + (_def.Sense == 0 ? ", system 1 -> 2" : ", system 2 -> 1");
                Table(new string[][] { Row("Method", Methods[_def.Method]), Row("Parameters", details) });
            }

            Title("Points");
            List<string[]> summary = new List<string[]> { Row("Points computed", pointsCount.ToString()) };
            // Each warning is an object array whose message is at index 1.
            foreach (object[] w in warnings)
            {
                summary.Add(Row("Warning", Encode((string)w[1])));
            }
            Table(summary.ToArray());
            _html.Append("</body>\n</html>\n");
            File.WriteAllText(reportFile, _html.ToString(), Encoding.UTF8);
        }

        private void Title(string text)
        {
            // The text is not encoded, so callers pass literal headings.
            _html.Append("<p class=\"title2\">" + text + "</p>\n");
        }

        private void Table(string[][] rows)
        {
            _html.Append("<table class=\"list\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n");
            foreach (string[] row in rows)
            {
                // The first cell is a plain cell and every later cell gets the number class,
                // header rows included.
                _html.Append("\t<tr><td>" + string.Join("</td><td class=\"number\">", row) + "</td></tr>\n");
            }
            _html.Append("</table>\n");
        }

        private static string[] Row(string label, string value)
        {
            return new string[] { label, value };
        }

        private string Pair(double[] values, string format)
        {
            return values[0].ToString(format, _culture) + " / " + values[1].ToString(format, _culture);
        }

        private string FileName(object reportExternalData, int index)
        {
            object[] data = reportExternalData as object[];
            // Returns an empty string when the data is not an object array, is too short, or holds
            // null at that index.
            return data != null && data.Length > index && data[index] != null ? PathText(data[index].ToString()) : "";
        }

        private string PathText(string file)
        {
            // A null path stays null here, and Encode turns it into an empty string.
            return Encode(file == null || _fullPaths ? file : Path.GetFileName(file));
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }
    }
}
