using System.IO;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>HtmlToPdf.exe type input output [left center right], as Transformer.ConvertHtmlDocToPdf runs it.</summary>
    public class HtmlToPdfTests
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "htmltopdf-tests")).FullName;

        /// <summary>Runs the program and returns the text of the PDF it wrote, or null when it wrote none.</summary>
        private string Convert(params string[] args)
        {
            string pdf = Path.Combine(_dir, "out.pdf");
            File.Delete(pdf);
            Programs.Run(Path.Combine(Programs.InstallDir, "bin", "HtmlToPdf.exe"), string.Join(" ", args).Replace("OUT", pdf));
            return File.Exists(pdf) ? Programs.Run("pdftotext", "-layout " + pdf + " -") : null;
        }

        [Fact]
        public void ConvertsAnHtmlFileWithThePageHeaderAndNumbers()
        {
            string html = Path.Combine(_dir, "report.html");
            File.WriteAllText(html, "<html><body><h1>Network adjustment</h1><p>Station A1</p></body></html>");
            string text = Convert("1", html, "OUT", "Project", "Report", "2024-05-01");
            Assert.Matches(@"Project\s+Report\s+2024-05-01", text);
            Assert.Contains("Network adjustment", text);
            Assert.Contains("Page 1 / 1", text);
        }

        [Fact]
        public void ArgumentRules()
        {
            string html = Path.Combine(_dir, "plain.html");
            File.WriteAllText(html, "<html><body><p>Station B2</p></body></html>");
            // Fewer than three arguments, or a missing input file, write nothing.
            Assert.Null(Convert("1", html));
            Assert.Null(Convert("1", Path.Combine(_dir, "missing.html"), "OUT"));
            // The header needs all three parts; a fourth and fifth argument alone are ignored.
            string text = Convert("1", html, "OUT", "Left", "Center");
            Assert.Contains("Station B2", text);
            Assert.DoesNotContain("Left", text);
            // Any other type takes the input as the HTML text itself.
            Assert.Contains("Station C3", Convert("2", "\"<p>Station C3</p>\"", "OUT"));
        }
    }
}
