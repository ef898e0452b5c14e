/*
 * Converts HTML to an A4 portrait PDF with NReco's HtmlToPdfConverter, driven only by command-line
 * arguments: a type flag, input, output, and optionally three header cells. A template read from
 * report/pdfhead.html wraps both the header and footer content at its {CONTENT} marker. Every
 * exception is swallowed, so failures report nothing.
 */
using System;
using System.Reflection;
using System.IO;

namespace dortavel.geodesy.fileeditor.SpecialParsers
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // With fewer than three arguments the program does nothing.
            if (args.Length >= 3)
            {
                String type = args[0];
                String input = args[1];
                String output = args[2];
                String[] headers = null;
                // Fallback template is only the marker, so without the file the content is used
                // unwrapped.
                String head = @"{CONTENT}";
                // A header needs all of args 3 to 5; with four or five arguments no page header is
                // set.
                if (args.Length >= 6)
                    headers = new String[3] { args[3], args[4], args[5] };
                try
                {
                    // The template sits beside the executable's directory, e.g. an exe in /app/bin
                    // reads /app/report/pdfhead.html; a failed read keeps the fallback.
                    head = System.IO.File.ReadAllText(Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).FullName, "report" + Path.DirectorySeparatorChar + "pdfhead.html"));
                }
                catch (Exception) { }
                try
                {
                    if (type.Equals("1") && !System.IO.File.Exists(input))
                        throw new FileNotFoundException();
                    var htmlToPdf = new NReco.PdfGenerator.HtmlToPdfConverter();
                    htmlToPdf.Orientation = NReco.PdfGenerator.PageOrientation.Portrait;
                    htmlToPdf.Size = NReco.PdfGenerator.PageSize.A4;
                    htmlToPdf.Margins.Left = 20;
                    htmlToPdf.Margins.Right = 20;
                    htmlToPdf.Margins.Top = 20;
                    htmlToPdf.Margins.Bottom = 20;
                    htmlToPdf.TempFilesPath = Path.GetTempPath();
                    htmlToPdf.Quiet = true;
                    if (headers != null)
                        htmlToPdf.PageHeaderHtml = (head).Replace("{CONTENT}", @"<table border=0 width=100%><tr><td align=left width=33%>" + headers[0] + "</td><td align=center><b>" + headers[1] + "</b></td><td width=33% align=right>" + headers[2] + "</td></tr><tr><td colspan=3>&nbsp;</td></tr></table>");
                    // The converter fills the page and topage spans with the current page and
                    // total page count.
                    htmlToPdf.PageFooterHtml = (head).Replace("{CONTENT}", "<div align=\"center\">Page <span class=\"page\"></span> / <span class=\"topage\"></span></div>");
                    // Type "1" converts the HTML file named by input, any other type the HTML text given as input.
                    if (type.Equals("1"))
                        htmlToPdf.GeneratePdfFromFile(input, "", output);
                    else
                        htmlToPdf.GeneratePdf(input, "", output);
                }
                catch (Exception) { }
            }
        }
    }
}
