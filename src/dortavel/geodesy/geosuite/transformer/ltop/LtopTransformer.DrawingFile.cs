using System;
using System.IO;
using System.Text;    // StringBuilder, Encoding
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using dortavel.geodesy.drawing;
using dortavel.geodesy.fileeditor;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    /// <summary>
    /// dortavel.geodesy.geosuite.transformer.ltop.LtopTransformer.
    /// </summary>
    public partial class LtopTransformer : Transformer
    {
        #region Internal methods
        #region File format convertors

        /// <summary>
        /// Writes the input IPL data to a new drawing file.
        /// </summary>
        /// <param name="iplFile">IPL file.</param>
        /// <param name="drawingFile">New drawing file.</param>
        private void WriteToDrawingFile(string iplFile, ref DrawingFile drawingFile)
        {
            #region 1. Initialize parser

            FileStream iplFileStream = null;
            StreamReader iplFileReader = null;

            // A null path, a missing file, or a failure while opening leaves the reader null. The
            // method then returns without touching the drawing file and without raising.
            if (iplFile != null && File.Exists(iplFile))
            {
                try
                {
                    iplFileStream = new FileStream(iplFile, FileMode.Open, FileAccess.Read);
                    iplFileReader = new StreamReader(iplFileStream, Encoding.Default);
                }
                catch (Exception ex)
                {
                    // Whatever was opened before the failure is closed, and both references are
                    // reset so that section 2 is skipped.
                    if (iplFileReader != null)
                    {
                        iplFileReader.Close();
                    }
                    if (iplFileStream != null)
                    {
                        iplFileStream.Close();
                    }

                    iplFileReader = null;
                    iplFileStream = null;
                }
            }

            #endregion

            #region 2. Read input IPL data, and add it to drawing file

            try
            {
                if (iplFileReader != null)
                {
                    string iplLine = "";
                    Dictionary<string, Point>  dicTerrestrialPoints   = new Dictionary<string, dortavel.geodesy.geosuite.transformer.Point>();
                    Dictionary<string, object[]> dicTerrestrialObs     = new Dictionary<string, object[]>();
                    List<Point>                        lstGnssPoints     = new List<Point>();
                    List<object[]>               lstStdDevPointsAbsRect  = new List<object[]>();
                    List<object[]>               lstStdDevPointsAbsEll   = new List<object[]>();
                    List<object[]>               lstStdDevPointsRelRect  = new List<object[]>();
                    List<object[]>               lstStdDevPointsRelEll   = new List<object[]>();

                    bool isAngularNetwork = false;
                    string networkName;

                    #region 2.1 Skip the FMT header

                    // The first two lines of the listing are a header and are not parsed.
                    for (int i = 0; i < 2; i++)
                    {
                        iplFileReader.ReadLine();
                    }

                    #endregion

                    // One pass of this loop reads one network block. The loop ends after the
                    // observations of an altimetric network, or when the line after the ENDE
                    // marker starts with "DAT: ". Reaching end of file earlier makes ReadLine
                    // return null. The next call on that null throws, and the outer handler closes
                    // the streams and rethrows.
                    while (true)
                    {
                        networkName = iplFileReader.ReadLine();

                        // The network title is recognised in four languages. An altimetric block
                        // has no GNSS, ellipse or rectangle sections, which is why the loop breaks
                        // after its observations.
                        isAngularNetwork = networkName.StartsWith("HOEHENNETZ") ||
                                           networkName.StartsWith("RESEAU ALTIMETR.") ||
                                           networkName.StartsWith("ALTIMETRIC NET") ||
                                           networkName.StartsWith("RETE ALTIMETRICA");

                        #region 2.2 Get the points

                        // Four lines separate the title from the first point line.
                        for (int i = 0; i <= 3; i++)           // Skip 4 lines...
                        {
                            iplFileReader.ReadLine();
                        }

                        iplLine = iplFileReader.ReadLine().PadRight(66);

                        while (iplLine.Substring(0, 30) != "".PadRight(30))
                        {
                            // Column 0 holds the point kind, columns 1-14 the id stored on the
                            // Point, and columns 20-27 the name used as the dictionary key. The
                            // coordinates are in columns 28-41, 42-55 and 56-65. A field that
                            // fails to parse is set to 0 by TryParse, not NaN.
                            string snwId = iplLine.Substring(0, 1);
                            string idSnw = iplLine.Substring(1, 14);
                            string idPla = iplLine.Substring(20, 8).Trim();

                            double e = double.NaN, n = double.NaN, h = double.NaN;

                            double.TryParse(iplLine.Substring(28, 14), out e);
                            double.TryParse(iplLine.Substring(42, 14), out n);
                            double.TryParse(iplLine.Substring(56, 10), out h);

                            // Kinds 0 to 4 all add the point or overwrite its coordinates, so the
                            // last line for a name wins. Any other kind is ignored.
                            switch (snwId)
                            {
                                case "0":
                                    if (!dicTerrestrialPoints.ContainsKey(idPla))
                                    {
                                        dicTerrestrialPoints.Add(idPla, new Point(idSnw, e, n, h));
                                    }
                                    else
                                    {
                                        dicTerrestrialPoints[idPla].SetCoordinates(e, n, h); 
                                    }
                                    break;
                                case "1":
                                    if (dicTerrestrialPoints.ContainsKey(idPla))
                                    {
                                        dicTerrestrialPoints[idPla].SetCoordinates(e, n, h);
                                    }
                                    else
                                    {
                                        dicTerrestrialPoints.Add(idPla, new Point(idSnw, e, n, h));
                                    }
                                    break;
                                case "2":
                                    if (dicTerrestrialPoints.ContainsKey(idPla))
                                    {
                                        dicTerrestrialPoints[idPla].SetCoordinates(e, n, h);
                                    }
                                    else
                                    {
                                        dicTerrestrialPoints.Add(idPla, new Point(idSnw, e, n, h));
                                    }
                                    break;
                                case "3":
                                    if (dicTerrestrialPoints.ContainsKey(idPla))
                                    {
                                        dicTerrestrialPoints[idPla].SetCoordinates(e, n, h);
                                    }
                                    else
                                    {
                                        dicTerrestrialPoints.Add(idPla, new Point(idSnw, e, n, h));
                                    }
                                    break;
                                case "4":
                                    if (dicTerrestrialPoints.ContainsKey(idPla))
                                    {
                                        dicTerrestrialPoints[idPla].SetCoordinates(e, n, h);
                                    }
                                    else
                                    {
                                        dicTerrestrialPoints.Add(idPla, new Point(idSnw, e, n, h));
                                    }
                                    break;
                                default: break;
                            }

                            iplLine = iplFileReader.ReadLine().PadRight(66);
                        }

                        #endregion

                        #region 2.3 Get the terrestrial observations

                        // Padding to 105 keeps every fixed column read below, up to 80+21 = 101,
                        // inside the string even for short lines.
                        iplLine = iplFileReader.ReadLine().PadRight(105);

                        // A line whose first 30 characters are blank ends each section. The same
                        // test closes all the section loops below.
                        while (iplLine.Substring(0, 30) != "".PadRight(30))
                        {
                            string pA    = iplLine.Substring( 2, 8).Trim();
                            string pB    = iplLine.Substring(10, 8).Trim();

                            bool hA      = iplLine.Substring(33, 1) == "1",
                                 hB      = iplLine.Substring(39, 1) == "1",
                                 hAvis   = false,
                                 hBvis   = false;

                            // In an altimetric network the flag in columns 46-47 is stored as
                            // hBvis; otherwise it is stored as hAvis. A trailing '.' is stripped
                            // before comparing it with "1".
                            if (!isAngularNetwork)
                            {
                                hAvis = iplLine.Substring(46, 2).TrimEnd('.').Trim() == "1";
                            }
                            else
                            {
                                hBvis = iplLine.Substring(46, 2).TrimEnd('.').Trim() == "1";
                            }

                            string dA    = iplLine.Substring(48, 26).TrimEnd();
                            string dB    = iplLine.Substring(80, 21).TrimEnd();

                            if (!dicTerrestrialObs.ContainsKey(pA + "->" + pB))
                            {
                                // Record layout: [0] point A, [1] point B, [2] hA, [3] hB, [4]
                                // hAvis, [5] hBvis, [6] dA, [7] dB. The reading code further down
                                // depends on these indices.
                                dicTerrestrialObs.Add(pA + "->" + pB, new object[] { pA, pB, hA, hB, hAvis, hBvis, dA, dB });
                            }
                            else
                            {
                                // When A->B appears again, the flags are only ever OR-ed to true,
                                // never cleared. dB is replaced only when the new line sets hA.
                                object[] obs = dicTerrestrialObs[pA + "->" + pB];

                                if (hA)
                                {
                                    obs[2] = true;
                                    obs[7] = dB;
                                }

                                if (hB)
                                {
                                    obs[3] = true;
                                }

                                if (hAvis)
                                {
                                    obs[4] = true;
                                }

                                if (hBvis)
                                {
                                    obs[5] = true;
                                }

                                dicTerrestrialObs[pA + "->" + pB] = obs;                                
                            }

                            iplLine = iplFileReader.ReadLine().PadRight(105);
                        }

                        #endregion

                        if (isAngularNetwork)
                        {
                            break;
                        }

                        #region 2.4 Get the GNSS points
                        
                        iplLine = iplFileReader.ReadLine().PadRight(35);

                        while (iplLine.Substring(0, 30) != "".PadRight(30))
                        {
                            // A GNSS point takes its name from columns 2-9 and its east and north
                            // from columns 10-19 and 20-29. Its height stays NaN.
                            string id = iplLine.Substring(2, 8).Trim();
                            double e = double.NaN, n = double.NaN, h = double.NaN;

                            double.TryParse(iplLine.Substring(10, 10), out e);
                            double.TryParse(iplLine.Substring(20, 10), out n);

                            lstGnssPoints.Add(new Point(id, e, n, h));

                            iplLine = iplFileReader.ReadLine().PadRight(35);
                        }

                        #endregion

                        #region 2.5 Get the standard deviation ellipses

                        iplLine = iplFileReader.ReadLine().PadRight(80);

                        while (iplLine.Substring(0, 30) != "".PadRight(30))
                        {
                            string id = iplLine.Substring(2, 8).Trim();

                            double e  = double.NaN,
                                   n  = double.NaN,
                                   a  = double.NaN;

                            double.TryParse(iplLine.Substring(10, 10), out e);
                            double.TryParse(iplLine.Substring(20, 10), out n);
                            double.TryParse(iplLine.Substring(30, 10), out a);

                            // A line with text in columns 61-74 is a relative entry and carries
                            // two names, read from columns 48 and 62. Otherwise it is an absolute
                            // entry with only id, e, n and direction.
                            if (iplLine.Substring(61, 14).Trim() != "")
                            {
                                lstStdDevPointsRelEll.Add(new object[] { id, e, n, a, iplLine.Substring(48, 14).TrimEnd(), iplLine.Substring(62, 14).TrimEnd() });
                            }
                            else
                            {
                                lstStdDevPointsAbsEll.Add(new object[] { id, e, n, a });
                            }

                            iplLine = iplFileReader.ReadLine().PadRight(80);
                        }

                        #endregion

                        #region 2.6 Get the standard deviation rectangles

                        iplLine = iplFileReader.ReadLine().PadRight(80);

                        while (iplLine.Substring(0, 30) != "".PadRight(30))
                        {
                            string id = iplLine.Substring(2, 8).Trim();

                            double e = double.NaN,
                                   n = double.NaN,
                                   a = double.NaN;

                            double.TryParse(iplLine.Substring(10, 10), out e);
                            double.TryParse(iplLine.Substring(20, 10), out n);
                            double.TryParse(iplLine.Substring(30, 10), out a);

                            if (iplLine.Substring(61, 14).Trim() != "")
                            {
                                lstStdDevPointsRelRect.Add(new object[] { id, e, n, a, iplLine.Substring(48, 14).TrimEnd(), iplLine.Substring(62, 14).TrimEnd() });
                            }
                            else
                            {
                                lstStdDevPointsAbsRect.Add(new object[] { id, e, n, a });
                            }

                            iplLine = iplFileReader.ReadLine().PadRight(80);
                        }

                        #endregion

                        #region 2.7 Go to the next line

                        // All lines are skipped until "ENDE" appears in columns 56-59, which
                        // closes the block.
                        while (iplLine.Substring(56, 4) != "ENDE")
                        {
                            iplLine = iplFileReader.ReadLine().PadRight(80);
                        }

                        #endregion

                        iplLine = iplFileReader.ReadLine().PadRight(80);

                        // The line after ENDE is either the closing "DAT: " line of the listing or
                        // the line that precedes the next network block. That line is skipped so
                        // the next pass starts on the title.
                        if (iplLine.StartsWith("DAT: "))
                        {
                            break;
                        }

                        iplFileReader.ReadLine();
                    }

                    // The streams are closed as soon as parsing ends. Everything below works only
                    // on the collected data.
                    iplFileReader.Close();
                    iplFileStream.Close();

                    #region 2.8 Create the drawing layers

                    #region 2.8.1 Create (horizontal) control points layer

                    // Point layers are built only when the first adjustment type is not Unchanged.
                    if (LtopSettings.AdjustmentConfiguration.AdjustType[0] != LtopSettings.LtopAdjustment.AdjustmentType.None)
                    {
                        LayerStyle layerStyleHorizControlPts = new LayerStyle(Color.Red, 2f, DashStyle.Solid,
                                                                              null, Color.Red, Color.Transparent,
                                                                              LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                                                                              new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                              1f);
                        DrawEntityCollection   horizControlPts     = new DrawEntityCollection("CONTROL_PTS_H", MainForm.LangResx.GetString("draw_horizControlPts", MainForm.LangCulture),
                                                                                              typeof(DrawPoint), true, layerStyleHorizControlPts);

                        #endregion

                        #region 2.8.2 Create (horizontal) variable points layer

                        LayerStyle layerStyleHorizVariablePts = new LayerStyle(Color.Blue, 1f, DashStyle.Solid,
                                                                               null, Color.Blue, Color.Transparent,
                                                                               LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                                                                               new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                               1f);
                        DrawEntityCollection   horizVariablePts     = new DrawEntityCollection("VARIABLE_PTS_H", MainForm.LangResx.GetString("draw_horizVariablePts", MainForm.LangCulture),
                                                                                              typeof(DrawPoint), true, layerStyleHorizVariablePts);

                        #endregion

                        #region 2.8.2 Fill layers with point data

                        List<string> controlPtsPlaNames = new List<string>();
                        controlPtsPlaNames.AddRange(LtopSettings.Datum.ControlPointsNames[0]);

                        List<string> variablePtsPlaNames = new List<string>();
                        variablePtsPlaNames.AddRange(LtopSettings.Datum.VariablePointsNames[0]);

                        for (int i = 0; i < controlPtsPlaNames.Count; i++)
                        {
                            // A name must match exactly one parsed point, compared at width 14.
                            // When there is no unique match, the datum point list is searched,
                            // again requiring exactly one match. Names found in neither are left
                            // off the layer.
                            KeyValuePair<string, Point>[] pts = dicTerrestrialPoints.Where(s => ((s.Value.Id).ToString().PadRight(14) == (controlPtsPlaNames[i]).PadRight(14))).ToArray();
                            if (pts.Length == 1)
                            {
                                // The dictionary key must be an integer. int.Parse throws
                                // otherwise, and that exception is not caught here, so it ends the
                                // whole conversion through the outer handler.
                                DrawPoint p = new DrawPoint(int.Parse(pts[0].Key), (pts[0].Value.Id).ToString(), pts[0].Value.E, pts[0].Value.N, pts[0].Value.H, DrawPoint.PointSymbol.Square);
                                horizControlPts.Add(p);
                            }
                            else if (LtopSettings.Datum.PointsData != null)
                            {
                                Point[] ptsDatum = LtopSettings.Datum.PointsData.Where(p => ((p.Id).ToString().PadRight(14) == (controlPtsPlaNames[i].PadRight(14)).ToString()))
                                                                               .ToArray();
                                if (ptsDatum.Length == 1)
                                {
                                    // A datum point's id must be an integer text, for the same
                                    // reason.
                                    DrawPoint p = new DrawPoint(int.Parse((ptsDatum[0].Id).ToString()), (ptsDatum[0].Id).ToString(), ptsDatum[0].E, ptsDatum[0].N, ptsDatum[0].H, DrawPoint.PointSymbol.Square);
                                    horizControlPts.Add(p);
                                }
                            }
                        }

                        for (int i = 0; i < variablePtsPlaNames.Count; i++)
                        {
                            KeyValuePair<string, Point>[] pts = dicTerrestrialPoints.Where(s => ((s.Value.Id).ToString().PadRight(14) == (variablePtsPlaNames[i]).PadRight(14))).ToArray();
                            if (pts.Length == 1)
                            {
                                DrawPoint p = new DrawPoint(int.Parse((pts[0].Key).ToString()), (pts[0].Value.Id).ToString(), pts[0].Value.E, pts[0].Value.N, pts[0].Value.H, DrawPoint.PointSymbol.FilledCircle);
                                horizVariablePts.Add(p);
                            }
                            else if (LtopSettings.Datum.PointsData != null)
                            {
                                Point[] ptsDatum = LtopSettings.Datum.PointsData.Where(p => ((p.Id).ToString().PadRight(14) == (variablePtsPlaNames[i].PadRight(14)).ToString()))
                                                                               .ToArray();
                                if (ptsDatum.Length == 1)
                                {
                                    DrawPoint p = new DrawPoint(int.Parse((ptsDatum[0].Id).ToString()), (ptsDatum[0].Id).ToString(), ptsDatum[0].E, ptsDatum[0].N, ptsDatum[0].H, DrawPoint.PointSymbol.FilledCircle);
                                    horizVariablePts.Add(p);
                                }
                            }
                        }

                        #endregion

                        // Both horizontal layers are added even when empty.
                        drawingFile.Add(horizControlPts);
                        drawingFile.Add(horizVariablePts);
                    }

                    #region 2.8.3 Create (vertical) control points layer

                    if (LtopSettings.AdjustmentConfiguration.AdjustType[0] != LtopSettings.LtopAdjustment.AdjustmentType.None)
                    {
                        LayerStyle layerStyleVertControlPts = new LayerStyle(Color.DarkRed, 2f, DashStyle.Solid,
                                                                             null, Color.DarkRed, Color.Transparent,
                                                                             LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                                                                             new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                             1f);
                        DrawEntityCollection   vertControlPts     = new DrawEntityCollection("CONTROL_PTS_V", MainForm.LangResx.GetString("draw_vertControlPts", MainForm.LangCulture),
                                                                                             typeof(DrawPoint), true, layerStyleVertControlPts);

                        #endregion

                        #region 2.8.4 Create (vertical) variable points layer

                        LayerStyle layerStyleVertVariablePts = new LayerStyle(Color.DarkBlue, 1f, DashStyle.Solid,
                                                                              null, Color.DarkBlue, Color.Transparent,
                                                                              LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                                                                              new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                              1f);
                        DrawEntityCollection   vertVariablePts     = new DrawEntityCollection("VARIABLE_PTS_V", MainForm.LangResx.GetString("draw_vertVariablePts", MainForm.LangCulture),
                                                                                             typeof(DrawPoint), true, layerStyleVertVariablePts);

                        #endregion

                        #region 2.8.5 Fill layers with point data

                        // Index 1 of the name lists holds the altimetric control and variable
                        // points, while index 0 holds the planimetric ones.
                        List<string> controlPtsAltNames = new List<string>();
                        controlPtsAltNames.AddRange(LtopSettings.Datum.ControlPointsNames[1]);
                        List<string> variablePtsAltNames = new List<string>();
                        variablePtsAltNames.AddRange(LtopSettings.Datum.VariablePointsNames[1]);

                        for (int i = 0; i < controlPtsAltNames.Count; i++)
                        {
                            KeyValuePair<string, Point>[] pts = dicTerrestrialPoints.Where(s => ((s.Value.Id).ToString().PadRight(14) == (controlPtsAltNames[i]).PadRight(14))).ToArray();
                            if (pts.Length == 1)
                            {
                                DrawPoint p = new DrawPoint(int.Parse((pts[0].Key).ToString()), (pts[0].Value.Id).ToString(), pts[0].Value.E, pts[0].Value.N, pts[0].Value.H, DrawPoint.PointSymbol.Square);
                                vertControlPts.Add(p);
                            }
                            else if (LtopSettings.Datum.PointsData != null)
                            {
                                Point[] ptsDatum = LtopSettings.Datum.PointsData.Where(p => ((p.Id).ToString().PadRight(14) == (controlPtsAltNames[i].PadRight(14)).ToString()))
                                                                               .ToArray();
                                if (ptsDatum.Length == 1)
                                {
                                    DrawPoint p = new DrawPoint(int.Parse((ptsDatum[0].Id).ToString()), (ptsDatum[0].Id).ToString(), ptsDatum[0].E, ptsDatum[0].N, ptsDatum[0].H, DrawPoint.PointSymbol.Square);
                                    vertControlPts.Add(p);
                                }
                            }
                        }

                        for (int i = 0; i < variablePtsAltNames.Count; i++)
                        {
                            KeyValuePair<string, Point>[] pts = dicTerrestrialPoints.Where(s => ((s.Value.Id).ToString().PadRight(14) == (variablePtsAltNames[i]).PadRight(14))).ToArray();
                            if (pts.Length == 1)
                            {
                                DrawPoint p = new DrawPoint(int.Parse((pts[0].Key).ToString()), (pts[0].Value.Id).ToString(), pts[0].Value.E, pts[0].Value.N, pts[0].Value.H, DrawPoint.PointSymbol.FilledCircle);
                                vertVariablePts.Add(p);
                            }
                            else if (LtopSettings.Datum.PointsData != null)
                            {
                                Point[] ptsDatum = LtopSettings.Datum.PointsData.Where(p => ((p.Id).ToString().PadRight(14) == (variablePtsAltNames[i].PadRight(14)).ToString()))
                                                                               .ToArray();
                                if (ptsDatum.Length == 1)
                                {
                                    DrawPoint p = new DrawPoint(int.Parse((ptsDatum[0].Id).ToString()), (ptsDatum[0].Id).ToString(), ptsDatum[0].E, ptsDatum[0].N, ptsDatum[0].H, DrawPoint.PointSymbol.FilledCircle);
                                    vertVariablePts.Add(p);
                                }
                            }
                        }

                        #endregion

                        drawingFile.Add(vertControlPts);
                        drawingFile.Add(vertVariablePts);
                    }

                    #region 2.8.6 Create terrestrial observations layer

                    LayerStyle layerStyleTerrestrialObs = new LayerStyle(Color.DarkOrange, 1f, DashStyle.Solid,
                                                                         null, Color.DarkOrange, Color.Transparent,
                                                                         LayerStyle.GetDefaultFontStyle(typeof(DrawObservationLine)),
                                                                         new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                         1f);
                    DrawEntityCollection   terrestrialObs     = new DrawEntityCollection("OBSERVATIONS_TERRESTRIAL_H", MainForm.LangResx.GetString("draw_terrObs", MainForm.LangCulture),
                                                                                         typeof(DrawObservationLine), true, layerStyleTerrestrialObs);

                    #region 2.8.6.1 fill layer with ipl data (equivalent obs.)

                    // ElementAt re-enumerates the dictionary on each pass. Values are only
                    // replaced, never added or removed, so the index stays valid.
                    for (int i = 0; i < dicTerrestrialObs.Count; i++)
                    {
                        KeyValuePair<string, object[]> ptObs = dicTerrestrialObs.ElementAt(i);

                        if (ptObs.Value != null)
                        {
                            try
                            {
                                string idA = (string)ptObs.Value[0],
                                       idB = (string)ptObs.Value[1];

                                // Both ends must exist in the points dictionary. A missing end
                                // throws KeyNotFoundException, which the empty catch turns into a
                                // skipped observation.
                                Point ptA = dicTerrestrialPoints[idA],
                                      ptB = dicTerrestrialPoints[idB];

                                bool hB = (bool)ptObs.Value[3],
                                     hAvis = (bool)ptObs.Value[4],
                                     hBvis = (bool)ptObs.Value[5];

                                // An observation whose only flag is field 2 (hA) gets no line
                                // here. Only hB, hAvis or hBvis lead to a line.
                                if (hB || hAvis || hBvis)
                                {
                                    bool hB2 = false,
                                         hA2 = false,
                                         hBvis2 = false;

                                    // The reverse record B->A is merged into this one and then set
                                    // to null, so the pair is drawn as a single line. The null
                                    // check above then skips that record when the loop reaches it.
                                    // Its fields 3, 4 and 5 supply the reverse-direction flags.
                                    if (dicTerrestrialObs.ContainsKey(idB + "->" + idA))
                                    {
                                        hB2 = (bool)dicTerrestrialObs[idB + "->" + idA][3];
                                        hA2 = (bool)dicTerrestrialObs[idB + "->" + idA][4];
                                        hBvis2 = (bool)dicTerrestrialObs[idB + "->" + idA][5];
                                        dicTerrestrialObs[idB + "->" + idA] = null;
                                    }

                                    // Each visibility code uses the same scheme: 0 for none, 1 for
                                    // the A->B direction only, 2 for the B->A direction only, and
                                    // 3 for both. For example, hAvis true with hA2 true gives 3,
                                    // and hAvis false with hA2 true gives 2.
                                    int visA = 0;
                                    if (hAvis)
                                    {
                                        if (hA2)
                                            visA = 3;
                                        else
                                            visA = 1;
                                    }
                                    else
                                    {
                                        if (hA2)
                                            visA = 2;
                                    }

                                    int visB = 0;
                                    if (hB)
                                    {
                                        if (hB2)
                                            visB = 3;
                                        else
                                            visB = 1;
                                    }
                                    else
                                    {
                                        if (hB2)
                                            visB = 2;
                                    }

                                    int visAvis = 0;
                                    if (hBvis)
                                    {
                                        if (hBvis2)
                                            visAvis = 3;
                                        else
                                            visAvis = 1;
                                    }
                                    else
                                    {
                                        if (hBvis2)
                                            visAvis = 2;
                                    }

                                    DrawObservationLine obs = new DrawObservationLine(terrestrialObs.Entities.Count,
                                                                                      (ptA.Id).ToString() + "->" + (ptB.Id).ToString(),
                                                                                      ptA.E, ptA.N, ptA.H, ptB.E, ptB.N, ptB.H,
                                                                                      visA, visB, visAvis);
                                    terrestrialObs.Add(obs);
                                }
                            }
                            catch (Exception ex)
                            {

                            }

                        }
                    }

                    // Observation layers are added only when they hold at least one entity. The
                    // ellipse and rectangle layers further down are added even when empty.
                    if (terrestrialObs.Entities.Count > 0)
                    {
                        drawingFile.Add(terrestrialObs);
                    }

                    #endregion

                    #endregion

                    #region 2.8.7 Create terrestrial observations eliminated layer

                    LayerStyle layerStyleTerrestrialObsElim = new LayerStyle(Color.Gray, 1f, DashStyle.Solid,
                                                                             null, Color.Gray, Color.Transparent,
                                                                             LayerStyle.GetDefaultFontStyle(typeof(DrawObservationLine)),
                                                                             new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                             1f);
                    // The discarded layers are created with the flag set to false, unlike the
                    // active layers, which use true.
                    DrawEntityCollection   terrestrialObsElim     = new DrawEntityCollection("OBSERVATIONS_TERRESTRIAL_H_ELIM", MainForm.LangResx.GetString("draw_terrObs", MainForm.LangCulture) + " " + MainForm.LangResx.GetString("draw_discObs", MainForm.LangCulture),
                                                                                             typeof(DrawObservationLine), false, layerStyleTerrestrialObsElim);

                    #region 2.8.7.1 fill layer with meas data  (out. stdev: 9999)

                    Dictionary<string, object[]> terrestrialObsElimFromMeas = new Dictionary<string, object[]>();

                    for (int i = 0; i < _measuresStations.Count; i++)
                    {
                        // A standard deviation of exactly 9999 marks a discarded observation. "F"
                        // is excluded before double.Parse because parsing it would throw. Any
                        // other non-numeric value still throws here, and the exception leaves
                        // through the outer handler, which closes the streams and rethrows.
                        fileeditor.SpecialParsers.MeasuresFile.TerrestrialMeasure[] terrestrialMeasures = _measuresStations[i].Measures.Where(m => m.StdDev != null &&
                                                                                                                                        m.StdDev.ToString().CompareTo("F") != 0 &&
                                                                                                                                        (double.Parse(m.StdDev.ToString()) == 9999) &&
                                                                                                                                        m.ObsType != null &&
                                                                                                                                        (m.ObsType.CompareTo("AZ") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("AP") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("RI") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("RA") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("DS") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("DP") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("DB") == 0 ||
                                                                                                                                         m.ObsType.CompareTo("DW") == 0))
                                                                                    .ToArray();

                        for (int j = 0; j < terrestrialMeasures.Length; j++)
                        {
                            // Point and target names are joined with their type suffix and padded
                            // to 14 characters. This matches the width of the point ids used in
                            // the comparisons further down.
                            string stationPointName = _measuresStations[i].PointName;
                            if (_measuresStations[i].PointType != null)
                                stationPointName += _measuresStations[i].PointType;
                            stationPointName = stationPointName.PadRight(14);

                            string targetName = terrestrialMeasures[j].TargetName;
                            if (terrestrialMeasures[j].TargetType != null)
                                targetName += terrestrialMeasures[j].TargetType;
                            targetName = targetName.PadRight(14);

                            int hA = 0, hB = 0, hAvis = 0;

                            if (terrestrialMeasures[j].ObsType.CompareTo("AZ") == 0||
                                terrestrialMeasures[j].ObsType.CompareTo("AP") == 0||
                                terrestrialMeasures[j].ObsType.CompareTo("RI") == 0||
                                terrestrialMeasures[j].ObsType.CompareTo("RA") == 0)
                            {
                                hA = 1;
                            }
                            if (terrestrialMeasures[j].ObsType.CompareTo("DS") == 0 ||
                                terrestrialMeasures[j].ObsType.CompareTo("DP") == 0 ||
                                terrestrialMeasures[j].ObsType.CompareTo("DB") == 0 ||
                                terrestrialMeasures[j].ObsType.CompareTo("DW") == 0)
                            {
                                hB = 1;
                            }
                            if (terrestrialMeasures[j].ObsType.CompareTo("HW") == 0 ||
                                terrestrialMeasures[j].ObsType.CompareTo("ZD") == 0 ||
                                terrestrialMeasures[j].ObsType.CompareTo("HA")==0)
                            {
                                hAvis = 1;
                            };
                            
                            // The key is built in both directions so that a measurement taken from
                            // the other end lands in the same record. The direction is then
                            // encoded with the same 0/1/2/3 scheme as the adjusted observations.
                            string terrestrialMeasKeyPos = stationPointName + "->" + targetName;
                            string terrestrialMeasKeyNeg = targetName + "->" + stationPointName;

                            if (hA > 0 || hB > 0 || hAvis > 0)
                            {
                                // Record layout: [0] station, [1] target, then the
                                // horizontal-angle, distance and third-kind codes as int.
                                object[] terrestrialObsElimFromIpl = new object[] { stationPointName, targetName, 0, 0, 0 };

                                if (terrestrialObsElimFromMeas.ContainsKey(terrestrialMeasKeyPos))
                                {
                                    terrestrialObsElimFromIpl = terrestrialObsElimFromMeas[terrestrialMeasKeyPos];

                                    if (hA > 0)
                                    {
                                        // Seen from the station: 0 becomes 1, and 2 (reverse
                                        // already present) becomes 3. A code of 1 or 3 is left
                                        // unchanged, so repeated measurements do not alter it.
                                        if ((int)terrestrialObsElimFromIpl[2] == 0)
                                            terrestrialObsElimFromIpl[2] = 1;
                                        else if ((int)terrestrialObsElimFromIpl[2] == 2)
                                            terrestrialObsElimFromIpl[2] = 3;
                                    }
                                    if (hB > 0)
                                    {
                                        if ((int)terrestrialObsElimFromIpl[3] == 0)
                                            terrestrialObsElimFromIpl[3] = 1;
                                        else if ((int)terrestrialObsElimFromIpl[3] == 2)
                                            terrestrialObsElimFromIpl[3] = 3;
                                    }
                                    if (hAvis > 0)
                                    {
                                        if ((int)terrestrialObsElimFromIpl[4] == 0)
                                            terrestrialObsElimFromIpl[4] = 1;
                                        else if ((int)terrestrialObsElimFromIpl[4] == 2)
                                            terrestrialObsElimFromIpl[4] = 3;
                                    }
                                }
                                else if (terrestrialObsElimFromMeas.ContainsKey(terrestrialMeasKeyNeg))
                                {
                                    terrestrialObsElimFromIpl = terrestrialObsElimFromMeas[terrestrialMeasKeyNeg];

                                    if (hA > 0)
                                    {
                                        // Found under the reverse key: 0 becomes 2, and 1 becomes
                                        // 3.
                                        if ((int)terrestrialObsElimFromIpl[2] == 0)
                                            terrestrialObsElimFromIpl[2] = 2;
                                        else if ((int)terrestrialObsElimFromIpl[2] == 1)
                                            terrestrialObsElimFromIpl[2] = 3;
                                    }
                                    if (hB > 0)
                                    {
                                        if ((int)terrestrialObsElimFromIpl[3] == 0)
                                            terrestrialObsElimFromIpl[3] = 2;
                                        else if ((int)terrestrialObsElimFromIpl[3] == 1)
                                            terrestrialObsElimFromIpl[3] = 3;
                                    }
                                    if (hAvis > 0)
                                    {
                                        if ((int)terrestrialObsElimFromIpl[4] == 0)
                                            terrestrialObsElimFromIpl[4] = 2;
                                        else if ((int)terrestrialObsElimFromIpl[4] == 1)
                                            terrestrialObsElimFromIpl[4] = 3;
                                    }
                                }
                                else
                                {
                                    // The first record for a pair is stored under the
                                    // station->target key. Later measurements in either direction
                                    // update this record.
                                    if (hA > 0) terrestrialObsElimFromIpl[2] = 1;
                                    if (hB > 0) terrestrialObsElimFromIpl[3] = 1;
                                    if (hAvis > 0) terrestrialObsElimFromIpl[4] = 1;

                                    if (hA > 0 || hB > 0 || hAvis > 0)
                                        terrestrialObsElimFromMeas.Add(terrestrialMeasKeyPos, terrestrialObsElimFromIpl);
                                }
                            }
                        }
                    }

                    if (terrestrialObsElimFromMeas.Count > 0)
                    {
                        foreach (KeyValuePair<string, object[]> onePtObsElim in terrestrialObsElimFromMeas)
                        {
                            try
                            {
                                string ptAId = onePtObsElim.Value[0].ToString();
                                string ptBId = onePtObsElim.Value[1].ToString();

                                // Ends are matched by the point's id text equal to the padded
                                // name, so the widths must agree. When several points share an id,
                                // the first one is used.
                                Point[] ptsA = dicTerrestrialPoints.Where(p => p.Value.Id != null && (p.Value.Id).ToString() == ptAId).Select(o => o.Value).ToArray();
                                Point[] ptsB = dicTerrestrialPoints.Where(p => p.Value.Id != null && (p.Value.Id).ToString() == ptBId).Select(o => o.Value).ToArray();

                                // Records with an end not found among the listed points are
                                // skipped and produce no line.
                                if (ptsA.Length != 0 && ptsB.Length != 0)
                                {
                                    DrawObservationLine obs = new DrawObservationLine(terrestrialObsElim.Entities.Count,
                                                                                      ptAId + "->" + ptBId,
                                                                                      ptsA[0].E, ptsA[0].N, ptsA[0].H, ptsB[0].E, ptsB[0].N, ptsB[0].H,
                                                                                      (int)onePtObsElim.Value[2], (int)onePtObsElim.Value[3], (int)onePtObsElim.Value[4]);
                                    terrestrialObsElim.Add(obs);
                                }


                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        if (terrestrialObsElim.Entities.Count > 0)
                        {
                            drawingFile.Add(terrestrialObsElim);
                        }
                    }

                    #endregion

                    #endregion

                    #region 2.8.8 Create GNSS observations layer

                    LayerStyle layerStyleGnssObs = new LayerStyle(Color.Black, 2f, DashStyle.Solid,
                                                                  null, Color.Black, Color.Transparent,
                                                                  LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                                                                  new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                  1f);
                    DrawEntityCollection   gnssObs     = new DrawEntityCollection("OBSERVATIONS_GNSS", MainForm.LangResx.GetString("draw_gnssObs", MainForm.LangCulture),
                                                                                 typeof(DrawPoint), true, layerStyleGnssObs);

                    #region 2.8.8.1 Layer filled with meas data

                    LayerStyle layerStyleGnssObsElim = new LayerStyle(Color.Gray, 2f, DashStyle.Solid,
                                                                   null, Color.Gray, Color.Transparent,
                                                                   LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                                                                   new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                   1f);
                    DrawEntityCollection   gnssObsElim     = new DrawEntityCollection("OBSERVATIONS_GNSS_ELIM", MainForm.LangResx.GetString("draw_gnssObs", MainForm.LangCulture) + " " + MainForm.LangResx.GetString("draw_discObs", MainForm.LangCulture),
                                                                                    typeof(DrawPoint), false, layerStyleGnssObsElim);

                    // GNSS points are gathered per session. The same point name seen in two
                    // sessions yields two drawn points.
                    for (int i = 0; i < _measuresSessions.Count; i++)
                    {
                        Dictionary<string, PointD>  gnssPtsOne     = new Dictionary<string, PointD>();
                        List<string> gnssPtsOneElim = new List<string>();

                        for (int j = 0; j < _measuresSessions[i].Measures.Count; j++)
                        {
                            string ptName = _measuresSessions[i].Measures[j].PointType != null ? _measuresSessions[i].Measures[j].PointName + _measuresSessions[i].Measures[j].PointType
                                                                                              : _measuresSessions[i].Measures[j].PointName;

                            bool isOutlyingMeasurement = (_measuresSessions[i].Measures[j].StdDev != null &&
                                                          _measuresSessions[i].Measures[j].StdDev.ToString().CompareTo("F") != 0 &&
                                                          (double.Parse(_measuresSessions[i].Measures[j].StdDev.ToString()) == 9999));

                            PointD pt = new PointD(double.NaN, double.NaN);

                            if (gnssPtsOne.ContainsKey(ptName))
                            {
                                pt = gnssPtsOne[ptName];
                            }

                            try
                            {
                                // An LY value fills X (east) and an LX value fills Y (north).
                                // Other observation types leave the point unchanged. A parse
                                // failure leaves the value as set by TryParse, which is 0.
                                if (_measuresSessions[i].Measures[j].ObsType.Trim() == "LY")
                                    { double v; double.TryParse(_measuresSessions[i].Measures[j].CoordValue.ToString(), out v); pt.X = v; }
                                else if (_measuresSessions[i].Measures[j].ObsType.Trim() == "LX")
                                    { double v; double.TryParse(_measuresSessions[i].Measures[j].CoordValue.ToString(), out v); pt.Y = v; }
                            }
                            catch (Exception ex)
                            {
                            }

                            // A single discarded measurement is enough to put that point of this
                            // session on the discarded layer.
                            if (isOutlyingMeasurement && !gnssPtsOneElim.Contains(ptName)) gnssPtsOneElim.Add(ptName);

                            if (gnssPtsOne.ContainsKey(ptName))
                            {
                                gnssPtsOne[ptName] = pt;
                            }
                            else
                            {
                                gnssPtsOne.Add(ptName, pt);
                            }
                        }

                        foreach (KeyValuePair<string, PointD> ptGBS in gnssPtsOne)
                        {
                            int nr = 0;

                            // Only points that received both an LY and an LX value are drawn. The
                            // NaN start values mark the coordinates still missing.
                            if (!double.IsNaN(ptGBS.Value.X) && !double.IsNaN(ptGBS.Value.Y))
                            {
                                DrawPoint pGnss = new DrawPoint(nr, ptGBS.Key, ptGBS.Value.X, ptGBS.Value.Y, 0d, DrawPoint.PointSymbol.Circle);

                                if (gnssPtsOneElim.Contains(ptGBS.Key))
                                {
                                    gnssObsElim.Add(pGnss);
                                }
                                else
                                {
                                    gnssObs.Add(pGnss);
                                }
                            }
                            nr++;
                        }
                    }

                    if (gnssObs.Entities.Count > 0)
                    {
                        drawingFile.Add(gnssObs);
                    }

                    if (gnssObsElim.Entities.Count > 0)
                    {
                        drawingFile.Add(gnssObsElim);
                    }

                    #endregion

                    #endregion

                    #region 2.8.9 Create terrestrial observations (height difference) layer

                    LayerStyle layerStyleTerrestrialHObs = new LayerStyle(Color.Green, 1f, DashStyle.DashDot,
                                                                          null, Color.Green, Color.Transparent,
                                                                          LayerStyle.GetDefaultFontStyle(typeof(DrawObservationLine)),
                                                                          new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                          1f);
                    DrawEntityCollection   terrestrialHObs     = new DrawEntityCollection("OBSERVATIONS_TERRESTRIAL_V", MainForm.LangResx.GetString("draw_heightDiffObs", MainForm.LangCulture),
                                                                                          typeof(DrawObservationLine), true, layerStyleTerrestrialHObs);

                    #region 2.8.9.1 Fill layer with meas data

                    LayerStyle layerStyleTerrestrialHObsElim = new LayerStyle(Color.Gray, 1f, DashStyle.DashDot,
                                                                               null, Color.Gray, Color.Transparent,
                                                                               LayerStyle.GetDefaultFontStyle(typeof(DrawObservationLine)),
                                                                               new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident),
                                                                               1f);
                    DrawEntityCollection   terrestrialHObsElim     = new DrawEntityCollection("OBSERVATIONS_TERRESTRIAL_V_ELIM", MainForm.LangResx.GetString("draw_heightDiffObs", MainForm.LangCulture) + " " + MainForm.LangResx.GetString("draw_discObs", MainForm.LangCulture),
                                                                                              typeof(DrawObservationLine), false, layerStyleTerrestrialHObsElim);

                    Dictionary<string, object[]> hDiffObs = new Dictionary<string, object[]>();

                    for (int i = 0; i < _measuresStations.Count; i++)
                    {
                        // Only DH measurements feed the height-difference layers.
                        fileeditor.SpecialParsers.MeasuresFile.TerrestrialMeasure[] htMs = _measuresStations[i].Measures.Where(m => m.ObsType != null && (m.ObsType.CompareTo("DH") == 0)).ToArray();

                        for (int j = 0; j < htMs.Length; j++)
                        {
                            string stationPointName = _measuresStations[i].PointName;
                            if (_measuresStations[i].PointType != null)
                                stationPointName += _measuresStations[i].PointType;
                            stationPointName = stationPointName.PadRight(14);

                            string targetName = htMs[j].TargetName;
                            if (htMs[j].TargetType != null)
                                targetName += htMs[j].TargetType;
                            targetName = targetName.PadRight(14);

                            bool isOutlyingMeasurement = (htMs[j].StdDev != null &&
                                                         htMs[j].StdDev.ToString().CompareTo("F") != 0 &&
                                                         (double.Parse(htMs[j].StdDev.ToString()) == 9999));

                            string htKey = stationPointName + "->" + targetName;

                            // If a pair is already stored with the other discard state, the
                            // measurement is stored again under a key ending in "_2". This lets
                            // one pair appear on both the active and the discarded layer. Any
                            // further duplicates are dropped.
                            if (hDiffObs.ContainsKey(htKey))
                            {
                                if ((bool)hDiffObs[stationPointName + "->" + targetName][2] != isOutlyingMeasurement)
                                {
                                    htKey += "_2";
                                }
                            }

                            if (!hDiffObs.ContainsKey (htKey))
                            {
                               hDiffObs.Add(htKey, new object[] { stationPointName, targetName, isOutlyingMeasurement });
                            }
                        }
                    }

                    // These layers are added only when a DH measurement exists and a line was
                    // actually built.
                    if (hDiffObs.Count > 0)
                    {
                        foreach (KeyValuePair<string, object[]> hD in hDiffObs)
                        {
                            try
                            {
                                string ptAId = hD.Value[0].ToString();
                                string ptBId = hD.Value[1].ToString();

                                Point[] ptsA = dicTerrestrialPoints.Where(p => p.Value.Id != null && (p.Value.Id).ToString() == ptAId).Select(o => o.Value).ToArray();
                                Point[] ptsB = dicTerrestrialPoints.Where(p => p.Value.Id != null && (p.Value.Id).ToString() == ptBId).Select(o => o.Value).ToArray();

                                if (ptsA.Length != 0 && ptsB.Length != 0)
                                {
                                    // Height-difference lines pass 4 as the first code and 0 for
                                    // the others, setting them apart from the 0-3 codes of
                                    // horizontal observations.
                                    if (!(bool)hD.Value[2])
                                    {
                                        DrawObservationLine obsH = new DrawObservationLine(terrestrialHObs.Entities.Count, ptAId + "->" + ptBId,
                                                                                      ptsA[0].E, ptsA[0].N, ptsA[0].H, ptsB[0].E, ptsB[0].N, ptsB[0].H, 4, 0, 0);
                                        terrestrialHObs.Add(obsH);
                                    }
                                    else
                                    {
                                        DrawObservationLine obsH = new DrawObservationLine(terrestrialHObsElim.Entities.Count, ptAId + "->" + ptBId,
                                                                                      ptsA[0].E, ptsA[0].N, ptsA[0].H, ptsB[0].E, ptsB[0].N, ptsB[0].H, 4, 0, 0);
                                        terrestrialHObsElim.Add(obsH);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }

                        if (terrestrialHObs.Entities.Count > 0)
                        {
                            drawingFile.Add(terrestrialHObs);
                        }

                        if (terrestrialHObsElim.Entities.Count > 0)
                        {
                            drawingFile.Add(terrestrialHObsElim);
                        }
                    }

                    #endregion

                    #endregion

                    #region 2.8.10 Create standard deviation ellipse and rectangle layers

                    // The ellipses and rectangles are built only under the same adjustment-type
                    // test as the point layers.
                    if (LtopSettings.AdjustmentConfiguration.AdjustType[0] != LtopSettings.LtopAdjustment.AdjustmentType.None)
                    {
                        DrawEntityCollection layerStdDevPointsAbsEll = null;

                        // A confidence level of exactly 95 selects the confidence-ellipse
                        // captions. Any other value selects the error-ellipse captions.
                        if (LtopSettings.QualityReliability.ConfidenceLevel == 95)
                        {
                            layerStdDevPointsAbsEll = new DrawEntityCollection("ABSOLUTE_ELLIPSES", MainForm.LangResx.GetString("draw_ellipsesConfAbs", MainForm.LangCulture),
                                                                               typeof(DrawEllipse),
                                                                               true, null);
                        }
                        else
                        {
                            layerStdDevPointsAbsEll = new DrawEntityCollection("ABSOLUTE_ELLIPSES", MainForm.LangResx.GetString("draw_ellipsesErrAbs", MainForm.LangCulture),
                                                                               typeof(DrawEllipse),
                                                                               true, null);
                        }

                        for (int i = 0; i < lstStdDevPointsAbsEll.Count; i++)
                        {
                            try
                            {
                                string id   = (string)lstStdDevPointsAbsEll[i][0];
                                // The semi-axis values from the listing are divided by 1000 before
                                // drawing, so 12.5 in the listing becomes 0.0125 in map units.
                                double e    = (double)lstStdDevPointsAbsEll[i][1] / 1000.0;
                                double n    = (double)lstStdDevPointsAbsEll[i][2] / 1000.0;
                                double dirU = (double)lstStdDevPointsAbsEll[i][3];

                                // This lookup is keyed by the name read from columns 20-27 of the
                                // points section. An id with no matching point throws
                                // KeyNotFoundException, and int.Parse throws on a non-numeric id.
                                // Either way the catch below drops only this one ellipse.
                                Point point = dicTerrestrialPoints[id];

                                // The listing gives the axis direction in units of 400 per full
                                // turn, clockwise from north, while the ellipse takes degrees
                                // counted the other way from east. So dirU * 360 / 400 turns the
                                // units into degrees, and 450 minus that, modulo 360, flips the
                                // sense and moves the origin. For example, dirU = 0 gives 450 %
                                // 360 = 90, dirU = 100 gives 360 % 360 = 0, and dirU = 250 gives
                                // 225. C# % keeps the sign of the dividend, so dirU above 500
                                // gives a negative angle: dirU = 600 gives 540, so 450 - 540 =
                                // -90.
                                DrawEllipse o = new DrawEllipse(int.Parse(id), (dicTerrestrialPoints[id].Id).ToString() + "\n(" + LtopSettings.QualityReliability.ConfidenceLevel + "%)", point.E, point.N, e, n, (450 - dirU * 360 / 400) % 360);
                                
                                layerStdDevPointsAbsEll.Add(o);
                            }
                            catch (Exception ex)
                            {

                            }
                        }

                        DrawEntityCollection layerStdDevPointsRelEll = null;

                        if (LtopSettings.QualityReliability.ConfidenceLevel == 95)
                        {
                            layerStdDevPointsRelEll = new DrawEntityCollection("RELATIVE_ELLIPSES", MainForm.LangResx.GetString("draw_ellipsesConfRel", MainForm.LangCulture),
                                                                                                                            typeof(DrawEllipse),
                                                                                                                            true, null);
                        }
                        else
                        {
                            layerStdDevPointsRelEll = new DrawEntityCollection("RELATIVE_ELLIPSES", MainForm.LangResx.GetString("draw_ellipsesErrRel", MainForm.LangCulture),
                                                                                                                            typeof(DrawEllipse),
                                                                                                                            true, null);
                        }
                        for (int i = 0; i < lstStdDevPointsRelEll.Count; i++)
                        {
                            try
                            {
                                string id   = (string)lstStdDevPointsRelEll[i][0];
                                double e    = (double)lstStdDevPointsRelEll[i][1] / 1000.0;
                                double n    = (double)lstStdDevPointsRelEll[i][2] / 1000.0;
                                double dirU = (double)lstStdDevPointsRelEll[i][3];

                                Point point = dicTerrestrialPoints[id];

                                // A relative ellipse is labelled with the two point names read
                                // from its line, then the confidence level, e.g. "12 - 15\n(95%)".
                                DrawEllipse o = new DrawEllipse(int.Parse(id),
                                                                lstStdDevPointsRelEll[i][4].ToString() + " - " + lstStdDevPointsRelEll[i][5].ToString() + "\n(" + LtopSettings.QualityReliability.ConfidenceLevel + "%)",
                                                                point.E, point.N, e, n, (450 - dirU * 360 / 400) % 360);

                                layerStdDevPointsRelEll.Add(o);
                            }
                            catch (Exception ex)
                            {

                            }
                        }

                        drawingFile.Add(layerStdDevPointsAbsEll);
                        drawingFile.Add(layerStdDevPointsRelEll);

                        DrawEntityCollection layerStdDevRecAbs = new DrawEntityCollection("ABSOLUTE_RECTANGLES", MainForm.LangResx.GetString("draw_rectanglesAbs", MainForm.LangCulture),
                                                                                          typeof(DrawRectangle),
                                                                                          true, null);
                        for (int i = 0; i < lstStdDevPointsAbsRect.Count; i++)
                        {
                            try
                            {
                                string id   = (string)lstStdDevPointsAbsRect[i][0];
                                // The rectangle uses the same /1000 scaling and direction
                                // conversion as the ellipses.
                                double e    = (double)lstStdDevPointsAbsRect[i][1] / 1000.0;
                                double n    = (double)lstStdDevPointsAbsRect[i][2] / 1000.0;
                                double dirU = (double)lstStdDevPointsAbsRect[i][3];

                                Point point = dicTerrestrialPoints[id];

                                DrawRectangle o = new DrawRectangle(int.Parse(id), (dicTerrestrialPoints[id].Id).ToString(), point.E, point.N, e, n, (450 - dirU * 360 / 400) % 360);

                                layerStdDevRecAbs.Add(o);
                            }
                            catch (Exception ex)
                            {

                            }
                        }

                        DrawEntityCollection layerStdDevRecRel = new DrawEntityCollection("RELATIVE_RECTANGLES", MainForm.LangResx.GetString("draw_rectanglesRel", MainForm.LangCulture),
                                                                                          typeof(DrawRectangle),
                                                                                          true, null);
                        for (int i = 0; i < lstStdDevPointsRelRect.Count; i++)
                        {
                            try
                            {
                                string id   = (string)lstStdDevPointsRelRect[i][0];
                                double e    = (double)lstStdDevPointsRelRect[i][1] / 1000.0;
                                double n    = (double)lstStdDevPointsRelRect[i][2] / 1000.0;
                                double dirU = (double)lstStdDevPointsRelRect[i][3];


                                Point point = dicTerrestrialPoints[id];

                                // A relative rectangle is labelled with the two names read from
                                // its line and has no confidence suffix.
                                DrawRectangle o = new DrawRectangle(int.Parse(id), lstStdDevPointsRelRect[i][4].ToString() + " - " +
                                                                                   lstStdDevPointsRelRect[i][5].ToString(),
                                                                                   point.E, point.N, e, n, (450 - dirU * 360 / 400) % 360);

                                layerStdDevRecRel.Add(o);
                            }
                            catch (Exception ex)
                            {

                            }
                        }

                        drawingFile.Add(layerStdDevRecAbs);
                        drawingFile.Add(layerStdDevRecRel);
                    }
                    #endregion

                    #endregion
                }
            }
            catch (Exception e)
            {
                // Any failure during parsing or layer building closes both streams before the
                // exception is passed on. Layers already added to the drawing file stay there.
                if (iplFileReader != null)
                {
                    iplFileReader.Close();
                }
                if (iplFileStream != null)
                {
                    iplFileStream.Close();
                }

                throw e;
            }

            #endregion
        }
        #endregion
        #endregion
    }
}
