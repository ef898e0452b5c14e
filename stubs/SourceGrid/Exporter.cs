// Stand-in for the SourceGrid grid library (not served by NuGet): cell data for the clipboard
// (tab separated text) and the export of a grid as an HTML table.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace SourceGrid
{
    public enum CutMode { None, CopyAll }

    /// <summary>A block of cell values: SourceValues[row, column] over SourceRange.</summary>
    public class RangeData
    {
        public Range SourceRange { get; private set; }
        public object[,] SourceValues { get; private set; }
        public CutMode CutMode { get; private set; }

        /// <summary>The display texts of the range's cells.</summary>
        public static RangeData LoadData(GridVirtual grid, Range range, CutMode cutMode)
        {
            var data = new RangeData { SourceRange = range, CutMode = cutMode, SourceValues = new object[range.RowsCount, range.ColumnsCount] };
            for (int r = 0; r < range.RowsCount; r++)
                for (int c = 0; c < range.ColumnsCount; c++)
                {
                    var cell = grid.GetCell(new Position(range.Start.Row + r, range.Start.Column + c));
                    data.SourceValues[r, c] = cell == null ? "" : cell.DisplayText;
                }
            return data;
        }

        /// <summary>The clipboard's text as a table (rows by line, columns by tab), or null when it holds no text.</summary>
        public static RangeData ClipboardGetData()
        {
            string text;
            try { text = Clipboard.ContainsText() ? Clipboard.GetText() : null; }
            catch (Exception) { return null; }
            if (string.IsNullOrEmpty(text)) return null;
            string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            int cols = 1;
            foreach (string l in lines) cols = Math.Max(cols, l.Split('\t').Length);
            var data = new RangeData { SourceRange = new Range(0, 0, lines.Length - 1, cols - 1), CutMode = CutMode.CopyAll, SourceValues = new object[lines.Length, cols] };
            for (int r = 0; r < lines.Length; r++)
            {
                string[] parts = lines[r].Split('\t');
                for (int c = 0; c < cols; c++) data.SourceValues[r, c] = c < parts.Length ? parts[c] : "";
            }
            return data;
        }

        /// <summary>Puts the range's display texts on the clipboard as tab separated text.</summary>
        public static void ClipboardSetData(GridVirtual grid, Range range)
        {
            if (range.IsEmpty()) return;
            RangeData data = LoadData(grid, range, CutMode.CopyAll);
            var sb = new StringBuilder();
            for (int r = 0; r < range.RowsCount; r++)
            {
                if (r > 0) sb.Append("\r\n");
                for (int c = 0; c < range.ColumnsCount; c++)
                {
                    if (c > 0) sb.Append('\t');
                    sb.Append(data.SourceValues[r, c]);
                }
            }
            Clipboard.SetText(sb.ToString());
        }
    }
}

namespace SourceGrid.Exporter
{
    [Flags]
    public enum ExportHTMLMode { None = 0, BaseHtml = 1, GridAllBorder = 2, GridExportAllView = 4 }

    /// <summary>Writes a grid as an HTML table: one row per shown row, spans, colours, alignment and fonts.</summary>
    public class HTML
    {
        private readonly ExportHTMLMode _mode;
        private readonly Stream _stream;

        /// <param name="imagesPath">Folder for cell images (images are not exported when null).</param>
        /// <param name="imagesUrl">The URL of that folder from the HTML file.</param>
        public HTML(ExportHTMLMode mode, string imagesPath, string imagesUrl, Stream stream)
        {
            // imagesPath and imagesUrl are ignored in this stub, so no cell image is ever written,
            // unlike SourceGrid's HTML exporter, which saves cell images to that folder and links
            // them from the table.
            _mode = mode;
            _stream = stream;
        }

        public void Export(GridVirtual grid)
        {
            var w = new StreamWriter(_stream, new UTF8Encoding(false));
            bool full = (_mode & ExportHTMLMode.BaseHtml) != 0;
            if (full) w.WriteLine("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>");
            w.WriteLine((_mode & ExportHTMLMode.GridAllBorder) != 0 ? "<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\">" : "<table cellspacing=\"0\" cellpadding=\"2\">");
            for (int r = 0; r < grid.RowsCount; r++)
            {
                if (!grid.Rows[r].Visible || grid.Rows[r].Height == 0) continue;
                w.Write("<tr>");
                for (int c = 0; c < grid.ColumnsCount; c++)
                {
                    if (!grid.Columns[c].Visible) continue;
                    var cell = grid.GetCell(new Position(r, c));
                    if (cell == null)
                    {
                        if (grid.SpanOwner(new Position(r, c)) == new Position(r, c)) w.Write("<td></td>");
                        continue;
                    }
                    WriteCell(w, grid, cell, r, c);
                }
                w.WriteLine("</tr>");
            }
            w.WriteLine("</table>");
            if (full) w.WriteLine("</body></html>");
            w.Flush();
        }

        private static string Html(Color c) { return ColorTranslator.ToHtml(Color.FromArgb(c.R, c.G, c.B)); }

        private static void WriteCell(StreamWriter w, GridVirtual grid, Cells.ICell cell, int row, int column)
        {
            int span = 0;
            for (int c = column; c < Math.Min(grid.ColumnsCount, column + cell.ColumnSpan); c++) if (grid.Columns[c].Visible) span++;
            var view = cell.View;
            bool header = view is Cells.Views.HeaderBase;
            var style = new StringBuilder();
            style.Append("background-color:").Append(Html(view.BackColor)).Append(";");
            style.Append("color:").Append(Html(view.ForeColor)).Append(";");
            string align = view.TextAlignment.ToString();
            style.Append("text-align:").Append(align.EndsWith("Left") ? "left" : align.EndsWith("Right") ? "right" : "center").Append(";");
            if (view.Font != null && view.Font.Bold) style.Append("font-weight:bold;");
            if (view.Font != null && view.Font.Italic) style.Append("font-style:italic;");
            string tag = header ? "th" : "td";
            w.Write("<" + tag + (span > 1 ? " colspan=\"" + span + "\"" : "") + " style=\"" + style + "\">");
            string text = cell is Cells.CheckBox ? (((Cells.CheckBox)cell).Checked == true ? "&#x2611;" : "&#x2610;") : WebUtility.HtmlEncode(cell.DisplayText);
            w.Write(text.Length == 0 ? "&nbsp;" : text);
            w.Write("</" + tag + ">");
        }
    }
}
