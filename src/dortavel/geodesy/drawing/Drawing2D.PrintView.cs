/*
 * Renders the drawing off-screen into a bitmap for printing. PrintView sets up the page, then
 * paints the background, the optional north arrow and the entities in that order, so later layers
 * cover earlier ones. DrawNorthArrow picks a corner in screen pixels and maps it through real
 * coordinates into the scaled coordinates the graphics draws in.
 */
namespace dortavel.geodesy.drawing {
    #region Using statements

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms; 
    #endregion

    public partial class Drawing2D : UserControl {
        Bitmap PrintView(Size drawingSize, float resolution, float scale, PointD ptLowerLeft, PointD ptUpperRight, int northPosition, bool printWmts) {
            // The caller receives and owns the bitmap.
            Bitmap bitmap = new Bitmap(drawingSize.Width, drawingSize.Height);
            bitmap.SetResolution(resolution, resolution);

            using (Graphics g = Graphics.FromImage(bitmap)) {

                // The page setup must come before any drawing, because every later call draws
                // through the drawing transform.
                SetGraphicsPage(g, drawingSize);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                PrintBackground(g, ptLowerLeft, ptUpperRight, scale, printWmts);
                // Any negative position, such as -1, leaves the arrow out.
                if (northPosition > -1) DrawNorthArrow(g, northPosition);
                DrawEntities(ptLowerLeft, ptUpperRight, g, false);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws the north arrow in a corner of the view: 0 keeps the top-left corner, 1 top-right,
        /// 2 bottom-left, 3 bottom-right, and any other value falls back to top-left. The graphics
        /// must carry the drawing transform.
        /// </summary>
        void DrawNorthArrow(Graphics g, int northPosition) {
            Color northColor = Properties.Settings.Default.NorthColor;
            Pen normalPen = new Pen(northColor, (float)pixelsToReal(60, g));
            // Any exception while drawing the arrow is discarded, so the rest of the print still
            // goes ahead.
            try {
                int arrowSize = 60;
                int horizontalOffset = 8;
                int verticalOffset = 30;
                // verticalOffset serves as both corner margins; horizontalOffset only slants the
                // arrow's side.
                Point northPoint = new Point(verticalOffset, verticalOffset);
                switch (northPosition) {
                    case 1:
                        {
                            northPoint.X = picDraw.Width - verticalOffset;
                            break;
                        }
                    case 2:
                        {
                            // Corners are measured on picDraw's size, not the bitmap's: with a
                            // height of 500, Y = 500 - 30 - 60 - 10 = 400, leaving room for the
                            // arrow plus 10 pixels.
                            northPoint.Y = picDraw.Height - verticalOffset - arrowSize - 10;
                            break;
                        }
                    case 3:
                        {
                            northPoint.X = picDraw.Width - verticalOffset;
                            northPoint.Y = picDraw.Height - verticalOffset - arrowSize - 10;
                            break;
                        }

                }
                PointF p0 = coordsRealToScaled(coordsScreenToReal(northPoint.X, northPoint.Y));
                // p1 lies 8 pixels left of and 60 pixels below the tip.
                PointF p1 = coordsRealToScaled(coordsScreenToReal(northPoint.X - horizontalOffset, northPoint.Y + arrowSize));
                float height = p1.Y - p0.Y;
                float width = p0.X - p1.X;
                // A width or height at or below 0.001 in scaled units means the arrow would
                // collapse, so nothing is drawn.
                if (width > 0.001 && height > 0.001) {
                    g.DrawPolygon(normalPen, new PointF[]
                        {
                            p0,
                            p1,
                            new PointF(p0.X, p1.Y-width),
                            new PointF(p0.X+width,p1.Y),
                            p0,
                            p1,
                        });
                    Font northFont = new Font(FontFamily.GenericSansSerif, (float)pixelsToReal(14 * 25.4f, g), FontStyle.Bold);
                    StringFormat drawFormat = new StringFormat();
                    drawFormat.Alignment = StringAlignment.Center;
                    drawFormat.LineAlignment = StringAlignment.Near;
                    // "N" is centred on the tip's X and hangs from the arrow's base line.
                    g.DrawString("N", northFont, new SolidBrush(Properties.Settings.Default.NorthColor), p0.X, p1.Y, drawFormat);
                }
            } catch (Exception) {
            }
        }
    }
}
