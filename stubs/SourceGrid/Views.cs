// Stand-in for the SourceGrid grid library (not served by NuGet): the views that paint a cell
// (plain text, column and row headers, check box, combo box, images).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Font Font { get; set; }
        ContentAlignment TextAlignment { get; set; }
        ContentAlignment ImageAlignment { get; set; }
        bool WordWrap { get; set; }
        void DrawCell(CellContext context, Graphics g, Rectangle bounds);
        Size MeasureContent(CellContext context, Graphics g);
    }

    /// <summary>The look of a cell: colours, font, alignment; paints the background, border and content.</summary>
    public abstract class ViewBase : IView, ICloneable
    {
        protected ViewBase()
        {
            BackColor = Color.White;
            ForeColor = SystemColors.WindowText;
            TextAlignment = ContentAlignment.MiddleLeft;
            ImageAlignment = ContentAlignment.MiddleLeft;
            BorderColor = Color.LightGray;
        }

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public bool WordWrap { get; set; }

        public virtual object Clone() { return MemberwiseClone(); }

        protected Font GetFont(CellContext context) { return Font ?? (context.Grid != null ? context.Grid.Font : Control.DefaultFont); }

        public virtual void DrawCell(CellContext context, Graphics g, Rectangle bounds)
        {
            using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, bounds);
            DrawContent(context, g, Rectangle.Inflate(bounds, -2, -1));
            DrawBorder(context, g, bounds);
        }

        protected virtual void DrawBorder(CellContext context, Graphics g, Rectangle r)
        {
            using (var p = new Pen(BorderColor))
            {
                g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
        }

        protected virtual void DrawContent(CellContext context, Graphics g, Rectangle r)
        {
            Image image = context.Cell == null ? null : context.Cell.Image;
            if (image != null)
            {
                int w = Math.Min(image.Width, r.Height), h = Math.Min(image.Height, r.Height), i = (int)ImageAlignment;
                int x = i % 3 == 0 ? r.Left : i % 3 == 1 ? r.Left + (r.Width - w) / 2 : r.Right - w;
                g.DrawImage(image, new Rectangle(x, r.Top + (r.Height - h) / 2, w, h));
                if (i % 3 == 0) { r.X += w + 2; r.Width -= w + 2; }
            }
            DrawText(context, g, r, context.DisplayText);
        }

        protected void DrawText(CellContext context, Graphics g, Rectangle r, string text)
        {
            if (string.IsNullOrEmpty(text) || r.Width <= 0 || r.Height <= 0) return;
            using (var f = Alignment.ToStringFormat(TextAlignment, WordWrap))
            using (var b = new SolidBrush(ForeColor))
                g.DrawString(text, GetFont(context), b, r, f);
        }

        public virtual Size MeasureContent(CellContext context, Graphics g)
        {
            string text = context.DisplayText;
            Size s = Size.Ceiling(g.MeasureString(string.IsNullOrEmpty(text) ? "X" : text, GetFont(context)));
            return new Size(s.Width + 6, s.Height + 4);
        }
    }

    /// <summary>A plain cell: background, text, light grid lines.</summary>
    public class Cell : ViewBase
    {
        public static readonly Cell Default = new Cell();
    }

    /// <summary>A raised header cell.</summary>
    public abstract class HeaderBase : Cell
    {
        protected HeaderBase()
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
            BorderColor = SystemColors.ControlDark;
        }

        protected override void DrawBorder(CellContext context, Graphics g, Rectangle r)
        {
            using (var light = new Pen(SystemColors.ControlLightLight))
            {
                g.DrawLine(light, r.Left, r.Top, r.Right - 1, r.Top);
                g.DrawLine(light, r.Left, r.Top, r.Left, r.Bottom - 1);
            }
            base.DrawBorder(context, g, r);
        }
    }

    /// <summary>A column header: centred text and the sort arrow of the header's SortStatus.</summary>
    public class ColumnHeader : HeaderBase
    {
        public static readonly new ColumnHeader Default = new ColumnHeader();

        public ColumnHeader() { TextAlignment = ContentAlignment.MiddleCenter; }

        protected override void DrawContent(CellContext context, Graphics g, Rectangle r)
        {
            var header = context.Cell as Cells.ColumnHeader;
            HeaderSortStyle sort = header == null ? HeaderSortStyle.None : header.SortStatus.Style;
            if (sort != HeaderSortStyle.None && r.Width > 16)
            {
                int x = r.Right - 8, y = r.Top + r.Height / 2;
                Point[] arrow = sort == HeaderSortStyle.Ascending
                    ? new[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 3) }
                    : new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) };
                g.FillPolygon(SystemBrushes.ControlDark, arrow);
                r.Width -= 14;
            }
            base.DrawContent(context, g, r);
        }
    }

    public class RowHeader : HeaderBase
    {
        public static readonly new RowHeader Default = new RowHeader();
    }

    /// <summary>A check box glyph for the cell's bool value, with the caption of a check box cell.</summary>
    public class CheckBox : Cell
    {
        public static readonly new CheckBox Default = new CheckBox();

        public CheckBox() { TextAlignment = ContentAlignment.MiddleCenter; }

        protected override void DrawContent(CellContext context, Graphics g, Rectangle r)
        {
            object v = context.Value;
            bool isChecked = v is bool && (bool)v;
            var cell = context.Cell as Cells.CheckBox;
            string caption = cell == null ? null : cell.Caption;
            const int size = 13;
            int x = TextAlignment == ContentAlignment.MiddleLeft || TextAlignment == ContentAlignment.TopLeft || TextAlignment == ContentAlignment.BottomLeft || !string.IsNullOrEmpty(caption)
                ? r.Left : r.Left + (r.Width - size) / 2;
            var box = new Rectangle(x, r.Top + (r.Height - size) / 2, size, size);
            bool editable = context.Cell != null && context.Cell.Editor != null && context.Cell.Editor.EnableEdit;
            ControlPaint.DrawCheckBox(g, box, (isChecked ? ButtonState.Checked : ButtonState.Normal) | (editable ? 0 : ButtonState.Inactive) | ButtonState.Flat);
            if (!string.IsNullOrEmpty(caption))
                DrawText(context, g, new Rectangle(box.Right + 3, r.Top, r.Right - box.Right - 3, r.Height), caption);
        }
    }

    /// <summary>A cell with a drop-down arrow on its right side.</summary>
    public class ComboBox : Cell
    {
        public static readonly new ComboBox Default = new ComboBox();

        protected override void DrawContent(CellContext context, Graphics g, Rectangle r)
        {
            if (r.Width > 20)
            {
                int x = r.Right - 8, y = r.Top + r.Height / 2;
                g.FillPolygon(SystemBrushes.ControlDark, new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) });
                r.Width -= 14;
            }
            base.DrawContent(context, g, r);
        }
    }

    /// <summary>A cell view for cells that show their Image (placed by ImageAlignment).</summary>
    public class MultiImages : Cell
    {
    }
}
