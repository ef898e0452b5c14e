/*
 * Routes find, replace, go-to, selection and query calls for a document window to whichever view
 * is visible: the grid editor, the rich text box, or the web browser used for HTML reports and KML
 * maps. The load routines choose that view. LoadTextFile shows HTML in the browser, wrapping
 * reports in a table-of-contents page and turning KML placemarks into script calls on a map page,
 * and shows other text in the rich text box. LoadGridFile opens the file in the grid and shows
 * toolbars that depend on its format. Most routing methods test Visible, so a load routine has to
 * run first. Grid events then keep the warnings window, status bar and parent menus in step with
 * edits and selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using mshtml;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.Properties;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using WeifenLuo.WinFormsUI.Docking;
using Point = System.Drawing.Point;

namespace dortavel.geodesy.geosuite
{
    public partial class FileWindow : DockContent
    {
        #region internal methods common to GridEdit and RichTextBox
        /// <summary>
        /// Returns the next match, or null when there is none. The result's type depends on the
        /// view: a Point for the grid, an Int32 character index for the rich text box, and an
        /// IHTMLTxtRange for the browser. Callers pass the returned object back as lastFound, so
        /// the next search continues after it, or before it in reverse.
        /// </summary>
        internal object Find(string textString, FindInMode findIn, String lineTypeDescr, bool matchCase, bool matchWord, bool useRegExp, Boolean reverse, Object lastFound)
        {
            // The grid runs its own search. findIn is passed as its int value, and reverse selects
            // FindReverse instead of Find.
            if (this.gridEdit1.Visible)
            {
                Point position;
                if (!reverse)
                {
                    position = this.gridEdit1.Find(textString, (int) findIn, lineTypeDescr, matchCase, matchWord, useRegExp, lastFound);
                }
                else
                {
                    position = this.gridEdit1.FindReverse(textString, (int)findIn, lineTypeDescr, matchCase, matchWord, useRegExp, lastFound);
                }
                // The grid reports no match as an empty Point, which is turned into null here.
                if (!position.IsEmpty) return position; else return null;
            }

            if (richTextBox1.Visible)
            {
                // The options are built by adding enum values. MatchCase is assigned rather than
                // added, and WholeWord and Reverse are added after it. For example, matchCase plus
                // reverse gives MatchCase + Reverse.
                Int32 searchOptions = 0;
                if (matchCase || matchWord || reverse)
                {
                    if (matchCase) searchOptions = (Int32)RichTextBoxFinds.MatchCase;
                    if (matchWord) searchOptions += (Int32)RichTextBoxFinds.WholeWord;
                    if (reverse) searchOptions += (Int32)RichTextBoxFinds.Reverse;
                }

                Int32 startPos = 0;
                Int32 endPos = richTextBox1.TextLength;
                // Only an Int32 from an earlier rich text search narrows the range. A forward
                // search starts one past the previous hit, and a reverse search ends one before
                // it. With lastFound 10, a forward search scans from 11 to TextLength.
                if (lastFound != null && lastFound.GetType() == typeof(Int32))
                {
                    if (!reverse) startPos = (Int32) lastFound + 1;
                    else endPos = (Int32)lastFound - 1;
                }

                Int32 index = -1;
                // RichTextBox.Find returns -1 when the text is not in the range and selects the
                // text it finds, so the match is highlighted when its index is returned.
                index = richTextBox1.Find(textString, startPos, endPos, (RichTextBoxFinds) searchOptions);
                if (index > -1) return index;
                else return null;
            }
            else // HTML or KML
            {
                // These flags go to the MSHTML findText call. They reuse the MatchCase and
                // WholeWord enum values, and reverse adds 1.
                Int32 searchFlags = 0;
                if (matchCase || matchWord || reverse)
                {
                    if (matchCase) searchFlags = (Int32)RichTextBoxFinds.MatchCase;
                    if (matchWord) searchFlags += (Int32)RichTextBoxFinds.WholeWord;
                    if (reverse) searchFlags += 1;
                }
                // Any exception on the browser path, for example a missing frame, document or
                // body, ends the search with null, the same result as no match.
                try
                {
                    IHTMLDocument2 doc = null;
                    // When the browser shows the report wrapper page from the install folder,
                    // compared without regard to case, the text to search sits in its frame at
                    // index 1. Otherwise, as for the KML map, the top document is searched.
                    if (this.webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf((Program.GetInstallDir() + @"report" + Path.DirectorySeparatorChar + @"report.html").ToLowerInvariant()) > -1)
                        doc = this.webBrowser1.Document.Window.Frames[1].Document.DomDocument as IHTMLDocument2;
                    else // KML
                        doc = webBrowser1.Document.DomDocument as IHTMLDocument2;

                    // A text range over the whole body is the starting point when there is no
                    // earlier hit.
                    IHTMLTxtRange txtRange = (doc.body as IHTMLBodyElement).createTextRange();
                    if (lastFound != null)
                    {
                        // The previous hit range is moved one word forward and its end is
                        // stretched to the end of the body, so the search resumes after the last
                        // match instead of finding it again.
                        IHTMLTxtRange range = (IHTMLTxtRange)lastFound;
                        range.moveStart("word", 1);
                        range.setEndPoint("EndToEnd", txtRange);
                        txtRange = range;
                    }

                    // On success the range shrinks to the match. Selecting it highlights the hit,
                    // and the range itself is returned to serve as the next lastFound.
                    if (txtRange.findText(textString, 0, searchFlags))
                    {
                        try
                        {
                            txtRange.select();
                            return txtRange;
                        }
                        catch (Exception) { return null; }
                    }
                    else return null;
                }
                catch (Exception) { return null; }
            }
        }

        /// <summary>
        /// Replaces only the match that is currently selected. The grid receives the position and
        /// all options. In the text view the selection must start at position, have the length of
        /// the search string, and equal it when both sides are lowercased. Otherwise false is
        /// returned and nothing changes, so a stale position is never replaced.
        /// </summary>
        internal bool Replace(String findString, Boolean matchCase, Boolean matchWord, Boolean regExp, String replaceString, Object position)
        {
            if (this.gridEdit1.Visible)
            {
                return this.gridEdit1.Replace(findString, matchCase, matchWord, regExp, replaceString, position);
            }
            else
            {
                if (richTextBox1.SelectionStart == (int)position && richTextBox1.SelectionLength == findString.Length && richTextBox1.SelectedText.ToLower() == findString.ToLower())
                {
                    // Assigning SelectedText swaps the selected match for the replacement in the
                    // rich text box.
                    richTextBox1.SelectedText = replaceString;
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Takes a 1-based line and column. In the text view, values out of range are clamped
        /// before the caret is placed with an empty selection.
        /// </summary>
        internal void GoTo(Int32 line, Int32 column)
        {
            if (gridEdit1.Visible)
            {
                gridEdit1.GoTo(line, column);
            }
            else
            {
                // For example, with 5 lines a line of 9 becomes 5 and a line of 0 becomes 1. The
                // column is then limited to that line's length and raised to at least 1.
                if (line > richTextBox1.Lines.Length) line = richTextBox1.Lines.Length;
                else if (line < 1) line = 1;
                if (column > richTextBox1.Lines[line - 1].Length) column = richTextBox1.Lines[line - 1].Length;
                else if (column < 1) column = 1;
                // The line is converted to the 0-based index the control expects. The caret offset
                // is the line start plus column minus 1.
                int currLine = richTextBox1.GetFirstCharIndexFromLine(line - 1);
                richTextBox1.SelectionStart = currLine + column - 1;
                richTextBox1.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Only the grid answers row queries. For any other view, changes is set to null and null
        /// is returned. whereStatement is passed by ref, so the grid can hand back a modified
        /// statement.
        /// </summary>
        internal int[] SelectRows(string lineTypeDescr, ref string whereStatement, string updateStatement, bool checkOnly, out List<KeyValuePair<string, object>>[] changes)
        {
            if (gridEdit1.Visible)
            {
                return this.gridEdit1.SelectRows(lineTypeDescr, ref whereStatement, updateStatement, checkOnly, out changes);
            }
            changes = null;
            return null;
        }

        /// <summary>
        /// Expressions are evaluated only against grid cells. Any other view returns null.
        /// </summary>
        internal String EvaluateExpression(string expression, Int32 increment, int rowId, int colId)
        {
            if (gridEdit1.Visible)
            {
                return this.gridEdit1.EvaluateExpression(expression, increment, rowId, colId);
            }
            return null;
        }

        /// <summary>
        /// Returns the grid's result, or 0 when no grid is shown.
        /// </summary>
        internal Int32 UpdateColumn(string expression, Int32 mode)
        {
            if (gridEdit1.Visible)
            {
                return this.gridEdit1.UpdateColumn(expression, mode);
            }
            return 0;
        }

        /// <summary>
        /// Forwards to the static GridEdit method, but only when this window shows a grid.
        /// </summary>
        internal void WaitForCellSelection(Thread thread)
        {
            if (gridEdit1.Visible)
            {
                GridEdit.WaitForCellSelection(thread);
            }
        }

        /// <summary>
        /// After a replace-all, the grid groups the last replacesCount history operations. The text
        /// view keeps no such history here.
        /// </summary>
        internal void UpdateHistoryAfterReplaceAll(int replacesCount)
        {
            if (gridEdit1.Visible)
            {
                gridEdit1.History.GroupLastOperations(replacesCount);
            }
        }
        #endregion

        #region other internals methods
        /// <summary>
        /// Focus goes to the grid when it is shown. In every other case it goes to the rich text
        /// box.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (gridEdit1.Visible) gridEdit1.Focus();
            else richTextBox1.Focus();
        }

        /// <summary>
        /// Returns two points that bound the current selection, or null when no grid or text view
        /// is shown or when any step throws, for example when the grid selection has no rows.
        /// </summary>
        internal Point[] GetSelectionPosition()
        {
            try
            {
                if (gridEdit1.Visible)
                {
                    int[] cols = gridEdit1.GetSelection().Cols;
                    int[] rows = gridEdit1.GetSelection().Rows;
                    // The first row and column entries give the top-left cell, and element 0 of
                    // its location pair is used. The last entries give the bottom-right cell, and
                    // element 1 of its pair is used.
                    Point topLeftCell = gridEdit1.GetCellLocation(rows[0], cols[0])[0];
                    Point botRightCell = gridEdit1.GetCellLocation(rows[rows.Length - 1], cols[cols.Length - 1])[1];
                    return new Point[] { topLeftCell, botRightCell };
                }
                if (richTextBox1.Visible)
                {
                    Point topLeftCell = richTextBox1.GetPositionFromCharIndex(richTextBox1.SelectionStart);
                    Point botRightCell = richTextBox1.GetPositionFromCharIndex(richTextBox1.SelectionStart + richTextBox1.SelectionLength);
                    // The bottom point is moved down by the font size in points, so the region
                    // covers the height of the selected line and not only its top edge.
                    botRightCell.Y += (int)richTextBox1.Font.SizeInPoints;
                    // Only the text view's points are converted with this window's PointToScreen.
                    // The grid's points are returned as GetCellLocation gives them.
                    return new Point[] { this.PointToScreen(topLeftCell), this.PointToScreen(botRightCell) };
                }
                return null;
            }
            catch (Exception) { return null; }
        }

        internal String[] GetImportFormats()
        {
            // Import formats exist only for grid files. Any other view returns null.
            if (gridEdit1.Visible) return this.gridEdit1.GetImportFormats();
            return null;
        }

        internal String[] GetExportFormats()
        {
            // Export formats exist only for grid files. Any other view returns null.
            if (gridEdit1.Visible) return this.gridEdit1.GetExportFormats();
            return null;
        }

        internal void SetVerticalScroll(int scrollValue)
        {
            if (gridEdit1.Visible)
            {
                // The scroll handler is detached while the position is set, so this programmatic
                // scroll does not run gridEdit1_VerticalScroll. It is attached again right after.
                gridEdit1.VerticallyScrolled -= gridEdit1_VerticalScroll;
                gridEdit1.SetVerticalScroll(scrollValue);
                gridEdit1.VerticallyScrolled += gridEdit1_VerticalScroll;
            }
        }
        #endregion

        #region internal methods for grid files only
        /// <summary>
        /// Both this window and the other one must show grids. Otherwise null is returned and
        /// differences is left as it was.
        /// </summary>
        internal WarningMessage[] Compare(FileWindow file, Int32 mode, Double[] translations, string outputfile, string outputwindow, ref dortavel.geodesy.fileeditor.FileComparer.CoordinatesDifferences[] differences)
        {
            if (this.gridEdit1.Visible && file.gridEdit1.Visible)
            {
                return this.gridEdit1.Compare(file.gridEdit1, mode, translations, outputfile, outputwindow, ref differences);
            }
            return null;
        }
        #endregion

        #region private routines for file loading
        private void LoadTextFile()
        {
            // HTML files go to the browser view, and all other files go to the rich text box.
            // LockFile(true) is called before the browser is filled.
            if (MainForm.IsHtmlFile(_file))
            {
                LockFile(true);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Visible = true;

                if (_file != null && File.Exists(_file))
                {
                    try
                    {
                        // The whole file is read to look for the report marker or a kml tag. Any
                        // failure here or below falls back to plain navigation to the file.
                        string text = File.ReadAllText(_file);
                        Application.DoEvents();
                        // Both special views need a browser major version above 6. Older browsers
                        // just navigate to the file.
                        if (text.IndexOf("<!-- dortavel GeoSuite Report 1.0 -->") > -1 && webBrowser1.Version.Major > 6)
                        {
                            // The wrapper page in the install folder's report directory receives
                            // the report path through the main parameter and a localized
                            // table-of-contents title.
                            string stripFile = Program.GetInstallDir() + @"report" + Path.DirectorySeparatorChar + @"report.html";
                            string tableOfContent = _file;
                            try
                            {
                                // Reports on a network drive are copied to a temporary file, and
                                // the wrapper receives the copy. If the drive type cannot be read,
                                // a path starting with two backslashes is treated the same way.
                                DriveInfo drive = new DriveInfo(Path.GetPathRoot(_file));
                                if (drive.DriveType == DriveType.Network)
                                {
                                    string tmpFile = Program.GetTempFile();
                                    File.Copy(_file, tmpFile, true);
                                    tableOfContent = tmpFile;
                                }
                            }
                            catch (Exception)
                            {
                                if (_file.StartsWith(@"\\"))
                                {
                                    string tmpFile = Program.GetTempFile();
                                    File.Copy(_file, tmpFile, true);
                                    tableOfContent = tmpFile;
                                }
                            }

                            // Reports containing the text LNAUS are opened directly instead of
                            // through the wrapper.
                            if (text.Contains("LNAUS"))
                                webBrowser1.Navigate(@"file://" + _file);
                            else
                                webBrowser1.Navigate(@"file://" + stripFile + @"?main=" + tableOfContent + @"&title=" + Program.LangResx.GetString("file_htmlTableOfContents", Program.Options.LangCulture));
                        }
                        else if (text.IndexOf("<kml") > -1 && webBrowser1.Version.Major > 6)
                        {
                            // The map page is loaded from a web address with the current time
                            // appended as its query, so each load requests a different URL.
                            string mapKml = @"http://maps.example/geosuite/map_kml.html?" + DateTime.Now.ToString("yyyMMddhhmmss");
                            webBrowser1.ScrollBarsEnabled = false;
                            webBrowser1.Navigate(mapKml);
                            Application.DoEvents();
                            // Messages are pumped every 500 ms until the page reports Complete.
                            // The script functions called below (addMarker, addLine, addPolygon,
                            // createMap) are invoked only after this. The loop ends only when
                            // ReadyState is Complete.
                            while (webBrowser1.ReadyState != WebBrowserReadyState.Complete)
                            {
                                Application.DoEvents();
                                Thread.Sleep(500);
                            }

                            XmlDocument docKml = new XmlDocument();
                            // With no resolver, XmlDocument.Load does not fetch external DTDs or
                            // entities that the KML may reference.
                            docKml.XmlResolver = null;
                            docKml.Load(_file);
                            XmlNodeList placemarks = docKml.GetElementsByTagName("Placemark");

                            if (placemarks != null)
                            {
                                // Each placemark is read into a name, a description, one point,
                                // one line string, one outer ring string and a set of inner rings,
                                // and these are then passed to the map script.
                                foreach (XmlNode mark in placemarks)
                                {
                                    String name = null;
                                    String descr = null;
                                    String line = null;
                                    String polyo = null;
                                    String polyi = null;
                                    Boolean ringStarted = false;
                                    // NaN marks a placemark with no point. A marker is added only
                                    // when both values have been parsed.
                                    Double lon = Double.NaN, lat = Double.NaN;

                                    ReframeTransformer trafo = new ReframeTransformer(new ReframeSettings
                                                                                      {
                                                                                          InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D,
                                                                                          OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M
                                                                                      });
                                    // A parse failure, such as a coordinate that is not a number,
                                    // stops reading this placemark's remaining children. Whatever
                                    // was collected before the failure is still sent below.
                                    try
                                    {
                                        foreach (XmlNode node in mark.ChildNodes)
                                        {
                                            // Element names are compared in lowercase, so Point
                                            // and point both match. Any other element is ignored.
                                            switch (node.Name.ToLower())
                                            {
                                                case "name": name = node.InnerText; break;
                                                // Literal CDATA markers left in the description text
                                                // are removed before it is shown.
                                                case "description": descr = node.InnerText.Replace("<![CDATA[", "").Replace("]]>", ""); break;
                                                case "point":
                                                    {
                                                        foreach (XmlNode coordNode in node.ChildNodes)
                                                        {
                                                            if (coordNode.Name.ToLower() == "coordinates")
                                                            {
                                                                // Only the first two comma fields are read,
                                                                // longitude first. "7.4,46.9,500" gives lon 7.4 and
                                                                // lat 46.9, and the altitude is dropped. If a Point
                                                                // has several coordinates children, the last one
                                                                // wins.
                                                                string[] coord = coordNode.InnerText.Split(',');
                                                                lon = Double.Parse(coord[0], System.Globalization.CultureInfo.InvariantCulture);
                                                                lat = Double.Parse(coord[1], System.Globalization.CultureInfo.InvariantCulture);
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case "linestring":
                                                    {
                                                        foreach (XmlNode coordNode in node.ChildNodes)
                                                        {
                                                            if (coordNode.Name.ToLower() == "coordinates")
                                                            {
                                                                foreach (string coord in coordNode.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                                                                {
                                                                    // Each whitespace-separated tuple of the coordinates
                                                                    // text becomes "lon,lat;". Tuples with fewer than two
                                                                    // fields are skipped. For example, "7.1,46.2,0"
                                                                    // becomes "7.1,46.2;".
                                                                    string[] coords = coord.Replace(" ", "").Replace("\r", "").Split(',');
                                                                    if (coords.Length >= 2)
                                                                    {
                                                                        if (line == null) line = "";
                                                                        // The values are read and written with a dot as the
                                                                        // decimal separator, as KML has them.
                                                                        line += Double.Parse(coords[0], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Double.Parse(coords[1], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case "polygon":
                                                    {
                                                        foreach (XmlNode bIntoNode in node.ChildNodes)
                                                        {
                                                            // The outer ring builds polyo in the same "lon,lat;"
                                                            // form as a line. The points of several outer rings
                                                            // would all be joined into one string.
                                                            if (bIntoNode.Name.ToLower() == "outerboundaryis")
                                                            {
                                                                foreach (XmlNode ringNode in bIntoNode.ChildNodes)
                                                                {
                                                                    if (ringNode.Name.ToLower() == "linearring")
                                                                    {
                                                                        foreach (XmlNode coordNode in ringNode.ChildNodes)
                                                                        {
                                                                            if (coordNode.Name.ToLower() == "coordinates")
                                                                            {
                                                                                foreach (string coord in coordNode.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                                                                                {
                                                                                    string[] coords = coord.Replace(" ", "").Replace("\r", "").Split(',');
                                                                                    if (coords.Length >= 2)
                                                                                    {
                                                                                        if (polyo == null) polyo = "";
                                                                                        polyo += Double.Parse(coords[0], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Double.Parse(coords[1], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (bIntoNode.Name.ToLower() == "innerboundaryis")
                                                            {
                                                                // Each inner ring's coordinates node is wrapped in
                                                                // braces. Rings with points a and b give "{ a; } {
                                                                // b; }": the first point of the first ring opens "{
                                                                // ", each later ring opens " { ", and " }" closes
                                                                // each ring.
                                                                foreach (XmlNode ringNode in bIntoNode.ChildNodes)
                                                                {
                                                                    if (ringNode.Name.ToLower() == "linearring")
                                                                    {
                                                                        foreach (XmlNode coordNode in ringNode.ChildNodes)
                                                                        {
                                                                            if (coordNode.Name.ToLower() == "coordinates")
                                                                            {
                                                                                foreach (string coord in coordNode.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                                                                                {
                                                                                    string[] coords = coord.Replace(" ", "").Replace("\r", "").Split(',');
                                                                                    if (coords.Length >= 2)
                                                                                    {
                                                                                        if (polyi == null) polyi = "{ ";
                                                                                        else if (!ringStarted) polyi += " { ";
                                                                                        ringStarted = true;
                                                                                        polyi += Double.Parse(coords[0], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Double.Parse(coords[1], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                                                                                    }
                                                                                }
                                                                                // This closing brace ends the ring of this
                                                                                // coordinates node when it had any points.
                                                                                if (ringStarted) polyi += " }";
                                                                                // Reset so the next coordinates node opens a new
                                                                                // brace, and a node without usable points adds no
                                                                                // empty pair.
                                                                                ringStarted = false;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                    catch (Exception) { }

                                    // The collected geometry is passed to the page's script
                                    // functions. A failing script call is ignored, and the loop
                                    // moves on to the next placemark.
                                    try
                                    {
                                        if (!(Double.IsNaN(lon) || Double.IsNaN(lat)))
                                        {
                                            webBrowser1.Document.InvokeScript("addMarker", new object[] { name, lon.ToString(System.Globalization.CultureInfo.InvariantCulture), lat.ToString(System.Globalization.CultureInfo.InvariantCulture), descr });
                                        }
                                        if (line != null)
                                        {
                                            webBrowser1.Document.InvokeScript("addLine", new object[] { name, line, descr });
                                        }
                                        if (polyo != null)
                                        {
                                            // A polygon without holes receives an empty inner
                                            // string instead of null.
                                            if (polyi == null) polyi = "";
                                            webBrowser1.Document.InvokeScript("addPolygon", new object[] { name, polyo, polyi, descr });
                                        }
                                    }
                                    catch (Exception) { }
                                }
                                // The vector scale is 0 unless the arrows option is checked, in
                                // which case the last saved KML vector scale is used. The map is
                                // created once, after all placemarks, at the browser's client
                                // size.
                                float vScale = 0f;
                                if (mnuCtxtHtmlDisplayArrows.Checked)
                                    vScale = Settings.Default.LastKmlVectorScale;
                                webBrowser1.Document.InvokeScript("createMap", new object[] { webBrowser1.ClientSize.Width, webBrowser1.ClientSize.Height, vScale });
                            }
                        }
                        else webBrowser1.Navigate(@"file://" + _file);
                    }
                    catch (Exception) { webBrowser1.Navigate(@"file://" + _file); }
                }
                else
                {
                    try
                    {
                        webBrowser1.Navigate(_file);
                    }
                    catch (Exception) { }
                }

                // The document type is decided by the browser's current URL: a URL containing
                // /map_kml.html means a KML map, and anything else means HTML.
                if (webBrowser1.Url != null && webBrowser1.Url.AbsoluteUri.IndexOf("/map_kml.html") > -1)
                {
                    _type = FileType.KmlDocument;
                    _format = Program.LangResx.GetString("file_msgFormatKml", Program.Options.LangCulture);
                    // The KML map hides select-all, copy, find and a separator, and shows the
                    // display options instead.
                    mnuCtxtHtmlSelectAll.Visible = false;
                    mnuCtxtHtmlCopy.Visible = false;
                    mnuCtxtHtmlFind.Visible = false;
                    mnuCtxtHtmlSep3.Visible = false;
                    mnuCtxtHtmlSep5.Visible = true;
                    mnuCtxtHtmlDisplayOptions.Visible = true;
                    mnuCtxtHtmlDisplayArrows.Checked = mnuCtxtHtmlDisplayArrows.Checked;
                }
                else
                {
                    _type = FileType.HtmlDocument;
                    _format = Program.LangResx.GetString("file_msgFormatHtml", Program.Options.LangCulture);
                    // Plain HTML enables copy in both the parent menu and the context menu.
                    _parent.mnuEditCopy.Enabled = true;
                    mnuCtxtHtmlCopy.Enabled = true;
                }
            }
            else // text file
            {
                // The text view replaces the grid, and the line number panel is shown.
                this.richTextBox1.Visible = true;
                this.richTextBox1.Dock = DockStyle.Fill;
                panLinesNum.Visible = true;
                this.gridEdit1.Visible = false;

                // If the file is missing or no path is set, nothing is loaded, but the type is
                // still set to OtherText below.
                if (_file != null && File.Exists(_file))
                {
                    // Extensions starting with .xls, such as .xls and .xlsx, are not loaded as
                    // text. The user may import the file into a new window. This window closes
                    // whichever answer is given.
                    if (Path.GetExtension(_file).ToLowerInvariant().StartsWith(".xls"))
                    {
                        if (MessageBox.Show(Program.LangResx.GetString("file_msgFileOpenExcel", Program.Options.LangCulture).Replace("\\n", "\n"),
                                            Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture),
                                            MessageBoxButtons.OKCancel,
                                            MessageBoxIcon.Asterisk,
                                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        {
                            // The path is kept in a local before this window closes. The import
                            // goes into the window returned by CreateFile, and no import happens
                            // if that is null.
                            String file2import = _file;
                            this.Close();
                            FileWindow fileWindow = _parent.CreateFile();
                            if (fileWindow != null)
                                fileWindow.ImportFile(file2import, null, null, true);
                        }
                        else this.Close();
                        // Returning here skips setting the type and format.
                        return;
                    }
                    else
                    {
                        // test if binary file
                        try
                        {
                            // A NUL character marks binary content, except for files with the
                            // exact extension .fas. A read failure takes the same path. The user
                            // may still open the file with Yes, or close the window with No, which
                            // is the default button.
                            string text = File.ReadAllText(_file);
                            if (text.IndexOf('\0') > -1 && Path.GetExtension(_file) != @".fas")
                                throw new Exception(); // binary
                        }
                        catch (Exception)
                        {
                            // binary file
                            if (MessageBox.Show(Program.LangResx.GetString("file_msgFileOpenBinary", Program.Options.LangCulture).Replace("{FILE}", _file).Replace("\\n", "\n"),
                                                Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture),
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                this.Close();
                                return;
                            }
                        }

                        // The font comes from the editor's settings and is applied before the file
                        // is loaded as plain text.
                        this.richTextBox1.Font = dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontMain;
                        this.richTextBox1.LoadFile(_file, RichTextBoxStreamType.PlainText);
                    }
                }

                // Plain text has no format name, which is why grid-only actions that test _format
                // stay off.
                _type = FileType.OtherText;
                _format = null;
            }
        }

        /// <summary>
        /// Returns the grid's own mode when a grid is shown, 2 for HTML and KML documents, and 0
        /// for plain text.
        /// </summary>
        internal int GetFormatReadonlyMode()
        {
            if (gridEdit1.Visible)
            {
                return gridEdit1.GetFormatReadonlyMode();
            }
            else if (_type == FileType.HtmlDocument ||
                     _type == FileType.KmlDocument)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Shows the grid and hides the text view and line numbers. It then opens the file with the
        /// window's template, format and language, and takes the file type from the grid. The
        /// branches below call CompareTo or StartsWith on _format, so they need _format to be set
        /// when the type is CalculationSettings or Measures.
        /// </summary>
        internal void LoadGridFile()
        {
            this.gridEdit1.Dock = DockStyle.Fill;

            gridEdit1.Visible = true;
            this.richTextBox1.Visible = false;
            panLinesNum.Visible = false;

            gridEdit1.OpenFile(_file, _template, _format, Program.Options.LangCulture);
            _type = gridEdit1.GetFileType();

            // For LTOP_DAT the execute button and menu item are always shown. Edit is shown only
            // when the Ltop module is available.
            if (_type == FileType.CalculationSettings && _format.CompareTo("LTOP_DAT") == 0)
            {
                this.tsLtopDat.Visible = true;
                this.btnLtopDatEdit.Visible = Program.AvailableCalculationModules.Contains("Ltop");
                this.btnLtopDatExec.Visible = true;
                this.mnuCtxtFileEditLtop.Visible = Program.AvailableCalculationModules.Contains("Ltop");
                this.mnuCtxtFileExecLtop.Visible = true;
            }
            else if (_type == FileType.CalculationSettings && _format.CompareTo("LNAUS_OPT") == 0)
            {
                // For LNAUS_OPT the toolbar and all edit and execute items follow the availability
                // of the Lnaus module.
                Boolean lnausAvailable = Program.AvailableCalculationModules.Contains("Lnaus");
                this.tsLtopDat.Visible = lnausAvailable;
                this.btnLnausOptEdit.Visible = lnausAvailable;
                this.btnLnausOptExec.Visible = lnausAvailable;
                this.mnuCtxtFileEditLnaus.Visible = lnausAvailable;
                this.mnuCtxtFileExecLnaus.Visible = lnausAvailable;
            }
            else if (_type == FileType.CalculationSettings && _format.CompareTo("LNAUS_INS") == 0)
            {
                // For LNAUS_INS the edit button and menu item get the LNAUS_INS label, the execute
                // button is hidden, and the execute menu item is disabled.
                Boolean lnausAvailable = Program.AvailableCalculationModules.Contains("Lnaus");
                this.tsLtopDat.Visible = lnausAvailable;
                this.btnLnausOptEdit.Text = Program.LangResx.GetString("file_btnLnausInsEdit", Program.Options.LangCulture);
                this.btnLnausOptEdit.ToolTipText = this.btnLnausOptEdit.Text;
                this.mnuCtxtFileEditLnaus.Text = this.btnLnausOptEdit.Text;
                this.btnLnausOptExec.Visible = false;
                this.mnuCtxtFileEditLnaus.Visible = lnausAvailable;
                this.mnuCtxtFileExecLnaus.Enabled = false;
            }
            else if (_type == FileType.Measures && _format.CompareTo("LNAUS_INP") == 0)
            {
                // LNAUS_INP shows the toolbar and edit item when Lnaus is available, but execution
                // stays hidden and disabled.
                Boolean lnausAvailable = Program.AvailableCalculationModules.Contains("Lnaus");
                this.tsLtopDat.Visible = lnausAvailable;
                this.btnLnausOptExec.Visible = false;
                this.mnuCtxtFileEditLnaus.Visible = lnausAvailable;
                this.mnuCtxtFileExecLnaus.Enabled = false;
            }
            else if (_type == FileType.Measures)
            {
                // The RINEX toolbar appears only for observation data in either format family, for
                // example a format that starts with RINEX_3.0 and ends with _Obs_Data.
                if (_format.StartsWith("RINEX_3.0") || _format.StartsWith("RINEX_2.XX"))
                {
                    if (_format.EndsWith("_Obs_Data"))
                        this.tsRinex.Visible = true;
                }
            }

            // If the drawing window is open and not disposed, it receives this file and selects
            // its view in the legend.
            if (_parent.DrawingWindow != null && !_parent.DrawingWindow.IsDisposed)
            {
                _parent.DrawingWindow.AddFile(this);
                _parent.DrawingWindow.SelectViewInLegend(this.gridEdit1.ParentForm);
            }
        }

        /// <summary>
        /// Copies the grid into the rich text box. Below 3000 non-fixed rows the grid writes its
        /// text directly. Larger grids go through a temporary file that is saved, loaded and then
        /// deleted, and a failed delete is ignored.
        /// </summary>
        private void GridEditToRichTextBox()
        {
            if (this.gridEdit1.Visible)
            {
                if (gridEdit1.GetNotFixedRowsCount() < 3000)
                {
                    this.gridEdit1.ToString(ref this.richTextBox1);
                }
                else
                {
                    // use tmp file
                    string tempFile = Program.GetTempFile();
                    // The temporary copy is loaded as plain text, the same way text files are
                    // opened.
                    SaveFile(tempFile, true, false, false, true);
                    this.richTextBox1.LoadFile(tempFile, RichTextBoxStreamType.PlainText);
                    Application.DoEvents();
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch (Exception) { }
                }

                // After conversion, a single-row selection is carried over to the matching text
                // line.
                SelectionEventArgs selection = this.gridEdit1.GetSelection();
                // Move cursor to the selected rows only for single row selection
                if (!selection.IsMultiple && selection.Rows.Length != 0)
                {
                    try
                    {
                        richTextBox1.SelectionStart = richTextBox1.GetFirstCharIndexFromLine(gridEdit1.GetFileLineFromGridRow(selection.Rows[0]));
                        int pos = richTextBox1.GetFirstCharIndexFromLine(1 + gridEdit1.GetFileLineFromGridRow(selection.Rows[selection.Rows.Length - 1]));
                        richTextBox1.SelectionLength = pos - richTextBox1.SelectionStart;
                    }
                    catch (Exception) { }
                }
            }
        }
        #endregion

        #region GridEdit events
        /// <summary>
        /// The warnings window moves its line references for this file down by 1 from the inserted
        /// row's file line.
        /// </summary>
        private void gridEdit1_RowInserted(object sender, GridRowEventArgs e)
        {
            _parent.WarningsWindow.ShiftMessageLines(this.ToString(), this.gridEdit1.GetFileLineFromGridRow(e.Row), 1, true);
        }

        /// <summary>
        /// The warnings window moves its line references for this file up by 1 from the removed
        /// row's file line.
        /// </summary>
        private void gridEdit1_RowRemoved(object sender, GridRowEventArgs e)
        {
            _parent.WarningsWindow.ShiftMessageLines(this.ToString(), this.gridEdit1.GetFileLineFromGridRow(e.Row), -1, true);
        }

        private void gridEdit1_CellValueChanged(object sender, GridCellEventArgs e)
        {
            // Any cell value change marks the file as having unsaved changes.
            this.SetUnsavedChangeToTrue();
        }
        
        private void gridEdit1_CellEditStarted(object sender, GridCellEventArgs e)
        {
            // disable window selection in case of accidental dragging while editing cell
            try { _parent.dockPanel.ActiveDocument.DockHandler.PanelPane.Enabled = false; }
            catch (Exception) { }
            // The Delete shortcut is removed while a cell is being edited, so the Delete key is
            // not taken by the menu item. CellEditEnded restores it.
            _parent.mnuEditDel.ShortcutKeys = Keys.None;
        }

        private void gridEdit1_CellEditEnded(object sender, GridCellEventArgs e)
        {
            // re-enable window selection after cell editing
            try { _parent.dockPanel.ActiveDocument.DockHandler.PanelPane.Enabled = true; }
            catch (Exception) { }
            // Restores the Delete shortcut that CellEditStarted removed.
            _parent.mnuEditDel.ShortcutKeys = Keys.Delete;    
        }

        private void gridEdit1_CellFocusChanged(object sender, GridCellEventArgs e)
        {
            // The status bar shows the row name with the column name, or with the column number
            // when the column has no name.
            if (e.ColName != null)
                this.sslPosition.Text = e.RowName.ToString() + " : " + e.ColName.ToString();
            else
                this.sslPosition.Text = e.RowName.ToString() + " : " + e.Col.ToString();

            // Runs FileWindow_Activated with the same arguments, so cell focus refreshes whatever
            // activation refreshes.
            FileWindow_Activated(sender, e);

            // Only coordinate grids have a point to show on the map.
            if (this.FileType == FileType.Coordinates)
            {
                // The map shows the focused row's coordinates under a localized label where {NAME}
                // is replaced by the row name.
                _parent.ShowMap(this.gridEdit1.GetFocusedCoordinates(), Program.LangResx.GetString("mapo_tsInfo_point", Program.Options.LangCulture).Replace("{NAME}", e.RowName.ToString()), true);
            }
        }

        /// <summary>
        /// Asks the grid directly, without checking which view is visible.
        /// </summary>
        internal Double[] GetFocusedCoordinates()
        {
            return this.gridEdit1.GetFocusedCoordinates();
        }

        internal void gridEdit1_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // Editing needs a format and a selection with at least one cell. Paste also needs text
            // on the clipboard and an unlocked file. Cut, delete, insert and remove need an
            // unlocked file, while copy does not.
            bool gridOk = (this._format != null) && (this.GetSelection() != null) && (this.GetSelection().Cells.Length > 0);
            bool isEditOk = gridOk;
            bool isPasteOk = gridOk && Clipboard.ContainsText() && !_isLocked;
            // toolstrip
            _parent.tsGridCut.Enabled = isEditOk && !_isLocked;
            _parent.tsGridCopy.Enabled = isEditOk;
            _parent.tsGridPaste.Enabled = isPasteOk;
            _parent.tsGridPasteInsert.Enabled = isPasteOk;
            _parent.tsGridDel.Enabled = isEditOk && !_isLocked;
            _parent.tsGridLineType.Enabled = gridOk;
            // Sorting depends on the event arguments, which may be null when this handler is
            // called directly. Sort ascending and descending are always enabled together.
            _parent.tsGridSortAz.Enabled = e != null && e.IsSortable;
            _parent.tsGridSortZa.Enabled = _parent.tsGridSortAz.Enabled;
            // menu bar
            _parent.mnuEditCut.Enabled = isEditOk && !_isLocked;
            _parent.mnuEditCopy.Enabled = isEditOk;
            _parent.mnuEditPaste.Enabled = isPasteOk;
            _parent.mnuEditPasteInsert.Enabled = isPasteOk;
            _parent.mnuEditDel.Enabled = isEditOk && !_isLocked;
            _parent.mnuEditInsertLineType.Enabled = gridOk;
            _parent.mnuEditSort.Enabled = _parent.tsGridSortAz.Enabled;
            _parent.mnuFormatAdjustSel.Enabled = gridOk;
            // context menu
            if (!gridOk || _isLocked)
            {
                // Without a usable selection, or when the file is locked, insert and remove are
                // disabled, and the measurement discard item and its separator are hidden.
                _parent.tsGridInsertAbove.Enabled = false;
                _parent.tsGridInsertBelow.Enabled = false;
                _parent.tsGridRemove.Enabled = false;
                _parent.mnuEditInsertAbove.Enabled = false;
                _parent.mnuEditInsertBelow.Enabled = false;
                _parent.mnuEditRemove.Enabled = false;
                _parent.mnuEditLtopMeasDiscard.Visible = false;
                _parent.mnuEditLtopMeasDiscard.Enabled = false;
                _parent.mnuEditSep0.Visible = false;
            }
            else
            {
                // With a usable selection, the insert and type/remove items are updated by their
                // own routines.
                this.UpdateTsInsert();
                this.UpdateTsTypeRemove();

                Boolean showMeasMenu = false;
                // Only LTOP_ME files show the discard item, and only when a selected row type is
                // GnssObservation or TerrestrialObservation.
                if (_format.CompareTo("LTOP_ME") == 0)
                {
                    String[] selectedRowTypes = this.GetSelectedGridFileLineTypes();
                    showMeasMenu = (Array.IndexOf(selectedRowTypes, "GnssObservation") > -1 ||
                                    Array.IndexOf(selectedRowTypes, "TerrestrialObservation") > -1);
                    bool discarded = true;
                    double rms = double.NaN;
                    // The label follows the selected row's RMS. Exactly 9999 offers Recover with
                    // the green image. Any other number, a missing value or text that does not
                    // parse offers Discard with the red image.
                    object value = this.GetSelectedRowAttribute("RMS");
                    if (value == null) discarded = true;
                    else if (double.TryParse(value.ToString(), out rms))
                        discarded = (rms != 9999);
                    if (discarded)
                    {
                        _parent.mnuEditLtopMeasDiscard.Text = Program.LangResx.GetString("main_mnuEditLtopMeasDiscard", Program.Options.LangCulture);
                        _parent.mnuEditLtopMeasDiscard.Image = Properties.Resources.light_red;
                    }
                    else
                    {
                        _parent.mnuEditLtopMeasDiscard.Text = Program.LangResx.GetString("main_mnuEditLtopMeasRecover", Program.Options.LangCulture);
                        _parent.mnuEditLtopMeasDiscard.Image = Properties.Resources.light_green;
                    }
                }
                // For formats other than LTOP_ME, showMeasMenu stays false, so the item and
                // separator are hidden.
                _parent.mnuEditLtopMeasDiscard.Enabled = showMeasMenu;
                _parent.mnuEditLtopMeasDiscard.Visible = showMeasMenu;
                _parent.mnuEditSep0.Visible = showMeasMenu;
            }
        }

        private void gridEdit1_Progressing(object sender, ProgressEventArgs e)
        {
            // The grid's percent value is passed on to the window's progress display.
            this.ShowProgress(e.Percent);
        }

        private void gridEdit1_HistoryChange(object sender, EventArgs e)
        {
            // The undo and redo toolbar and menu items mirror the history. The file is marked
            // unsaved only while an undo is available. An empty undo stack leaves the flag as it
            // is.
            _parent.tsGridRedo.Enabled = RedoAvailable();
            _parent.tsGridUndo.Enabled = UndoAvailable();
            _parent.mnuEditRedo.Enabled = _parent.tsGridRedo.Enabled;
            _parent.mnuEditUndo.Enabled = _parent.tsGridUndo.Enabled;
            if (this.UndoAvailable())
            {
                this.SetUnsavedChangeToTrue();
            }
        }
        #endregion
    }
}
