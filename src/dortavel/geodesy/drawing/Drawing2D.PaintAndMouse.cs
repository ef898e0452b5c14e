/*
 * Draws the highlighted selection, a rubber-band rectangle, a measuring polyline and a query or
 * search marker on picDraw, and turns mouse, wheel and key input into selecting, panning, zooming,
 * measuring and WMTS queries. Coordinates pass through three spaces: real map coordinates, scaled
 * coordinates (real minus ptFalseXY, with Y mirrored about ptOrigin.Y, as in coordsRealToScaled)
 * and device pixels. SetGraphicsWorld puts the scaled-to-pixel transform on a Graphics before any
 * drawing or conversion. The mouse handlers share mouseMode, ptTemp, ptCursor, ptMouseDown and
 * ptTranslation: MouseMove updates ptCursor, MouseDown copies it and seeds ptTemp, later moves
 * drag the last point of ptTemp, and MouseUp, double-click, right-click or Escape use ptTemp and
 * clear it. Every conversion reads ptOrigin and ptFalseXY, so both must be current before painting
 * or hit-testing.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Diagnostics; // Zeiterfassung

using System.Web.Script.Serialization;   // serialize individual objects



using System.Reflection;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.drawing
    {
    public partial class Drawing2D : UserControl
    {
        /// <summary>
        /// Draws only the DrawPoint entries of a list of SearchResult items, on a Graphics that
        /// already carries the world transform. A point is drawn only if its layer exists, is
        /// visible and its filter accepts the point with the layer translation. Sizes go through
        /// pixelsToReal, which scales inversely with scale, so markers and labels keep the same
        /// screen size at every zoom level. The Hidden style computes sizes but draws nothing.
        /// </summary>
        private void DrawEntities(ArrayList entities, Graphics g, DrawStyle style)
        {
            // The guard reads oSelection rather than the entities argument, so no entity is drawn
            // while the selection is empty, whatever list is passed.
            if (oSelection.Count > 0)
            {
                Color drawColor = picDraw.BackColor;
                Color labelColor = picDraw.BackColor;

                PointD lowerLeft = new PointD();
                PointD upperRight = new PointD();

                // The extents are filled here but not used by the drawing below.
                GetCurrentMapExtents(ref lowerLeft, ref upperRight);
                foreach (SearchResult sr in entities)
                {
                    // The exact type is compared, so subclasses of DrawPoint are skipped.
                    if (sr.entity.GetType() == typeof(DrawPoint))
                    {
                        Layer layer = GetLayer((string)sr.layer);
                        if (layer != null && layer.IsVisible())
                        {
                            DrawPoint pt = (DrawPoint)sr.entity;
                            PointD translation = layer.GetTranslation();
                            if (pt.CheckFilter(layer.GetFilter(), translation))
                            {
                                // Worked example: a layer draw width of 1 gives 3, and
                                // pixelsToReal(150) is 150/25.4, or about 5.9 device pixels, as
                                // the circle diameter. Under SetGraphicsWorld, pixelsToReal(p)
                                // equals p/25.4 device pixels.
                                float width = 2 + Convert.ToSingle(layer.GetStyle().GetDrawWidth());
                                float draw_width = (float)pixelsToReal(width * 50, g);
                                Font labelFont = layer.GetStyle().GetLabelFont();
                                // The label size is multiplied by 25.4 so that pixelsToReal
                                // cancels the factor. This makes a world-space font whose screen
                                // size does not depend on the zoom level. The font is disposed at
                                // the end of this block.
                                Font worldFont = new Font(labelFont.FontFamily, (float)pixelsToReal(labelFont.Size * 25.4f, g), labelFont.Style);

                                // A style other than Normal or Highlighted keeps the background
                                // colour set above.
                                if (style == DrawStyle.Normal)
                                {
                                    drawColor = layer.GetStyle().GetDrawColor();
                                    labelColor = layer.GetStyle().GetLabelColor();
                                }
                                else if (style == DrawStyle.Highlighted)
                                {
                                    drawColor = layer.GetStyle().GetDrawHighlightColor();
                                    labelColor = layer.GetStyle().GetLabelHighlightColor();
                                }

                                if (style != DrawStyle.Hidden)
                                {
                                    // Adds the layer translation to the point before the
                                    // false-origin shift and the Y mirror.
                                    PointF ptScaled = coordsRealToScaled(pt, translation);
                                    try
                                    {
                                        // The ellipse is centred on the point by moving half the
                                        // diameter left and up. Any drawing exception is swallowed
                                        // so one bad point does not stop the loop.
                                        g.DrawEllipse(new Pen(drawColor, (float)pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g)), (float)ptScaled.X - draw_width / 2, (float)ptScaled.Y - draw_width / 2, draw_width, draw_width);
                                    }
                                    catch (Exception) { }

                                    if (layer.IsLabelVisible())
                                    {
                                        try
                                        {
                                            // A null label text means the point has no value for
                                            // this label content, and nothing is drawn for it.
                                            string labelText = pt.GetLabelValue(layer.GetStyle().GetLabelContent());
                                            if (labelText != null)
                                            {
                                                StringFormat strFormat = new StringFormat();
                                                // Near/Far alignment puts the text's bottom-left at
                                                // the anchor, which is the circle's upper-right
                                                // corner, so the label sits above and to the right
                                                // of the marker.
                                                strFormat.Alignment = StringAlignment.Near;
                                                strFormat.LineAlignment = StringAlignment.Far;
                                                g.DrawString(labelText,
                                                    worldFont,
                                                    new SolidBrush(labelColor),
                                                    (float)ptScaled.X + draw_width / 2,
                                                    (float)ptScaled.Y - draw_width / 2,
                                                    strFormat
                                                    );
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                                worldFont.Dispose();
                            }
                        }
                    }
                }
            }
        }

        // Fixes the "Parameter is not valid" problem sent by Graphics.DrawImage()
        // after called within an Excepetion handler.
        // Apparently the Bitmap object enters some kind of error state after running
        // through an exception.
        // http://stackoverflow.com/questions/1130302/gdi-parameter-is-not-valid
        internal void ResetExceptionState(Control control)
        {
            // Calls the non-public Control.SetState through reflection with this flag and false.
            // If the member is not found at run time, InvokeMember throws.
            typeof(Control).InvokeMember(
                "SetState",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                null,
                control,
                new object[] { 0x400000, false }
                );
        }

        /// <summary>
        /// Each drawing branch below needs one of the four conditions tested first, so
        /// SetGraphicsWorld is in place whenever something is drawn. The layers run in this order:
        /// selection highlight, then the rectangle or measurement, then the query/search marker on
        /// top.
        /// </summary>
        private void picDraw_Paint(object sender, PaintEventArgs e)
        {
            // set world graphics
            if ((oSelection.Count > 0) || (ptTemp.Count > 1) || (ptWmtsQuery != null) || (ptSearch != null))
            {
                // After this call every coordinate passed to the Graphics must be a scaled value
                // from coordsRealToScaled, not a real map coordinate.
                SetGraphicsWorld(e.Graphics);
            }

            // draw
            DrawEntities(oSelection, e.Graphics, DrawStyle.Highlighted);

            // draw temporary selection rectangle
            if ((mouseMode == MouseMode.Normal) || (mouseMode == MouseMode.ZoomIn))
            {
                // MouseDown always seeds two points in these modes. The rectangle is drawn from
                // the two opposite corners, so it does not matter which corner is which.
                if (ptTemp.Count == 2)
                {
                    Pen pen = new Pen(Color.Red, (float)pixelsToReal(1, e.Graphics));
                    PointF pt1 = coordsRealToScaled(ptTemp[0]);
                    PointF pt2 = coordsRealToScaled(ptTemp[1]);
                    e.Graphics.DrawLine(pen, pt1.X, pt1.Y, pt1.X, pt2.Y);
                    e.Graphics.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt1.Y);
                    e.Graphics.DrawLine(pen, pt2.X, pt1.Y, pt2.X, pt2.Y);
                    e.Graphics.DrawLine(pen, pt1.X, pt2.Y, pt2.X, pt2.Y);
                    pen.Dispose();
                }
            }
            else if (mouseMode == MouseMode.Measure)
            {
                if (ptTemp.Count >= 2)
                {
                    // The arrow cap is 5 wide and 10 high, filled, and in units of the 4-pixel
                    // pen's width.
                    AdjustableArrowCap bigArrow = new AdjustableArrowCap(5, 10, true);
                    Pen pen = new Pen(Color.Red, (float)pixelsToReal(2, e.Graphics));
                    Pen pen2 = new Pen(Color.Red, (float)pixelsToReal(4, e.Graphics));
                    pen2.CustomEndCap = bigArrow;
                    // With one segment the cap goes at both ends. With more segments only the
                    // outer ends of the first and last segments get arrows.
                    if (ptTemp.Count <= 2) pen2.CustomStartCap = bigArrow;

                    double dSum = 0;
                    for (int i = 0; i < ptTemp.Count - 1; i++)
                    {
                        // Lengths are summed from real coordinates, not screen values. Example:
                        // (0,0), (3,4), (3,10) gives 5 + 6, shown as "11.00". The text is
                        // rewritten on every pass and holds the full total after the loop.
                        dSum += Math.Sqrt(Math.Pow(ptTemp[i + 1].Y - ptTemp[i].Y, 2) + Math.Pow(ptTemp[i + 1].X - ptTemp[i].X, 2));
                        txtMeasure.Text = dSum.ToString("0.00");
                        PointF pt1 = coordsRealToScaled(ptTemp[i]);
                        PointF pt2 = coordsRealToScaled(ptTemp[i + 1]);
                        // The first segment is drawn backwards so that its end cap lands on the
                        // first point. The last segment ends on the last point, so each end of the
                        // polyline carries an arrow.
                        if (i == 0) e.Graphics.DrawLine(pen2, pt2.X, pt2.Y, pt1.X, pt1.Y);
                        else if (i == ptTemp.Count - 2) e.Graphics.DrawLine(pen2, pt1.X, pt1.Y, pt2.X, pt2.Y);
                        else e.Graphics.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
                    }
                    pen.Dispose();
                    pen2.Dispose();
                }
                else if (ptTemp.Count == 1)
                {
                    // A single point means measuring has started but no distance exists yet.
                    txtMeasure.Text = "0.00";
                }
                else
                {
                    txtMeasure.Text = "";
                }
            }

            // A marker is drawn when a WMTS query point exists and the web window is visible, or
            // when a search point exists, the search window exists and the search button is
            // checked.
            if ((ptWmtsQuery != null && wmtsWebWindow != null && wmtsWebWindow.Visible) ||
                (ptSearch != null && _searchWindow != null && btnSearch.Checked))
            {
                float iWidth = 3;
                float iDiameter = 6 + Convert.ToSingle(iWidth);
                // The diameter is pixelsToReal(9 * 50), or about 17.7 device pixels, whatever the
                // zoom.
                float pWidth = (float)pixelsToReal(iDiameter * 50, e.Graphics);
                PointF factScreen = new PointF();
                // ptSearch takes precedence over ptWmtsQuery whenever both are set, whichever
                // condition above selected the branch.
                if (ptSearch != null)
                {
                    factScreen = coordsRealToScaled(ptSearch);
                }
                else if (ptWmtsQuery != null)
                {
                    factScreen = coordsRealToScaled(ptWmtsQuery);
                }
                try
                {
                    e.Graphics.FillEllipse(new SolidBrush(Color.Yellow), (float)factScreen.X - pWidth / 2, (float)factScreen.Y - pWidth / 2, pWidth, pWidth);
                    e.Graphics.DrawEllipse(new Pen(Color.DarkOrange, (float)pixelsToReal((float)iWidth * 20, e.Graphics)), (float)factScreen.X - pWidth / 2, (float)factScreen.Y - pWidth / 2, pWidth, pWidth);
                }
                catch (Exception) { }
            }
        }

        //----------------

        private void SetGraphicsWorld(Graphics g)
        {
            // The scale is multiplied by 1000, so one world unit maps to scale*1000 millimetres on
            // the device, given in pixels (Mono's GDI+ places text wrongly with a millimetre page
            // unit). This matches the factors of 0.001 used in pixelsToReal and realToPixels.
            g.PageUnit = GraphicsUnit.Pixel;
            // Worked example: scale 0.001 at 96 dpi gives 1 * 96 / 25.4, about 3.78 pixels per
            // scaled unit. ScaleTransform comes before TranslateTransform and prepends by default,
            // so the translation below is given in scaled units.
            g.ScaleTransform(scale * 1000 * g.DpiX / 25.4f, scale * 1000 * g.DpiY / 25.4f);
            PointF[] graphicsPoint = new PointF[1];
            graphicsPoint[0].X = picDraw.Width / (scale * 1000) / 2;
            // Example: a control 800 pixels wide at scale 0.001 gives 400 here, and about 105.8
            // scaled units after the conversion below.
            graphicsPoint[0].Y = picDraw.Height / (scale * 1000) / 2;
            // This converts half the control size into millimetres to find the centre. The origin
            // (less the false origin) is then shifted onto that centre, so ptOrigin appears in the
            // middle of the view.
            graphicsPoint[0] = new PointF(graphicsPoint[0].X * 25.4f / g.DpiX, graphicsPoint[0].Y * 25.4f / g.DpiY);
            // Subtracting (ptOrigin - ptFalseXY) moves the origin's scaled position to the middle.
            // This is the same offset that coordsRealToScaled gives the origin on both axes.
            graphicsPoint[0].X -= Convert.ToSingle(ptOrigin.X - ptFalseXY.X);
            graphicsPoint[0].Y -= Convert.ToSingle(ptOrigin.Y - ptFalseXY.Y);
            g.TranslateTransform(graphicsPoint[0].X, graphicsPoint[0].Y);
        }

        /// <summary>
        /// Works the same as SetGraphicsWorld, but centres the origin within drawingSize instead of
        /// within the control, for output whose size differs from picDraw.
        /// </summary>
        private void SetGraphicsPage(Graphics g, Size drawingSize)
        {
            g.PageUnit = GraphicsUnit.Pixel;
            g.ScaleTransform(scale * 1000 * g.DpiX / 25.4f, scale * 1000 * g.DpiY / 25.4f);
            PointF[] graphicsPoint = new PointF[1];
            graphicsPoint[0].X = (float)drawingSize.Width / (scale * 1000) / 2;
            graphicsPoint[0].Y = (float)drawingSize.Height / (scale * 1000) / 2;   // collage page dimensions
            graphicsPoint[0] = new PointF(graphicsPoint[0].X * 25.4f / g.DpiX, graphicsPoint[0].Y * 25.4f / g.DpiY);
            graphicsPoint[0].X -= Convert.ToSingle(ptOrigin.X - ptFalseXY.X);
            graphicsPoint[0].Y -= Convert.ToSingle(ptOrigin.Y - ptFalseXY.Y);
            g.TranslateTransform(graphicsPoint[0].X, graphicsPoint[0].Y);
        }

        /// <summary>
        /// Sets ptFalseXY to ptOrigin rounded down to a multiple of a power of ten two orders
        /// larger than the visible width or height. Subtracting it before each float conversion
        /// keeps the converted values small. Example: a visible width of 211.7 gives floor(log10) =
        /// 2, so the step is 10^4, and an origin X of 2600123 gives 2600000.
        /// </summary>
        private void UpdateFalseXY()
        {
            using (Graphics g = this.CreateGraphics())
            {
                // The world transform is set first so that VisibleClipBounds is measured in scaled
                // units.
                SetGraphicsWorld(g);
                // NaN or non-positive clip sizes, such as those of a zero-size control, fall
                // through to a false origin of (0, 0).
                if (!float.IsNaN(g.VisibleClipBounds.Width))
                {
                    if (!float.IsNaN(g.VisibleClipBounds.Height))
                    {
                        if ((g.VisibleClipBounds.Width > 0) && (g.VisibleClipBounds.Height > 0))
                        {
                            double pWidth = Math.Pow(10, Math.Floor(Math.Log10(g.VisibleClipBounds.Width)) + 2);
                            double pHeight = Math.Pow(10, Math.Floor(Math.Log10(g.VisibleClipBounds.Height)) + 2);
                            float x = Convert.ToSingle(Math.Floor(ptOrigin.X / pWidth) * pWidth);
                            float y = Convert.ToSingle(Math.Floor(ptOrigin.Y / pHeight) * pHeight);
                            ptFalseXY = new PointD(x, y);
                            return;
                        }
                    }
                }
                ptFalseXY = new PointD(0, 0);
            }
        }

        /// <summary>
        /// Turns a pixel position on the control into real map coordinates. It is the inverse of
        /// coordsRealToScaled followed by the world transform.
        /// </summary>
        private PointD coordsScreenToReal(int screenX, int screenY)
        {
            PointF[] pts = { new PointF(screenX, screenY) };
            using (Graphics g = this.CreateGraphics())
            {
                SetGraphicsWorld(g);
                // Converts the pixel through the world transform into scaled coordinates.
                TransformPoints(g, CoordinateSpace.World, CoordinateSpace.Device, pts);
            }
            
            PointD ptReal = new PointD(pts[0]);

            ptReal.X += ptFalseXY.X;
            // Inverts the scaled Y mapping: scaled = 2*O.y - F.y - real, so real = 2*O.y - F.y -
            // scaled. The Y-down screen then becomes Y-up northing.
            ptReal.Y = -ptFalseXY.Y + 2 * ptOrigin.Y - pts[0].Y;
            
            return ptReal;
        }

        private dortavel.geodesy.geosuite.transformer.Point coordsRealToScreen(PointF point)
        {
            return coordsRealToScreen(point.X, point.Y);
        }

        private dortavel.geodesy.geosuite.transformer.Point coordsRealToScreen(double worldX, double worldY)
        {
            // Builds the scaled point inline, like coordsRealToScaled, then converts it to device
            // pixels. The result is truncated to int and shifted by one on each axis.
            PointF[] pts = { new PointF(Convert.ToSingle(worldX - ptFalseXY.X), Convert.ToSingle(2 * ptOrigin.Y - worldY - ptFalseXY.Y)) };
            using (Graphics g = picDraw.CreateGraphics())
            {
                SetGraphicsWorld(g);
                TransformPoints(g, CoordinateSpace.Device, CoordinateSpace.World, pts);
            }
            return new dortavel.geodesy.geosuite.transformer.Point((int)pts[0].X + 1, (int)pts[0].Y + 1);
        }

        /// <summary>
        /// Example: with ptOrigin.Y 1200050 and ptFalseXY.Y 1200000, a real Y of 1200060 maps to
        /// 40, and the origin maps to 50. Points north of the origin get smaller values and are
        /// drawn higher on screen.
        /// </summary>
        private PointF coordsRealToScaled(PointD point)
        {
            return new PointD(point.X - ptFalseXY.X, -ptFalseXY.Y + 2 * ptOrigin.Y - point.Y).ToPointF();
        }

        /// <summary>
        /// The translation is added in real space, so it raises X and, because of the mirror,
        /// lowers the scaled Y.
        /// </summary>
        private PointF coordsRealToScaled(PointD point, PointD translation)
        {
            return new PointD(point.X + translation.X - ptFalseXY.X, -ptFalseXY.Y + 2 * ptOrigin.Y - point.Y - translation.Y).ToPointF();
        }

        private PointF coordsRealToScaled(DrawPoint point, PointD translation)
        {
            return new PointD(point.x + translation.X - ptFalseXY.X, -ptFalseXY.Y + 2 * ptOrigin.Y - point.y - translation.Y).ToPointF();
        }

        /// <summary>
        /// Converts a length in pixel-like units into scaled world units: p * 0.001 / (scale *
        /// DpiX). One scaled unit spans scale * 1000 * DpiX / 25.4 pixels, so the result covers
        /// p/25.4 device pixels. realToPixels is its exact inverse.
        /// </summary>
        private double pixelsToReal(float pixels, Graphics g)
        {
            return pixels * 0.001 / ((double)scale * g.DpiX);
        }

        private float realToPixels(double measure, Graphics g)
        {
            return (float)(measure * scale * g.DpiX / 0.001);
        }

        /// <summary>
        /// Converts pixels to millimetres at the horizontal dpi. For example, 96 pixels at 96 dpi
        /// gives 25.4.
        /// </summary>
        private double pixelsToPage(float pixels, Graphics g)
        {
            return 25.4 * pixels / g.DpiX;
        }

        /// <summary>
        /// Returns the direction from pt1 to pt2 in degrees, counter-clockwise from the positive x
        /// axis, in the range [-90, 270). Coincident points give 0. Example: dx = -1, dy = -1 gives
        /// PI + atan(1), which is 225.
        /// </summary>
        public static double GetAzimuth(DrawPoint pt1, DrawPoint pt2)
        {
            double dx = pt2.x - pt1.x;
            double dy = pt2.y - pt1.y;

            double rho = 0;

            if (dx > 0)
            {
                rho = Math.Atan(dy / dx);
            }
            else if (dx == 0)
            {
                if (dy == 0) rho = 0;
                else rho = Math.PI / 2 / Math.Sign(dy);
            }
            else
            {
                if (dy == 0) rho = Math.PI;
                else
                {
                    // For dx < 0, adding PI moves atan's (-90, 90) result into the opposite
                    // half-plane, which is (90, 270).
                    rho = Math.PI + Math.Atan(dy / dx);
                }
            }
            return rho * 180 / Math.PI;
        }

        public static double GetDistance(DrawPoint pt1, DrawPoint pt2)
        {
            double dx = pt2.x - pt1.x;
            double dy = pt2.y - pt1.y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal static double GetDistance(PointF pt1, PointF pt2)
        {
            double dx = pt2.X - pt1.X;
            double dy = pt2.Y - pt1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Computes the point at the given distance along the given azimuth from ptOrigin. It uses
        /// the same counter-clockwise-from-x convention as GetAzimuth, so it reverses GetAzimuth
        /// and GetDistance. Example: azimuth 90 and distance 10 from (0,0) gives about (0, 10).
        /// </summary>
        public static PointD GetPointByStakeOut(DrawPoint ptOrigin, double azimut, double distance)
        {
            // The radian factor is converted to float before the multiply.
            azimut = azimut * Convert.ToSingle(Math.PI / 180);
            double x = ptOrigin.x + distance * Math.Cos(azimut);
            double y = ptOrigin.y + distance * Math.Sin(azimut);
            return new PointD(x, y);
        }

        private void picDraw_MouseMove(object sender, MouseEventArgs e)
        {
            // Keeps focus on Panel2 while the mouse moves over the map, so the arrow, zoom and
            // Escape keys reach the preview key handler.
            splitContainer.Panel2.Focus();

            // ptCursor is the single source of the mouse position in real coordinates. MouseDown
            // and double-click read it rather than the event arguments.
            ptCursor = coordsScreenToReal(e.X, e.Y);
            lblCoords.Text = "E: " + Convert.ToDouble(ptCursor.X).ToString("0.00") + " / N: " + ptCursor.Y.ToString("0.00");

            if ((mouseMode == MouseMode.Normal) || (mouseMode == MouseMode.Measure))
            {
                // A 25-pixel band along each edge shows a pan cursor for that direction. MouseDown
                // starts auto-panning when it sees one of these cursors. Inside the band the
                // rubber-band updates are skipped.
                if (e.X <= 25)
                {
                    if (e.Y <= 25) picDraw.Cursor = Cursors.PanNW;
                    else if (e.Y >= picDraw.Height - 25) picDraw.Cursor = Cursors.PanSW;
                    else picDraw.Cursor = Cursors.PanWest;
                }
                else if (e.X >= picDraw.Width - 25)
                {
                    if (e.Y <= 25) picDraw.Cursor = Cursors.PanNE;
                    else if (e.Y >= picDraw.Height - 25) picDraw.Cursor = Cursors.PanSE;
                    else picDraw.Cursor = Cursors.PanEast;
                }
                else
                {
                    if (e.Y <= 25) picDraw.Cursor = Cursors.PanNorth;
                    else if (e.Y >= picDraw.Height - 25) picDraw.Cursor = Cursors.PanSouth;
                    else picDraw.Cursor = Cursors.Cross;

                    if ((mouseMode == MouseMode.Normal) && (ptTemp.Count > 0))
                    {
                        // Index 1 exists because MouseDown seeds two points in Normal mode. The
                        // second point follows the cursor to form the rectangle.
                        ptTemp[1] = ptCursor;
                        picDraw.Refresh();
                    }
                    else if ((mouseMode == MouseMode.Measure) && (ptTemp.Count > 0))
                    {
                        // The last point of the measurement follows the cursor, so the open
                        // segment is drawn live.
                        ptTemp[ptTemp.Count - 1] = ptCursor;
                        picDraw.Refresh();
                    }
                }
            }
            else if (mouseMode == MouseMode.Pan)
            {
                if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Middle))
                {
                    // The drag offset is measured in real coordinates from the press point.
                    // MouseUp applies it to ptOrigin and clears it.
                    ptTranslation = new PointD(ptCursor.X - ptMouseDown.X, ptCursor.Y - ptMouseDown.Y);
                    Refresh(ptTranslation);
                }
            }
            else if (mouseMode == MouseMode.ZoomIn)
            {
                if ((e.Button == MouseButtons.Left) && (ptTemp.Count > 0))
                {
                    ptTemp[1] = ptCursor;
                    picDraw.Refresh();
                }
            }
        }

        private void picDraw_MouseDown(object sender, MouseEventArgs e)
        {
            // Copies the position from the last MouseMove, not from e.
            ptMouseDown = ptCursor;

            if (e.Button == MouseButtons.Left)
            {
                // Shift with the left button switches to a temporary pan and saves the mode and
                // cursor. MouseUp restores them only if Shift is still held on release.
                if ((mouseMode != MouseMode.Pan) && (ModifierKeys == Keys.Shift))
                {
                    mousePrevMode = mouseMode;
                    mouseMode = MouseMode.Pan;
                    mousePrevCursor = picDraw.Cursor;
                    // Loads the cursor from a resource named relative to this type's namespace.
                    picDraw.Cursor = new Cursor(this.GetType(), "img.pan.cur");
                }

                // An edge cursor takes priority over every mode: the auto-pan timer runs until
                // MouseUp stops it.
                if ((picDraw.Cursor == Cursors.PanWest) || (picDraw.Cursor == Cursors.PanNW) || (picDraw.Cursor == Cursors.PanNorth) || (picDraw.Cursor == Cursors.PanNE) || (picDraw.Cursor == Cursors.PanEast) || (picDraw.Cursor == Cursors.PanSE) || (picDraw.Cursor == Cursors.PanSouth) || (picDraw.Cursor == Cursors.PanSW))
                {
                    tmrAutoPan.Enabled = true;
                }
                else if (mouseMode == MouseMode.Normal)
                {
                    ptTemp.Clear();
                    // Two identical points seed the rubber-band. MouseMove then moves the second
                    // one.
                    ptTemp.Add(ptMouseDown);
                    ptTemp.Add(ptMouseDown);
                }
                else if (mouseMode == MouseMode.ZoomIn)
                {
                    ptTemp.Clear();
                    ptTemp.Add(ptMouseDown);
                    ptTemp.Add(ptMouseDown);
                }
                else if (mouseMode == MouseMode.Measure)
                {
                    // The rubber point becomes the clicked vertex and a new rubber point is added.
                    // The first click adds two points. Example: clicks A then B give [A,A], then
                    // [A,B,B].
                    if (ptTemp.Count > 0) ptTemp[ptTemp.Count - 1] = ptMouseDown;
                    else ptTemp.Add(ptMouseDown);
                    ptTemp.Add(ptMouseDown);
                    picDraw.Refresh();
                }
                else if (mouseMode == MouseMode.Query)
                {
                    string layers = "";
                    for (int i = 0; i < tvLayers.Nodes["ch.dortavel.wmts"].Nodes.Count; i++)
                    {
                        TreeNode tn = tvLayers.Nodes["ch.dortavel.wmts"].Nodes[i];
                        if ((tn.Checked) && (wmtsLayers.ContainsKey(tn.Name)) && (wmtsLayers[tn.Name].LegendUrl != null))
                        {
                            // "%2C" is the URL-encoded comma, so the ids form a comma-separated
                            // list that can go straight into a query string. Only checked layers
                            // that are known in wmtsLayers and have a legend URL are included.
                            if (layers != "") layers += "%2C";
                            layers += wmtsLayers[tn.Name].Id;
                        }
                    }

                    if (layers != "")
                    {
                        ptWmtsQuery = new PointD(ptMouseDown.X, ptMouseDown.Y);
                        // The query box has zero size, with both corners at the click. ptWmtsQuery
                        // is set first so the paint handler can mark the spot.
                        ExecuteWmtsQuery(layers, new double[] { ptMouseDown.X, ptMouseDown.Y, ptMouseDown.X,ptMouseDown.Y });
                    }
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // The middle button always starts a temporary pan. MouseUp restores the earlier
                // mode whatever keys are held.
                if (mouseMode != MouseMode.Pan)
                {
                    mousePrevMode = mouseMode;
                    mouseMode = MouseMode.Pan;
                    mousePrevCursor = picDraw.Cursor;
                    picDraw.Cursor = new Cursor(this.GetType(), "img.pan.cur");
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (mouseMode == MouseMode.Measure)
                {
                    // A right-click drops the rubber point and ends the measurement, leaving the
                    // total in txtMeasure.
                    if (ptTemp.Count > 0) ptTemp.RemoveAt(ptTemp.Count - 1);
                    picDraw.Refresh();
                    EndOfMeasure();
                }
            }
        }

        private void picDraw_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button stops auto-panning.
            if (tmrAutoPan.Enabled) tmrAutoPan.Enabled = false;

            if (e.Button == MouseButtons.Left)
            {
                // After an auto-pan the translation is cleared and the map is fully redrawn.
                if ((picDraw.Cursor == Cursors.PanWest) || (picDraw.Cursor == Cursors.PanNW) || (picDraw.Cursor == Cursors.PanNorth) || (picDraw.Cursor == Cursors.PanNE) || (picDraw.Cursor == Cursors.PanEast) || (picDraw.Cursor == Cursors.PanSE) || (picDraw.Cursor == Cursors.PanSouth) || (picDraw.Cursor == Cursors.PanSW))
                {
                    ptTranslation = new PointD(0, 0);
                    Redraw();
                }
                else if (mouseMode == MouseMode.Normal)
                {
                    if (ptTemp.Count == 2)
                    {
                        PointD pt1 = ptTemp[0];
                        PointD pt2 = ptTemp[1];
                        double minX, maxX, minY, maxY;
                        if (pt2.X < pt1.X)
                        {
                            minX = pt2.X;
                            maxX = pt1.X;
                        }
                        else
                        {
                            minX = pt1.X;
                            maxX = pt2.X;
                        }
                        if (pt2.Y < pt1.Y)
                        {
                            minY = pt2.Y;
                            maxY = pt1.Y;
                        }
                        else
                        {
                            minY = pt1.Y;
                            maxY = pt2.Y;
                        }

                        // A box thinner than minSize on an axis is widened to 2 * minSize around
                        // its middle, so a plain click still selects nearby points. Example: scale
                        // 0.001 gives minSize 2 and a 4-unit box.
                        float minSize = 0.002F / scale;
                        if (maxX - minX < minSize)
                        {
                            double xMid = (minX + maxX) / 2;
                            minX = xMid - minSize;
                            maxX = xMid + minSize;
                        }
                        if (maxY - minY < minSize)
                        {
                            double yMid = (minY + maxY) / 2;
                            minY = yMid - minSize;
                            maxY = yMid + minSize;
                        }

                        RectangleF box = new RectangleF((float)minX, (float)minY, (float)maxX - (float)minX, (float)maxY - (float)minY);
                        ptTemp.Clear();
                        // Ctrl or Shift alone merges the new hits into the current selection. Any
                        // other key state, including Ctrl+Shift together, replaces the selection.
                        // Only DrawPoint entities are selected.
                        if (ModifierKeys == Keys.Control || ModifierKeys == Keys.Shift) MergeSelections(oSelection, SelectEntities(box, typeof(DrawPoint)));
                        else oSelection = SelectEntities(box, typeof(DrawPoint));

                        // Status, the selection-changed event and the repaint run only after
                        // oSelection has its final contents.
                        UpdateSelectionStatus();
                        OnSelectionChanged(null);
                        picDraw.Refresh();
                    }
                    else
                    {
                        ptTemp.Clear();
                    }
                }
                else if (mouseMode == MouseMode.Pan)
                {
                    // Subtracting the drag offset moves the origin against the drag, so the
                    // content follows the mouse.
                    SetOrigin(ptOrigin.X - ptTranslation.X, ptOrigin.Y - ptTranslation.Y);
                    ptTranslation = new PointD(0, 0);
                    Redraw();
                    if (ModifierKeys == Keys.Shift)
                    {
                        mouseMode = mousePrevMode;
                        picDraw.Cursor = mousePrevCursor;
                    }
                }
                else if (mouseMode == MouseMode.ZoomIn)
                {
                    if (ptTemp.Count == 2)
                    {
                        PointD ptTemp1 = ptTemp[0];
                        PointD ptTemp2 = ptTemp[1];
                        // A box under 0.001/scale on either axis counts as a click: the map is
                        // centred on the release point and zoomed in by 1.5.
                        float minSize = 0.001F / scale;
                        if ((Math.Abs(ptTemp2.X - ptTemp1.X) < minSize) || (Math.Abs(ptTemp2.Y - ptTemp1.Y) < minSize))
                        {
                            ptTemp.Clear();
                            SetOrigin((float)ptTemp2.X, (float)ptTemp2.Y);
                            Zoom(1.5F);
                        }
                        else
                        {
                            double dx1, dx2, dy1, dy2;
                            if (ptTemp2.X < ptTemp1.X)
                            {
                                dx1 = ptTemp2.X;
                                dx2 = ptTemp1.X;
                            }
                            else
                            {
                                dx1 = ptTemp1.X;
                                dx2 = ptTemp2.X;
                            }
                            if (ptTemp2.Y < ptTemp1.Y)
                            {
                                dy1 = ptTemp2.Y;
                                dy2 = ptTemp1.Y;
                            }
                            else
                            {
                                dy1 = ptTemp1.Y;
                                dy2 = ptTemp2.Y;
                            }

                            ptTemp.Clear();
                            // Passes the upper-left corner (minX, maxY) and the lower-right corner
                            // (maxX, minY), with northing growing upward.
                            ZoomExtents(new PointD(dx1, dy2), new PointD(dx2, dy1), false);
                        }
                    }
                    else
                    {
                        ptTemp.Clear();
                    }
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                SetOrigin(ptOrigin.X - ptTranslation.X, ptOrigin.Y - ptTranslation.Y);
                ptTranslation = new PointD(0, 0);
                Redraw();
                mouseMode = mousePrevMode;
                picDraw.Cursor = mousePrevCursor;
            }
        }

        private void Panel2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // GetCurrentMapExtents fills both corners through the ref parameters.
            PointD extent1 = null;
            PointD extent2 = null;
            GetCurrentMapExtents(ref extent1, ref extent2);

            switch (e.KeyValue)
            {
                case 37:    // Left Arrow
                    // Each arrow key moves the view by a quarter of the visible extent on its
                    // axis.
                    MoveOrigin(-0.25 * (extent2.X - extent1.X), 0);
                    Redraw();
                    break;
                case 39:    // Right Arrow
                    MoveOrigin(0.25 * (extent2.X - extent1.X), 0);
                    Redraw();
                    break;
                case 38:    // Up Arrow
                    MoveOrigin(0, 0.25 * (extent2.Y - extent1.Y));
                    Redraw();
                    break;
                case 40:    // Down Arrow
                    MoveOrigin(0, -0.25 * (extent2.Y - extent1.Y));
                    Redraw();
                    break;
                case 107:   // +
                    // 1.5 and 2/3 are reciprocals, so + followed by - returns to the same scale.
                    Zoom(1.5F);
                    break;
                case 109:   // -
                    Zoom(2 / 3F);
                    break;
                case 27:	// Escape
                    if (mouseMode == MouseMode.Measure)
                    {
                        // At least one point is kept before EndOfMeasure, so the loop there can
                        // still show the total of the placed vertices.
                        if (ptTemp.Count > 1) ptTemp.RemoveAt(ptTemp.Count - 1);
                        picDraw.Refresh();
                        EndOfMeasure();
                    }
                    // Escape also stops any redraw in progress, in every mode.
                    AbortRedraw();
                    break;
                case 19:	// Ctrl-S
                    // Passes the key code to the KeyPress handlers as a character.
                    OnKeyPress(new KeyPressEventArgs((char)(int)e.KeyCode));
                    break;
            }
        }

        private ArrayList GetEntitiesAtCoordinates(PointD pt)
        {
            // Uses a zero-size box, which the box overload widens to minSize.
            return GetEntitiesAtCoordinates(pt.ToPointF(), pt.ToPointF());
        }

        private ArrayList GetEntitiesAtCoordinates(PointD pt, int searchRadius)
        {
            ArrayList selection = null;
            using (Graphics g = this.CreateGraphics())
            {
                SetGraphicsWorld(g);
                // The half-width is pixelsToReal(30 * r), about 1.18 * r device pixels. The world
                // transform must be set first because pixelsToReal reads the dpi from this
                // Graphics.
                double width = pixelsToReal(30 * searchRadius, g);
                selection = GetEntitiesAtCoordinates(
                    new PointF(Convert.ToSingle(pt.X - width), Convert.ToSingle(pt.Y - width)),
                    new PointF(Convert.ToSingle(pt.X + width), Convert.ToSingle(pt.Y + width))
                    );
            }
            return selection;
        }

        /// <summary>
        /// Orders the two corners, widens thin boxes with the same minSize rule as MouseUp, and
        /// selects every DrawEntity kind, not only points.
        /// </summary>
        private ArrayList GetEntitiesAtCoordinates(PointF pt1, PointF pt2)
        {
            float minX, minY, maxX, maxY;
            if (pt2.X < pt1.X)
            {
                minX = pt2.X;
                maxX = pt1.X;
            }
            else
            {
                minX = pt1.X;
                maxX = pt2.X;
            }
            if (pt2.Y < pt1.Y)
            {
                minY = pt2.Y;
                maxY = pt1.Y;
            }
            else
            {
                minY = pt1.Y;
                maxY = pt2.Y;
            }

            float minSize = 0.002F / scale;
            if (maxX - minX < minSize)
            {
                float xMid = (minX + maxX) / 2;
                minX = xMid - minSize;
                maxX = xMid + minSize;
            }
            if (maxY - minY < minSize)
            {
                float yMid = (minY + maxY) / 2;
                minY = yMid - minSize;
                maxY = yMid + minSize;
            }

            RectangleF box = new RectangleF(minX, minY, maxX - minX, maxY - minY);

            return SelectEntities(box, typeof(DrawEntity));
        }

        private void picDraw_DoubleClick(object sender, EventArgs e)
        {
            if (mouseMode == MouseMode.Measure)
            {
                // Each click of the double-click has already run MouseDown. Removing two points
                // drops the rubber point and the duplicate from the second click. Example:
                // [A,B,C,C,C] becomes [A,B,C].
                if (ptTemp.Count > 1)
                {
                    ptTemp.RemoveAt(ptTemp.Count - 1);
                    ptTemp.RemoveAt(ptTemp.Count - 1);
                }
                picDraw.Refresh();
                EndOfMeasure();
            }
            else if ((mouseMode == MouseMode.Normal) || (mouseMode == MouseMode.Pan))
            {
                // Zooms in by two around the cursor's real position.
                Zoom(ptCursor, 2.0F);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Converts from this control's coordinates to picDraw's frame by subtracting Panel1's
            // width and the split container's top, plus one pixel each.
            int x = e.X - splitContainer.Panel1.Width - 1;
            int y = e.Y - splitContainer.Top - 1;
            if ((x >= picDraw.Location.X) && (x <= picDraw.Location.X + picDraw.Size.Width) && (y >= picDraw.Location.Y) && (y <= picDraw.Location.Y + picDraw.Size.Height))
            {
                // Turning the wheel toward the user (negative delta) zooms out by 1/1.5. Turning
                // it away zooms in by 1.5 around the pointer.
                if (e.Delta < 0) Zoom(x, y, Math.Abs(1 / 1.5F)); else Zoom(x, y, 1.5F);
            }
        }

        /// <summary>
        /// Writes the final path length and clears ptTemp so the next click starts a new
        /// measurement. With fewer than two points the loop does not run, and txtMeasure keeps its
        /// previous text.
        /// </summary>
        private void EndOfMeasure()
        {
            double dSum = 0;
            for (int i = 0; i < ptTemp.Count - 1; i++)
            {
                dSum += Math.Sqrt(Math.Pow(ptTemp[i + 1].Y - ptTemp[i].Y, 2) + Math.Pow(ptTemp[i + 1].X - ptTemp[i].X, 2));
                txtMeasure.Text = dSum.ToString("0.00");
            }
            ptTemp.Clear();
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is suspended around the redraw and resumed even when no layer is visible.
            SuspendLayout();
            if (GetVisibleLayersCount() > 0)
            {
                base.OnResize(e);
                try
                {
                    // Pending window messages are handled before Redraw. Any exception from either
                    // step is swallowed so resizing never fails.
                    Application.DoEvents();
                    Redraw();
                }
                catch (Exception) { }
            }
            ResumeLayout();
        }
    }
}
