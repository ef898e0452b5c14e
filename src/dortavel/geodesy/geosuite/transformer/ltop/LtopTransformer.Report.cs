using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class LtopTransformer : Transformer
    {
        /// <summary>
        /// Writes the HTML report of an LTOP run: files, kernel errors of the .prn, parameters,
        /// final coordinates of the result file with their shift from the given coordinates, and the
        /// protocol (.prn) of the kernel.
        /// </summary>
        /// <param name="reportFile">HTML report to write</param>
        /// <param name="wfFile">file beside the .prn of the run (same folder and name)</param>
        /// <param name="measuresFile">the parsed measures file (null if it couldn't be read)</param>
        /// <param name="reportExternalData">object[] { input file, result (.res) file }</param>
        /// <param name="emptyReport">LTOP wrote no result: its errors are fatal</param>
        /// <param name="warns">errors found in the .prn</param>
        /// <param name="filesForPdfTransform">page header of the PDF (none)</param>
        private void WriteReport(string reportFile, string wfFile, ref FileManager measuresFile, object reportExternalData, bool emptyReport, out TransformerWarningEventArgs[] warns, out string[] filesForPdfTransform)
        {
            // Set to null because the report has no PDF page header.
            filesForPdfTransform = null;
            string prnFile = Path.ChangeExtension(wfFile, ".prn");
            // The second element of reportExternalData is the result path; anything other than an
            // object[] with at least two entries throws here.
            string resFile = ((object[])reportExternalData)[1].ToString();
            warns = ReadPrnMainErrors(prnFile, emptyReport);

            // Builds the number formats from the settings, for example 3 coordinate decimals gives
            // "0.000". With 0 decimals the format stays "0", which rounds to whole units.
            string coordF = "0", diffF = "0";
            if (transformer.Properties.Settings.Default.ReportDecimalsCoord > 0) coordF += "." + new string('0', transformer.Properties.Settings.Default.ReportDecimalsCoord);
            if (transformer.Properties.Settings.Default.ReportDecimalsDiffMm > 0) diffF += "." + new string('0', transformer.Properties.Settings.Default.ReportDecimalsDiffMm);

            StringBuilder html = new StringBuilder();
            html.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n<head>\n\t<title>dortavel LTOP</title>\n\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n\t<style type=\"text/css\">\n");
            // A missing or unreadable stylesheet is ignored, and the report is then written
            // without styles.
            try
            {
                html.Append(File.ReadAllText(Path.Combine(Transformer.GetInstallDir(), "report", "dortavel.css")));
            }
            catch (Exception)
            { }
            html.Append("\t</style>\n</head>\n<body>\n");
            string location = Transformer.GetCustomerCompanyLocation(MainForm.LangId, MainForm.LangId);
            // The comma after the location is added only when a location exists, so an empty
            // location does not leave a stray ", " before the date.
            html.Append("<table class=\"list\" width=\"100%\" border=\"0\"><tr><td>" + HtmlEncode(Transformer.GetCustomerCompanyName(MainForm.LangId, MainForm.LangId)) + "</td><td align=\"right\">"
                + HtmlEncode(location + (location != "" ? ", " : "") + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString()) + "</td></tr>\n"
                + "<tr><td>" + HtmlEncode(Text("html_title")) + "</td><td align=\"right\">" + HtmlEncode(Environment.UserName) + "</td></tr></table>\n");
            // Assumes TitleLines has at least two entries.
            html.Append("<p class=\"title1\" align=\"center\">" + HtmlEncode(LtopSettings.OutputSettings.TitleLines[0]) + "<br />" + HtmlEncode(LtopSettings.OutputSettings.TitleLines[1]) + "</p>\n");

            html.Append("<p class=\"title2\">" + HtmlEncode(Text("html_files")) + "</p>\n<table class=\"list\" border=\"1\">\n");
            // The .dat path is derived from the result path by changing its extension. When
            // emptyReport is set, the result file row shows an empty path because no result
            // exists.
            foreach (string[] file in new[] { new[] { "html_filesDat", Path.ChangeExtension(resFile, ".dat") }, new[] { "html_filesKoo", LtopSettings.Datum.CoordinatesFilePath },
                                               new[] { "html_filesMes", LtopSettings.MeasuresFile }, new[] { "html_filesRes", emptyReport ? "" : resFile } })
                html.Append("<tr><td>" + HtmlEncode(Text(file[0])) + "</td><td>" + HtmlEncode(file[1]) + "</td></tr>\n");
            html.Append("</table>\n");

            if (warns.Length > 0)
            {
                html.Append("<p class=\"title2 warning\">" + HtmlEncode(Text("html_warn")) + "</p>\n<ul class=\"warning\">\n");
                foreach (TransformerWarningEventArgs warn in warns)
                    html.Append("<li>" + HtmlEncode(warn.Message) + "</li>\n");
                html.Append("</ul>\n");
            }

            html.Append("<p class=\"title2\">" + HtmlEncode(Text("html_summary")) + "</p>\n<pre>" + HtmlEncode(LtopSettings.ToDetailedString(8, 80, true)) + "</pre>\n");

            if (!emptyReport)
            {
                // If either file can't be read it yields an empty dictionary. A missing result
                // gives no rows, and a missing given set leaves the shift columns blank.
                Dictionary<string, double[]> given = ReadLtopCoordinates(LtopSettings.Datum.CoordinatesFilePath);
                Dictionary<string, double[]> result = ReadLtopCoordinates(resFile);
                // new points of the adjustments the run makes (planimetry [0], altimetry [1])
                List<string> variable = new[] { 0, 1 }.Where(d => LtopSettings.AdjustmentConfiguration.AdjustType[d] != LtopSettings.LtopAdjustment.AdjustmentType.None)
                                                      .SelectMany(d => LtopSettings.Datum.VariablePointsNames[d]).Select(n => n.TrimEnd()).ToList();
                html.Append("<p class=\"title2\">" + HtmlEncode(Text("html_finalCoords")) + "</p>\n<table class=\"list sortierbar\" border=\"1\">\n<tr><th></th><th>" + HtmlEncode(Text("html_type")) + "</th>");
                foreach (string key in new[] { "html_e", "html_n", "html_h", "html_dE", "html_dN", "html_dH" })
                    html.Append("<th>" + HtmlEncode(Text(key)) + "</th>");
                html.Append("</tr>\n");
                foreach (KeyValuePair<string, double[]> point in result)
                {
                    // A point is marked variable when its name is among the new points of an
                    // adjusted component; every other point is marked fixed.
                    html.Append("<tr><td>" + HtmlEncode(point.Key) + "</td><td>" + HtmlEncode(Text(variable.Contains(point.Key) ? "html_variable" : "html_fixed")) + "</td>");
                    for (int i = 0; i < 6; i++)
                    {
                        // Columns 0–2 hold E, N, H of the result. Columns 3–5 hold result minus
                        // given, times 1000 to get millimetres. For example, E 2600000.1234
                        // against a given 2600000.1200 gives 3.4. A point that has no given
                        // coordinates gets NaN, which is shown as an empty cell.
                        double value = (i < 3) ? point.Value[i] : given.ContainsKey(point.Key) ? (point.Value[i - 3] - given[point.Key][i - 3]) * 1000 : double.NaN;
                        html.Append("<td class=\"number\">" + (double.IsNaN(value) ? "" : value.ToString(i < 3 ? coordF : diffF)) + "</td>");
                    }
                    html.Append("</tr>\n");
                }
                html.Append("</table>\n");
            }

            // The .prn is read with the system default encoding, and form feeds are stripped so
            // they do not appear in the HTML.
            if (File.Exists(prnFile))
                html.Append("<p class=\"title2\">" + HtmlEncode(Path.GetFileName(prnFile)) + "</p>\n<pre>" + HtmlEncode(File.ReadAllText(prnFile, Encoding.Default).Replace("\f", "")) + "</pre>\n");
            html.Append("</body>\n</html>\n");
            // The encoding is written without a byte order mark, matching the utf-8 meta tag in
            // the header.
            File.WriteAllText(reportFile, html.ToString(), new UTF8Encoding(false));
        }

        private static string Text(string key)
        {
            // Looks up a label in the current interface language.
            return MainForm.LangResx.GetString(key, MainForm.LangCulture);
        }

        /// <summary>
        /// Points (name -> E, N, H) of an LTOP coordinates file, read in the format its header names
        /// ($$PK: LTOP_PK); empty if it can't be read.
        /// </summary>
        private Dictionary<string, double[]> ReadLtopCoordinates(string file)
        {
            Dictionary<string, double[]> points = new Dictionary<string, double[]>();
            try
            {
                FileFormat format = new FileFormat();
                // The template name comes from characters 2–3 of the first line, so "$$PK" selects
                // "LTOP_PK". An empty file or a first line shorter than 4 characters throws here,
                // and the method then returns an empty dictionary.
                format.ReadFromTemplate(Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), "LTOP_" + File.ReadLines(file).First().Substring(2, 2), MainForm.LangCulture);
                FileManager fileMan = new FileManager(ref format, CultureInfo.CurrentCulture.NumberFormat);
                fileMan.ReadFile(file, MainForm.LangCulture);
                // Only lines of type "coordinate" are used. If a name appears twice, the later
                // line overwrites the earlier one.
                for (int i = 0; i < fileMan.GetLinesCount(); i++)
                    if (fileMan.GetLineType(i) == "coordinate")
                        points[GetName(ref fileMan, i)] = new[] { "East", "North", "Height" }.Select(a => ToDouble(fileMan.GetAttribute(i, a))).ToArray();
            }
            catch (Exception ex)
            {
                // Any failure is reported as a warning. Points already read before the failure are
                // still returned.
                Output.WriteWarning(true, ex.Message, ex.StackTrace);
            }
            return points;
        }

        private static double ToDouble(object value)
        {
            double result;
            // Parses with the current culture, the same number format the FileManager was given.
            // Null or unparsable text becomes NaN, which the report shows as an empty cell.
            return (value != null && double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result)) ? result : double.NaN;
        }
    }
}
