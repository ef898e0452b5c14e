/*
 * Draws the visible layers of the control onto a Graphics surface for the part of the world
 * between two corner points. Layers are drawn in the order given by layersOrder. For each layer,
 * one entity list is chosen by the layer's geometry type, and the kinds are then walked in a fixed
 * order: points, lines, observation lines, triangles, rectangles, ellipses, vectors, rasters. Each
 * entity is skipped if it fails the layer filter or lies outside the view; otherwise world
 * coordinates go through coordsRealToScaled and real sizes through pixelsToReal. Rotated labels
 * are bracketed by Save and Restore on the Graphics, and a count of drawn entities can be written
 * to the status text at the end.
 */
using dortavel.geodesy.geosuite.transformer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
	/// <summary>
	/// A class providing basic geometric two-dimensional drawing capabilities both on screen and on a printer.
	/// </summary>
	public partial class Drawing2D : UserControl
    {
    
        #region draw-functions

        /// <summary>
        /// ptLowerLeft and ptUpperRight are world coordinates and are compared with entity
        /// coordinates after the layer translation is added. When showStatus is true, the total
        /// count over all layers is reported once, after every layer has been drawn.
        /// </summary>
        private void DrawEntities(PointD ptLowerLeft, PointD ptUpperRight, Graphics g, bool showStatus)
		{
			/** Display count. */
			int dispCount = 0;

			// Enumeration order sets paint order, so a layer later in layersOrder paints over
			// earlier ones.
			IEnumerator e = layersOrder.GetEnumerator();
			while (e.MoveNext()) 
			{
				// Each entry pairs an integer key with a layer name; only the name is used, as the
				// key into layers.
				KeyValuePair<int, string> kvp = (KeyValuePair<int,string>)e.Current;
				string name = kvp.Value;
				Layer layer = (Layer)layers[name];
				
				// A name with no layer behind it, or a hidden layer, draws nothing and adds
				// nothing to the count.
				if (layer == null || !layer.IsVisible()) 
				{
					continue;
				}

				// Symbol size grows with line width. For example, a draw width of 1 gives d = 3,
				// and pointSize = pixelsToReal(150, g).
				float d = 2f + layer.GetStyle().GetDrawWidth();

				/* 
				 * Convert real point size (cm) to pixels
				 */
				float pointSize = (float)pixelsToReal(d * 50, g);

				/* 
				 * Convert real font size (pt) to pixels
				 */
				Font f = layer.GetStyle().GetLabelFont();
				// The label font is rebuilt at a size converted from points in millimetres (25.4 per
				// inch), as the world transform maps to pixels. This keeps text the same real size
				// on screen and on a printer; label boxes below are converted the same way.
				Font fReal = new Font(f.FontFamily, (float)pixelsToReal(f.Size * 25.4f, g), f.Style);

				/*
				 * Draw all entities in current layer
				 */
				Type drawType = layer.GetGeometry();
				// The filter and the translation loc are passed to every CheckFilter call. loc is
				// also added to each coordinate before the view tests and the mapping to drawing
				// space.
				DrawFilter filter = layer.GetFilter();
				PointD loc = layer.GetTranslation();
				// Only rectangles, ellipses and vectors use the scale factor. The vector loop can
				// lower this local copy, and that lower value then holds for the rest of this
				// layer.
				double layerScale = layer.GetScaleFactor();

				// All eight lists start empty, so the loops for the other kinds run zero times. A
				// geometry type that matches none of the branches draws nothing for the layer.
				ArrayList pointCollection = new ArrayList();
				ArrayList lineCollection = new ArrayList();
				ArrayList obsLineCollection = new ArrayList();
				ArrayList vectorCollection = new ArrayList();
				ArrayList triangleCollection = new ArrayList();
				ArrayList ellipseCollection = new ArrayList();
				ArrayList rectangleCollection = new ArrayList();
				ArrayList rasterCollection = new ArrayList();

				// The match uses Type equality, so only the exact type selects a list; a derived
				// type falls through every branch.
				if (drawType == typeof(DrawPoint)) 
				{
					pointCollection = layer.GetEntities();
				} 
				else if (drawType == typeof(DrawLine)) 
				{
					lineCollection = layer.GetEntities();
				} 
				else if (drawType == typeof(DrawObservationLine)) 
				{
					obsLineCollection = layer.GetEntities();
				} 
				else if (drawType == typeof(DrawVector)) 
				{
					vectorCollection = layer.GetEntities();
				} 
				else if (drawType == typeof(DrawTriangle)) 
				{
					triangleCollection = layer.GetEntities();
				} 
				else if (drawType == typeof(DrawRaster)) 
				{
					rasterCollection = layer.GetEntities();
				} 
				else if (drawType == typeof(DrawEllipse)) 
				{
					ellipseCollection = layer.GetEntities();
				}
				else if (drawType == typeof(DrawRectangle)) 
				{
					rectangleCollection = layer.GetEntities();
				}

				/* Common variables for performance */
				PointF pt;
				// These locals are declared once per layer and reused by every pentagon and label
				// drawn in it.
				PointF[] star;
				double starAngle, incr;
				int i;
				StringFormat stringFormat;
				
				// Any exception stops the remaining entities of this layer only. Drawing then
				// continues with the next layer, and dispCount keeps what it had already counted.
				try 
				{				
					/* 
					 * Point 
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawPoint point in pointCollection) 
					{
						if (!point.CheckFilter(filter, loc)) 
						{
							continue;
						}

						// The bounds are inclusive, so a point lying exactly on the view edge is
						// still drawn.
						if ((point.x + loc.X >= ptLowerLeft.X) &&
							(point.x + loc.X <= ptUpperRight.X) && 
							(point.y + loc.Y >= ptLowerLeft.Y) &&
							(point.y + loc.Y <= ptUpperRight.Y)) 
						{
							pt = coordsRealToScaled(point, loc);

							// Default is drawn the same as Circle: an outline of diameter
							// pointSize centred on the mapped point, with a pen of width
							// pixelsToReal(drawWidth × 30).
							if (point.symbol == DrawPoint.PointSymbol.Circle || point.symbol == DrawPoint.PointSymbol.Default) 
							{
								 g.DrawEllipse(
									new Pen(layer.GetStyle().GetDrawColor(), (float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g)),
									(float)pt.X - (pointSize / 2), 
									(float)pt.Y - (pointSize / 2), 
									pointSize, 
									pointSize);
							} 
							else if (point.symbol == DrawPoint.PointSymbol.FilledCircle) 
							{
								g.FillEllipse(
									new SolidBrush(layer.GetStyle().GetDrawColor()), 
									(float)pt.X - (pointSize / 2), 
									(float)pt.Y - (pointSize / 2), 
									pointSize, 
									pointSize);
							} 
							else if (point.symbol == DrawPoint.PointSymbol.Square) 
							{
								// The square's side is 2 × pointSize, twice the circle's diameter,
								// centred on the point.
								g.DrawRectangle(
									new Pen(layer.GetStyle().GetDrawColor(), (float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g)),
									(float)pt.X - pointSize, 
									(float)pt.Y - pointSize, 
									pointSize * 2, 
									pointSize * 2);
							} 
							else if (point.symbol == DrawPoint.PointSymbol.Pentagon) 
							{
								// Five vertices lie on a circle of radius 2 × pointSize, starting
								// at angle −π/2 and stepping 2π/5. The first vertex is therefore
								// (pt.X, pt.Y − 2·pointSize), because cos(−π/2) = 0 and sin(−π/2)
								// = −1.
								star = new PointF[5];
								starAngle = -Math.PI/2;
								incr = 2 * Math.PI / 5;
								for (i = 0; i < 5; i++)
								{
									star[i] = new PointF((float)(pt.X + pointSize * 2 * Math.Cos(starAngle)), (float)(pt.Y + pointSize * 2 * Math.Sin(starAngle)));
									starAngle += incr;
								}
								g.DrawPolygon(
									new Pen(layer.GetStyle().GetDrawColor(), (float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g)),
									star);
							}

							// GetLabelValue returning null means this entity has no label for the
							// chosen content, so neither halo nor text is drawn.
							if (layer.IsLabelVisible()) 
							{
								string label = point.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										// The size is measured with the unconverted font and then
										// converted by pixelsToReal(× 25.4), the same conversion
										// used to build fReal. The box's lower-left corner sits at
										// the text anchor, so it extends upward by the label
										// height.
										float labelwidth = (float)g.MeasureString(label, f).Width;
										float labelheight = (float)g.MeasureString(label, f).Height;
										Color halo = layer.GetStyle().GetLabelHalo();
										// The halo keeps the style colour's RGB but uses alpha 100
										// of 255, so whatever lies underneath shows through.
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF((float)pt.X + pointSize/2f, (float)pt.Y - pointSize/2f - (float)this.pixelsToReal(labelheight * 25.4f, g)), 
												new SizeF((float)this.pixelsToReal(labelwidth * 25.4f, g), (float)this.pixelsToReal(labelheight * 25.4f, g))
											)
										);
									}

									 // Near and Far alignment put the text's left edge and
									 // baseline box bottom at the anchor, which places the text up
									 // and to the right of the symbol, over the halo box.
									 stringFormat = new StringFormat();
									stringFormat.Alignment = StringAlignment.Near;
									stringFormat.LineAlignment = StringAlignment.Far;
									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										(float)pt.X + pointSize/2,
										(float)pt.Y - pointSize/2, 
										stringFormat);
								}
							}
							dispCount++;
						}
					}

					/**
					 * Line
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawLine line in lineCollection) 
					{
						if (!line.CheckFilter(filter, loc)) 
						{
							continue;
						}

						// This keeps any line whose bounding box overlaps the view even partly,
						// including lines with both ends outside the view.
						RectangleF lineExtents = line.GetExtents();

						if ((lineExtents.Right + loc.X >= ptLowerLeft.X) &&
							(lineExtents.Left + loc.X <= ptUpperRight.X) && 
							(lineExtents.Bottom + loc.Y >= ptLowerLeft.Y) &&
							(lineExtents.Top + loc.Y <= ptUpperRight.Y)) 
						{ 	
							PointF lineAnchor = coordsRealToScaled(line.GetAnchorPoint(), loc);
							PointF lineEnd = coordsRealToScaled(line.GetEndPoint(), loc);

							Pen p = new Pen(
								layer.GetStyle().GetDrawColor(), 
								(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g));

							// Custom dash lengths replace the style's preset pattern only for
							// non-solid styles and only when a pattern is set.
							p.DashStyle = layer.GetStyle().GetDrawStyle();

							if (p.DashStyle != DashStyle.Solid && layer.GetStyle().GetDrawDashPattern() != null) 
							{
								p.DashPattern = layer.GetStyle().GetDrawDashPattern();
							}

							g.DrawLine(p, lineAnchor.X, lineAnchor.Y, lineEnd.X, lineEnd.Y);
							// The pen is disposed before the label step, which needs only brushes.
							p.Dispose();

							if (layer.IsLabelVisible()) 
							{
								string label = line.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									// RotateTransform takes degrees, so the azimuth is used as
									// degrees here. Its sign is flipped before rotating.
									float angle = -line.GetAzimuth();

									stringFormat = new StringFormat();
									stringFormat.Alignment = StringAlignment.Near;
									stringFormat.LineAlignment = StringAlignment.Center;

									// Save before translating and rotating, so that Restore puts
									// the world transform back. Without it, every later entity
									// would be drawn in this rotated frame.
									GraphicsState state = g.Save();

									// The origin moves to the line's end point. In the rotated
									// frame the label starts pointSize past the origin along the x
									// axis, centred vertically, and the halo spans from −height/2
									// to height/2.
									g.TranslateTransform((float)lineEnd.X, (float)lineEnd.Y);
									g.RotateTransform(angle);

									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										float labelwidth = (float)g.MeasureString(label, f).Width;
										labelwidth = (float)this.pixelsToReal(labelwidth * 25.4f, g);
										float labelheight = (float)g.MeasureString(label, f).Height;
										labelheight = (float)this.pixelsToReal(labelheight * 25.4f, g);

										Color halo = layer.GetStyle().GetLabelHalo();
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF(pointSize, -0.5f * labelheight), 
												new SizeF(labelwidth, labelheight)
											)
										);
									}								

									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										pointSize,
										0f,
										stringFormat);

									g.Restore(state);
								}
							}
							dispCount++;
						}
					}

					// The dash unit depends on the larger side of the overall extents times scale,
					// not on the layer. For example, extents of 200 × 100 with scale 0.01 give 200
					// × 0.01 × 4 = 8. It is computed once per layer, even when the layer has no
					// observation lines.
					PointD[] mmExtents = GetMinMaxExtents();
					double diffX = Math.Abs(mmExtents[1].X - mmExtents[0].X);
					double diffY = Math.Abs(mmExtents[1].Y - mmExtents[0].Y);

					double bigger = (diffX >= diffY ? diffX : diffY);
					float minSegmentDashedlength = Convert.ToSingle(bigger * scale * 4);

					/**
					 * Observation line 
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawObservationLine obsLine in obsLineCollection) 
					{
						if (!obsLine.CheckFilter(filter, loc)) 
						{
							continue;
						}

						RectangleF lineExtents = obsLine.GetExtents();

						if ((lineExtents.Right + loc.X >= ptLowerLeft.X) &&
							(lineExtents.Left + loc.X <= ptUpperRight.X) && 
							(lineExtents.Bottom + loc.Y >= ptLowerLeft.Y) &&
							(lineExtents.Top + loc.Y <= ptUpperRight.Y)) 
						{ 	
							PointF lineAnchor = coordsRealToScaled(obsLine.GetAnchorPoint(), loc);
							PointF lineEnd = coordsRealToScaled(obsLine.GetEndPoint(), loc);

							// Screen coordinates are used only to measure the line's on-screen
							// length. The first dash covers 60 percent of it; for example, 100
							// screen units gives 60.
							dortavel.geodesy.geosuite.transformer.Point screenAnchor = coordsRealToScreen(obsLine.GetAnchorPoint().ToPointF());
							dortavel.geodesy.geosuite.transformer.Point screenEnd = coordsRealToScreen(obsLine.GetEndPoint().ToPointF());

							float screenDistance = (float)GetDistance(screenAnchor.ToPointF(), screenEnd.ToPointF());
							
							float segmentDashedLength = screenDistance * 0.6f;


							Pen p = new Pen(
								layer.GetStyle().GetDrawColor(), 
								(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g));

							// Dotting 0 to 4 select the pen style. Any other value leaves the new
							// pen's default solid style.
							switch (obsLine.dotting) 
							{
								case 0:
									p.DashStyle = DashStyle.Dot;
									break;
								case 1:
									try 
									{
										// A zero-length line gives zero here, so the pen stays at
										// its default solid style.
										if (segmentDashedLength > 0) 
										{
											p.DashStyle = DashStyle.Custom;

											// Dotting 1 uses one long dash followed by equal
											// entries. For example, screen length 100, first dash
											// 60 and unit 8 give n = ceil(40 / 8) = 5 and the
											// pattern [60, 8, 8, 8, 8]. If n comes out zero or
											// less, writing pattern[0] throws. If the unit is
											// zero, the quotient is infinite and Convert.ToInt32
											// throws. Either way the catch falls back to a solid
											// pen.
											int n = Convert.ToInt32(Math.Ceiling((screenDistance - segmentDashedLength) / minSegmentDashedlength));

											float[] pattern = new float[n];
											pattern[0] = segmentDashedLength;
											for(int k=1;k<n;k++) 
											{
												pattern[k] = minSegmentDashedlength;
											}
											p.DashPattern = pattern;
										}									
									} 
									catch (Exception) 
									{
										p.DashStyle = DashStyle.Solid;
									}
									
									break;
								// Dotting 2 swaps the two drawing points and then applies dotting
								// 1. The long first dash therefore starts at the end point.
								// Because lineAnchor and lineEnd stay swapped, the marks, arrows
								// and label below are also measured from and placed at the swapped
								// ends.
								case 2:
									lineAnchor = coordsRealToScaled(obsLine.GetEndPoint(), loc);
									lineEnd = coordsRealToScaled(obsLine.GetAnchorPoint(), loc);
									goto case 1;	
								case 3:
									// at 100% the line is solid from anchor to end.
									p.DashStyle = DashStyle.Solid;		
									break;
								// Dash and gap are equal, each twice the dash unit, and an arrow
								// cap is added at the drawn end.
								case 4:
									p.DashStyle = DashStyle.Custom;
									p.DashPattern = new float[] { minSegmentDashedlength*2, minSegmentDashedlength*2 };

									AdjustableArrowCap cap = new AdjustableArrowCap(4f,5f,true);
									p.CustomEndCap = cap;
									break;
							}

							// For dotting 4 the line is drawn as a curve through a third point
							// bowed to one side. The temporary points hold drawing-space
							// coordinates, so the azimuth, distance and stake-out helpers work in
							// that space here.
							if (obsLine.dotting == 4) 
							{
								DrawPoint tmpAnchor = new DrawPoint(0,null,lineAnchor.X,lineAnchor.Y,0,DrawPoint.PointSymbol.Default);
								DrawPoint tmpEnd = new DrawPoint(1,null,lineEnd.X, lineEnd.Y, 0, DrawPoint.PointSymbol.Default);
								DrawPoint tmpMiddle = new DrawPoint(1,null,(lineAnchor.X + lineEnd.X) / 2f, (lineAnchor.Y + lineEnd.Y) / 2f, 0, DrawPoint.PointSymbol.Default);

								double azArrowApex = GetAzimuth(tmpAnchor, tmpEnd) + 90;
								float dbArrowApexOffsetDistance = Convert.ToSingle(GetDistance(tmpAnchor, tmpEnd));

								// The apex is taken from the midpoint at azimuth + 90, offset by
								// one fifth of the length; a 50-unit line bows 10 units out.
								double distApex = GetDistance(tmpAnchor, tmpEnd)/5;

								PointD arrowApex = GetPointByStakeOut(tmpMiddle, azArrowApex, distApex);

								g.DrawCurve(p, 
									new PointF[] {
										lineAnchor,
										new PointF((float)arrowApex.X, (float)arrowApex.Y),
										lineEnd}
								);
							} 
							else
							{
								g.DrawLine(p, lineAnchor.X, lineAnchor.Y, lineEnd.X, lineEnd.Y);
							}

							p.Dispose();

							// Figure(Rectangle) vertice line
							if ((obsLine.rectangle > 0) || (obsLine.arrow > 0)) 
							{
								// Mark and arrow positions are staked out along the line from
								// lineAnchor, in the same drawing space as the curve above.
								DrawPoint tmpAnchor = new DrawPoint(0,null,lineAnchor.X,lineAnchor.Y,0,DrawPoint.PointSymbol.Default);
								DrawPoint tmpEnd = new DrawPoint(1,null,lineEnd.X, lineEnd.Y, 0, DrawPoint.PointSymbol.Default);

								double azimuth = GetAzimuth(tmpAnchor, tmpEnd);
								double distance = GetDistance(tmpAnchor, tmpEnd);

								// A rectangle value of 1 puts a mark at one third of the length, 2
								// puts one at two thirds, and 3 puts both. Each mark is a segment
								// along the line, one sixth of its length, drawn with a pen three
								// times the normal width.
								if (obsLine.rectangle > 0) 
								{
									p = new Pen(
										layer.GetStyle().GetDrawColor(), 
										(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30 * 3, g)
									);

									// For a 60-unit line the width is 10, so the first mark runs
									// from 15 to 25 along the line.
									float width = (float)distance / 6;

									if (obsLine.rectangle == 1 || obsLine.rectangle == 3) 
									{
										PointD p1 = GetPointByStakeOut(tmpAnchor, azimuth, (distance/3 - width/2));
										PointD p2 = GetPointByStakeOut(tmpAnchor, azimuth, (distance/3 + width/2));
										g.DrawLine(p, (float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
									}

									if (obsLine.rectangle == 2 || obsLine.rectangle == 3) 
									{
										PointD p1 = GetPointByStakeOut(tmpAnchor, azimuth, (2*distance/3 - width/2));
										PointD p2 = GetPointByStakeOut(tmpAnchor, azimuth, (2*distance/3 + width/2));
										g.DrawLine(p, (float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
									}

									p.Dispose();
								}

								// Arrow (pointer: directional arrow) at 1/8 and 7/8
								if (obsLine.arrow > 0) 
								{
									// An arrow value of 1 puts a head at one eighth of the length,
									// 2 puts one at seven eighths, and 3 puts both. Barb length is
									// pixelsToReal(drawWidth × 400), independent of the line's
									// length.
									float pointerSize = (float)pixelsToReal(layer.GetStyle().GetDrawWidth() * 400, g);
	
									p = new Pen(
										layer.GetStyle().GetDrawColor(), 
										(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 40, g)
									);

									// Arrow at 1/8 
									if (obsLine.arrow == 1 || obsLine.arrow == 3) 
									{
										// The barbs leave the tip at azimuth + 165 and azimuth +
										// 195, about the reverse direction, so this head points
										// toward the end point.
										PointD p1 = GetPointByStakeOut(tmpAnchor, azimuth, distance / 8);
										PointD p2 = GetPointByStakeOut(p1.ToDrawPoint(), azimuth + 195d, pointerSize);
										PointD p3 = GetPointByStakeOut(p1.ToDrawPoint(), azimuth + 165d, pointerSize);
										g.DrawLine(p, (float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
										g.DrawLine(p, (float)p1.X, (float)p1.Y, (float)p3.X, (float)p3.Y);
									}
									
									// Arrow at 7/8
									if (obsLine.arrow == 2 || obsLine.arrow == 3) 
									{
										// The barbs leave the tip at azimuth ± 15, running
										// forward, so this head points back toward the anchor.
										PointD p1 = GetPointByStakeOut(tmpAnchor, azimuth, 7 * distance / 8);
										PointD p2 = GetPointByStakeOut(p1.ToDrawPoint(), azimuth - 15d, pointerSize);
										PointD p3 = GetPointByStakeOut(p1.ToDrawPoint(), azimuth + 15d, pointerSize);
										g.DrawLine(p, (float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
										g.DrawLine(p, (float)p1.X, (float)p1.Y, (float)p3.X, (float)p3.Y);
									}
									
									p.Dispose();
								}
								
							}

							// This label step matches the one for plain lines: rotated by the
							// negated azimuth, anchored just past lineEnd.
							if (layer.IsLabelVisible()) 
							{
								string label = obsLine.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									float angle = -obsLine.GetAzimuth();

									stringFormat = new StringFormat();
									stringFormat.Alignment = StringAlignment.Near;
									stringFormat.LineAlignment = StringAlignment.Center;

									GraphicsState state = g.Save();

									g.TranslateTransform((float)lineEnd.X, (float)lineEnd.Y);
									g.RotateTransform(angle);

									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										float labelwidth = (float)g.MeasureString(label, f).Width;
										labelwidth = (float)this.pixelsToReal(labelwidth * 25.4f, g);
										float labelheight = (float)g.MeasureString(label, f).Height;
										labelheight = (float)this.pixelsToReal(labelheight * 25.4f, g);

										Color halo = layer.GetStyle().GetLabelHalo();
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF(pointSize, -0.5f * labelheight), 
												new SizeF(labelwidth, labelheight)
											)
										);
									}								

									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										pointSize,
										0f,
										stringFormat);

									g.Restore(state);
								}
							}
							dispCount++;
						}
					}
		
					/**
					 * Triangle 
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawTriangle triangle in triangleCollection) 
					{
						if (!triangle.CheckFilter(filter, loc)) 
						{
							continue;
						}

						RectangleF triangleExtents = triangle.GetExtents();

						// The same partial-overlap test on the bounding box as for lines.
						if ((triangleExtents.Right + loc.X >= ptLowerLeft.X) &&
							(triangleExtents.Left + loc.X <= ptUpperRight.X) && 
							(triangleExtents.Bottom + loc.Y >= ptLowerLeft.Y) &&
							(triangleExtents.Top + loc.Y <= ptUpperRight.Y)) 
						{ 	
							DrawPoint[] vertices = triangle.GetVertices();
							PointF vertex1 = coordsRealToScaled(vertices[0], loc);
							PointF vertex2 = coordsRealToScaled(vertices[1], loc);
							PointF vertex3 = coordsRealToScaled(vertices[2], loc);
							// The centre of gravity is the label anchor. Centre alignment on both
							// axes centres the text on it, and the halo is offset by half its size
							// to match.
							PointF cog = coordsRealToScaled(triangle.GetCenterOfGravity(), loc);

							Pen p = new Pen(
								layer.GetStyle().GetDrawColor(), 
								(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g));

							// The three edges are drawn as separate lines, closing back to the
							// first vertex.
							g.DrawLine(p, vertex1.X, vertex1.Y, vertex2.X, vertex2.Y);
							g.DrawLine(p, vertex2.X, vertex2.Y, vertex3.X, vertex3.Y);
							g.DrawLine(p, vertex3.X, vertex3.Y, vertex1.X, vertex1.Y);

							p.Dispose();

							if (layer.IsLabelVisible()) 
							{
								string label = triangle.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										float labelwidth = (float)g.MeasureString(label, f).Width;
										labelwidth = (float)this.pixelsToReal(labelwidth * 25.4f, g);
										float labelheight = (float)g.MeasureString(label, f).Height;
										labelheight = (float)this.pixelsToReal(labelheight * 25.4f, g);

										Color halo = layer.GetStyle().GetLabelHalo();
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF((float)cog.X - 0.5f * labelwidth, (float)cog.Y - 0.5f * labelheight),
												new SizeF(labelwidth, labelheight)
											)
										);
									}

									stringFormat = new StringFormat();
									stringFormat.Alignment = StringAlignment.Center;
									stringFormat.LineAlignment = StringAlignment.Center;
									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										(float)cog.X,
										(float)cog.Y, 
										stringFormat);
								}
							}

							dispCount++;
						}
					}
					
					/**
					 * Rectangle 
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawRectangle rectangle in rectangleCollection) 
					{
						if (!rectangle.CheckFilter(filter, loc)) 
						{
							continue;
						}

						RectangleF rectangleExtents = rectangle.GetExtents();

						if ((rectangleExtents.Right + loc.X >= ptLowerLeft.X) &&
							(rectangleExtents.Left + loc.X <= ptUpperRight.X) && 
							(rectangleExtents.Bottom + loc.Y >= ptLowerLeft.Y) &&
							(rectangleExtents.Top + loc.Y <= ptUpperRight.Y)) 
						{

							// This mapped centre is not used by the code below; the label position
							// is computed separately.
							PointF center = coordsRealToScaled(rectangle.GetCenterPoint(), loc);
							
							Pen p = new Pen(
								layer.GetStyle().GetDrawColor(), 
								(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g));

							// The vertices come back already scaled by the layer factor. They are
							// mapped with the layer translation loc, like the label placement
							// below.
							DrawPoint[] vertices = rectangle.GetVertices(layerScale);

							// All four vertices are mapped with loc, the same translation used by
							// the extents test.
							PointF vertex1 = coordsRealToScaled(vertices[0], loc);
							PointF vertex2 = coordsRealToScaled(vertices[1], loc);
							PointF vertex3 = coordsRealToScaled(vertices[2], loc);
							PointF vertex4 = coordsRealToScaled(vertices[3], loc);

							g.DrawPolygon(
								p, 
								new PointF[] {
									 vertex1,
									 vertex2,
									 vertex3,
									 vertex4
								 }
							);

							p.Dispose();

							if (layer.IsLabelVisible()) 
							{
								string label = rectangle.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									float angle = Convert.ToSingle(rectangle.azimuthXy);

									stringFormat = new StringFormat();
									stringFormat.Alignment = StringAlignment.Near;
									stringFormat.LineAlignment = StringAlignment.Center;

									GraphicsState state = g.Save();

									// The label sits at the centre shifted along world X by
									// semiMajorAxis × layerScale, then translated by loc. This
									// offset does not follow the rectangle's rotation.
									PointF labelTranslation = coordsRealToScaled(new PointD(rectangle.GetCenterPoint().X + rectangle.semiMajorAxis * layerScale, rectangle.GetCenterPoint().Y), loc);
									g.TranslateTransform((float)labelTranslation.X, (float)labelTranslation.Y);

									// Angles strictly between 90 and 270 are turned by 180 so the
									// text is not upside down. For example, 200 becomes 20, while
									// 90 and 270 are left as they are.
									if (angle > 90 && angle < 270) 
									{
										angle -= 180;
									}
										
									g.RotateTransform(angle);

									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										float labelwidth = (float)g.MeasureString(label, f).Width;
										labelwidth = (float)this.pixelsToReal(labelwidth * 25.4f, g);
										float labelheight = (float)g.MeasureString(label, f).Height;
										labelheight = (float)this.pixelsToReal(labelheight * 25.4f, g);

										Color halo = layer.GetStyle().GetLabelHalo();
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF(pointSize, -0.5f * labelheight), 
												new SizeF(labelwidth, labelheight)
											)
										);
									}								

									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										pointSize,
										0f,
										stringFormat);

									g.Restore(state);
								}
							}

							dispCount++;
						}
					}

					/**
					 * Ellipse 
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawEllipse ellips in ellipseCollection) 
					{
						if (!ellips.CheckFilter(filter, loc)) 
						{
							continue;
						}

						RectangleF ellipseExtents = ellips.GetExtents();

						if ((ellipseExtents.Right + loc.X >= ptLowerLeft.X) &&
							(ellipseExtents.Left + loc.X <= ptUpperRight.X) && 
							(ellipseExtents.Bottom + loc.Y >= ptLowerLeft.Y) &&
							(ellipseExtents.Top + loc.Y <= ptUpperRight.Y)) 
						{
							PointF center = coordsRealToScaled(ellips.GetCenterPoint(), loc);
							
							Pen p = new Pen(
								layer.GetStyle().GetDrawColor(), 
								(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g));



							// Translating to the centre and rotating by azimuthXy lets the ellipse
							// be drawn axis-aligned around the origin. Restore must happen before
							// the label, which sets its own transform.
							GraphicsState state = g.Save();

							g.TranslateTransform((float)center.X, (float)center.Y);
							g.RotateTransform(Convert.ToSingle(ellips.azimuthXy));
							// The anchors already include loc, passed into the call, so they are
							// mapped with a zero offset. Their differences give the ellipse's
							// width and height in drawing units.
							PointD[] anchors = ellips.GetAnchorPoints(loc, layerScale);

							PointF anchor1 = coordsRealToScaled(anchors[0], new PointD());
							PointF anchor2 = coordsRealToScaled(anchors[1], new PointD());

							// The bounding box runs from minus half to plus half of each size, so
							// the ellipse is centred on the translated origin.
							g.DrawEllipse(
								p, 
								-(anchor2.X - anchor1.X)/2, 
								-(anchor2.Y - anchor1.Y)/2, 
								anchor2.X - anchor1.X, 
								anchor2.Y - anchor1.Y
							);

							g.Restore(state);
							p.Dispose();

							if (layer.IsLabelVisible()) 
							{
								string label = ellips.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									float angle = Convert.ToSingle(ellips.azimuthXy);

									stringFormat = new StringFormat();
									stringFormat.Alignment = StringAlignment.Near;
									stringFormat.LineAlignment = StringAlignment.Center;

									// The same state variable is reused for the label's own
									// Save/Restore pair.
									state = g.Save();

									// Label placement and the upside-down correction follow the
									// rectangle case.
									PointF labelAnchor = coordsRealToScaled(new PointD(ellips.GetCenterPoint().X + ellips.semiMajorAxis * layerScale, ellips.GetCenterPoint().Y), loc);
									g.TranslateTransform((float)labelAnchor.X, (float)labelAnchor.Y);

									if (angle > 90 && angle < 270) 
									{
										angle -= 180;
									}
										
									g.RotateTransform(angle);

									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										float labelwidth = (float)g.MeasureString(label, f).Width;
										labelwidth = (float)this.pixelsToReal(labelwidth * 25.4f, g);
										float labelheight = (float)g.MeasureString(label, f).Height;
										labelheight = (float)this.pixelsToReal(labelheight * 25.4f, g);

										Color halo = layer.GetStyle().GetLabelHalo();
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF(pointSize, -0.5f * labelheight), 
												new SizeF(labelwidth, labelheight)
											)
										);
									}								

									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										pointSize,
										0f,
										stringFormat);

									g.Restore(state);
								}
							}

							dispCount++;
						}
					}

					/**
					 * Vector
					 * draw it only if it lies within the view rectangle 
					 */
					double viewportW = ptUpperRight.X - ptLowerLeft.X;
					// The viewport size is in world units and is used below to limit how long a
					// vector may be drawn.
					double viewportH = ptUpperRight.Y - ptLowerLeft.Y;
					foreach (DrawVector vector in vectorCollection) 
					{
						if (!vector.CheckFilter(filter, loc)) 
						{
							continue;
						}

						RectangleF vectorExtents = vector.GetExtents();

						// A vector passes if its box overlaps the view's X range or its Y range,
						// so one overlapping in a single axis is still drawn.
						if (((vectorExtents.Right + loc.X >= ptLowerLeft.X) && (vectorExtents.Left + loc.X <= ptUpperRight.X)) ||
							((vectorExtents.Bottom + loc.Y >= ptLowerLeft.Y) && (vectorExtents.Top + loc.Y <= ptUpperRight.Y))) 
						{
							// The translated copy already contains loc, so it is mapped below with
							// a zero offset.
							DrawVector translatedVector = vector.Translate(loc);

							// The limit is the larger of the two view-to-component ratios. For
							// example, a 1000 × 500 view with dX = 10 and dY = 100 gives 100 and
							// 5, so dxdy = 100. A zero component makes its ratio infinite, and
							// then no limit applies.
							double factorX = Math.Abs(viewportW / translatedVector.dX);
							double factorY = Math.Abs(viewportH / translatedVector.dY);
							double dxdy;
							dxdy = factorX;
							if (dxdy < factorY) 
							{
								dxdy = factorY;
							}
							// The scale is only ever lowered, and the lower value carries over to
							// the remaining vectors of this layer.
							if (layerScale > dxdy) 
							{
								layerScale = dxdy;
							}

							PointF anchor = coordsRealToScaled(translatedVector.GetAnchorPoint(), new PointD());
							PointF end = coordsRealToScaled(translatedVector.GetEndPoint(layerScale), new PointD());

							// The arrow cap marks the head at the scaled end point.
							AdjustableArrowCap cap = new AdjustableArrowCap(4f,5f,true);

							Pen p = new Pen(
								layer.GetStyle().GetDrawColor(), 
								(float)this.pixelsToReal(layer.GetStyle().GetDrawWidth() * 30, g));

							p.CustomEndCap = cap;

							g.DrawLine(p, anchor.X, anchor.Y, end.X, end.Y);

							p.Dispose();

							if (layer.IsLabelVisible()) 
							{
								string label = translatedVector.GetLabelValue(layer.GetStyle().GetLabelContent());

								if (label != null) 
								{
									float labelwidth = (float)g.MeasureString(label, f).Width;
									labelwidth = (float)this.pixelsToReal(labelwidth * 25.4f, g);
									float labelheight = (float)g.MeasureString(label, f).Height;
									labelheight = (float)this.pixelsToReal(labelheight * 25.4f, g);

									float labelOffsetX = 0;
									float labelOffsetY = 0;

									StringFormat labelStringFormat = new StringFormat();
									// When dX is negative the text is right-aligned to the end
									// point, and the halo is moved left by its width to cover it.
									if (translatedVector.dX >= 0) 
									{
										labelStringFormat.Alignment = StringAlignment.Near;
									} 
									else 
									{
										labelStringFormat.Alignment = StringAlignment.Far;
										labelOffsetX = -labelwidth;
									}

									// When dY is zero or positive the text's bottom sits on the
									// end point, and the halo is moved up by its height to match.
									if (translatedVector.dY >= 0) 
									{
										labelStringFormat.LineAlignment = StringAlignment.Far;
										labelOffsetY = -labelheight;
									} 
									else 
									{
										labelStringFormat.LineAlignment = StringAlignment.Near;
									}

									if (layer.GetStyle().GetLabelHalo() != Color.Transparent) 
									{
										Color halo = layer.GetStyle().GetLabelHalo();
										g.FillRectangle(
											new SolidBrush(Color.FromArgb(100, halo.R, halo.G, halo.B)),
											new RectangleF(
												new PointF((float)end.X + labelOffsetX, (float)end.Y + labelOffsetY), 
												new SizeF(labelwidth, labelheight)));
									}								

									g.DrawString(
										label,
										fReal,
										new SolidBrush(layer.GetStyle().GetLabelColor()), 
										(float)end.X,
										(float)end.Y, 
										labelStringFormat);
								}
							}

							dispCount++;
						}
					}

					/**
					 * Raster
					 * draw it only if it lies within the view rectangle 
					 */
					foreach (DrawRaster raster in rasterCollection) 
					{
						if (!raster.CheckFilter(filter, loc)) 
						{
							continue;
						}

						// Each raster's image file is loaded from rasterFile on every draw.
						if ((raster.x1 + loc.X >= ptLowerLeft.X) ||
							(raster.x2 + loc.X <= ptUpperRight.X) && 
							(raster.y1 + loc.Y >= ptLowerLeft.Y) ||
							(raster.y2 + loc.Y <= ptUpperRight.Y)) 
						{ 	
							PointF start = coordsRealToScaled(raster.ToLocation(), loc);

							try 
							{
								// The using block releases the image after drawing. It is drawn
								// into the rectangle from ToRectangleF, and any load or draw
								// failure is ignored.
								using (Image rasterImage = Image.FromFile(raster.rasterFile))
								g.DrawImage(rasterImage, raster.ToRectangleF());
							} 
							catch (Exception) 
							{
							}

							// The count goes up even when the image could not be loaded.
							dispCount++;
						}
					}
				} 
				catch (Exception) 
				{

				}
			}
            
			// The count covers every layer drawn in this call; for example, 12 points and 3 lines
			// report 15. It replaces {NUMBER} in the localized text.
			if (showStatus)
			{
				/** Set status. */
				SetObjectsText(LangResx.GetString("draw_lblObjects", _language).Replace("{NUMBER}", dispCount.ToString()), false);
			}
		}

		#endregion
	}

}
