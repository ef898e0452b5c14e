// Stand-in for NReco.PdfGenerator (not served by NuGet), with the members that the HTML-to-PDF program calls. It runs
// wkhtmltopdf, the program NReco wraps (Debian's package). Debian's build ignores --header-html and --footer-html, so
// the page header and footer are rendered by wkhtmltopdf as bands of the margins' size, one per page, with the
// "page" and "topage" elements filled, and stamped onto the pages with the served PDFsharp.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace NReco.PdfGenerator
{
    public enum PageOrientation
    {
        Portrait
    }

    public enum PageSize
    {
        A4
    }

    /// <summary>Page margins in millimetres.</summary>
    public class PageMargins
    {
        public float? Top { get; set; }

        public float? Bottom { get; set; }

        public float? Left { get; set; }

        public float? Right { get; set; }
    }

    public class HtmlToPdfConverter
    {
        private const double PageWidthMm = 210;

        public PageOrientation Orientation { get; set; }

        public PageSize Size { get; set; }

        public PageMargins Margins { get; set; } = new PageMargins();

        public string TempFilesPath { get; set; }

        public bool Quiet { get; set; }

        /// <summary>HTML shown at the top of every page, in the top margin.</summary>
        public string PageHeaderHtml { get; set; }

        /// <summary>HTML shown at the bottom of every page, in the bottom margin.</summary>
        public string PageFooterHtml { get; set; }

        /// <summary>Writes the PDF of an HTML text to a file (a cover page is not supported).</summary>
        public void GeneratePdf(string htmlContent, string coverHtml, string outputPdfFilePath)
        {
            string input = WriteTempFile(htmlContent);
            try
            {
                GeneratePdfFromFile(input, coverHtml, outputPdfFilePath);
            }
            finally
            {
                File.Delete(input);
            }
        }

        /// <summary>
        /// Writes the PDF of an HTML file or URL to a file. A cover page is not supported: Debian's wkhtmltopdf
        /// renders only one document.
        /// </summary>
        public void GeneratePdfFromFile(string htmlFilePath, string coverHtml, string outputPdfFilePath)
        {
            if (!string.IsNullOrEmpty(coverHtml))
                throw new NotSupportedException("cover page");
            RunWkHtmlToPdf(new List<string> { "-s", Size.ToString(), "-O", Orientation.ToString(),
                "-T", Mm(Margins.Top), "-B", Mm(Margins.Bottom), "-L", Mm(Margins.Left), "-R", Mm(Margins.Right),
                htmlFilePath, outputPdfFilePath });
            if (!string.IsNullOrEmpty(PageHeaderHtml) || !string.IsNullOrEmpty(PageFooterHtml))
                StampHeaderAndFooter(outputPdfFilePath);
        }

        private void StampHeaderAndFooter(string pdfFile)
        {
            var temps = new List<string>();
            try
            {
                using (PdfDocument document = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Modify))
                using (XPdfForm header = RenderBands(PageHeaderHtml, Margins.Top, document.PageCount, temps))
                using (XPdfForm footer = RenderBands(PageFooterHtml, Margins.Bottom, document.PageCount, temps))
                {
                    for (int i = 0; i < document.PageCount; i++)
                    {
                        PdfPage page = document.Pages[i];
                        using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                        {
                            if (header != null && i < header.PageCount)
                            {
                                header.PageNumber = i + 1;
                                gfx.DrawImage(header, 0, 0);
                            }
                            if (footer != null && i < footer.PageCount)
                            {
                                footer.PageNumber = i + 1;
                                gfx.DrawImage(footer, 0, page.Height.Point - footer.PointHeight);
                            }
                        }
                    }
                    document.Save(pdfFile);
                }
            }
            finally
            {
                temps.ForEach(File.Delete);
            }
        }

        /// <summary>
        /// One page of the margin's height per page of the document, in one HTML document, each with its "page" and
        /// "topage" elements filled.
        /// </summary>
        private XPdfForm RenderBands(string html, float? heightMm, int pages, List<string> temps)
        {
            if (string.IsNullOrEmpty(html) || (heightMm ?? 0) <= 0)
                return null;
            Match parts = Regex.Match(html, "^(.*<body[^>]*>)(.*)(</body>.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            string content = parts.Success ? parts.Groups[2].Value : html;
            var bands = new StringBuilder(parts.Success ? parts.Groups[1].Value : "");
            for (int page = 1; page <= pages; page++)
                bands.Append("<div style=\"height:" + Mm(heightMm * 0.6f) + ";overflow:hidden;page-break-after:always\">")
                    .Append(Regex.Replace(content, "<[^>]*class=\"(page|topage)\"[^>]*>",
                        m => m.Value + (m.Groups[1].Value == "page" ? page : pages)))
                    .Append("</div>");
            bands.Append(parts.Success ? parts.Groups[3].Value : "");
            temps.Add(WriteTempFile(bands.ToString()));
            temps.Add(Path.Combine(TempDir(), Guid.NewGuid().ToString("N") + ".pdf"));
            RunWkHtmlToPdf(new List<string> { "--page-width", Mm(PageWidthMm), "--page-height", Mm(heightMm),
                "-T", Mm(heightMm / 4), "-B", "0", "-L", Mm(Margins.Left), "-R", Mm(Margins.Right), "--no-background",
                temps[temps.Count - 2], temps[temps.Count - 1] });
            return XPdfForm.FromFile(temps[temps.Count - 1]);
        }

        private void RunWkHtmlToPdf(List<string> args)
        {
            if (Quiet)
                args.Insert(0, "-q");
            var startInfo = new ProcessStartInfo("wkhtmltopdf", string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(startInfo))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (!File.Exists(args[args.Count - 1]))
                    throw new Exception("wkhtmltopdf exited with code " + process.ExitCode + ": " + errors);
            }
        }

        private string WriteTempFile(string html)
        {
            string file = Path.Combine(TempDir(), Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(file, html, Encoding.UTF8);
            return file;
        }

        private string TempDir()
        {
            return string.IsNullOrEmpty(TempFilesPath) ? Path.GetTempPath() : TempFilesPath;
        }

        private static string Mm(double? value)
        {
            return (value ?? 10).ToString(CultureInfo.InvariantCulture) + "mm";
        }
    }
}
