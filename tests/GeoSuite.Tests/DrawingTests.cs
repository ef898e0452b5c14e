/*
 * Exercises the WinForms drawing control in two groups of tests. DrawingFixture builds a shown
 * form holding a Drawing2D with one layer of five points and a view translated into LV95;
 * DrawingTests use it to check zoom, mouse selection, panning, measuring, preference sets, and DXF
 * and image export. MapServersFixture starts a Python helper process and points the control's
 * proxy setting at the address it prints; MapServerTests then check base map tiles, a WMS layer,
 * search and a feature query. Private fields and handlers are reached by name through reflection,
 * so renaming them breaks these tests at run time rather than at compile time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dortavel.geodesy.drawing;
using Xunit;
using View = dortavel.geodesy.drawing.View;

namespace GeoSuite.Tests
{
    /// <summary>
    /// The graphical view on a form (under Xvfb) with the view of a file window: five points in LV03, shown in LV95 by
    /// the view's translation. No base maps; the online check goes to a closed local port.
    /// </summary>
    public sealed class DrawingFixture : IDisposable
    {
        /// <summary>
        /// The zoom test's expected extents depend on this size, which gives the docked control
        /// roughly 800 pixels of width.
        /// </summary>
        public readonly Form Form = new Form { Size = new Size(800, 600) };
        /// <summary>
        /// This window is never shown. Only its handle is used: it is the prefix of the layer name,
        /// and the selection request reports it back.
        /// </summary>
        public readonly Form FileWindow = new Form();
        public readonly Drawing2D Drawing;
        public readonly Layer Points;
        public readonly View View;

        public DrawingFixture()
        {
            // These are the shared default settings, so they are set before the control is built.
            // MapServersFixture writes to the same object, which is one reason both test classes
            // sit in one collection.
            var settings = dortavel.geodesy.drawing.Properties.Settings.Default;
            settings.UseProxy = true;
            settings.ProxyUrl = "http://127.0.0.1:9/";
            settings.UseDortavelDatasets = 0;
            Drawing = new Drawing2D(new System.Globalization.CultureInfo("en")) { Dock = DockStyle.Fill };
            Form.Controls.Add(Drawing);
            // Showing the form and pumping messages gives the control a handle and a laid-out size
            // before layers, views and coordinate conversions use it.
            Form.Show();
            Application.DoEvents();
            // Reading Handle forces the never-shown form to create its window handle.
            string handle = FileWindow.Handle.ToString();
            // Blue is the colour the image test looks for at P4, and the DXF test expects it as
            // colour index 5.
            Points = Drawing.AddLayer(handle + "_DrawPoint", typeof(DrawPoint), new LayerStyle(Color.Blue, 1, DashStyle.Solid, null, Color.Blue,
                Color.Transparent, LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)), new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.None), 1), false, false);
            // Point i lies at 600000 + i*100, 200000 + i*50, height 500. For example, P2 is at
            // 600200/200100 and P3 is at 600300/200150.
            for (int i = 1; i <= 5; i++) Points.AddEntity(new DrawPoint(i, "P" + i, 600000 + i * 100, 200000 + i * 50, 500, DrawPoint.PointSymbol.FilledCircle));
            View = Drawing.AddView(FileWindow, "points.koo", new[] { Points }, null);
            // The view adds this offset to every point, so P1 at 600100/200050 is drawn and
            // exported at 2600100/1200050.
            View.SetTranslation(2000000, 1000000);
            Drawing.ShowView(FileWindow, false, true, false);
            // Pumping messages again lets the view be drawn before any test reads screen
            // positions.
            Application.DoEvents();
        }

        public object Call(string name, params object[] args)
        {
            // All control methods, public or private, are reached through the same name-based
            // lookup.
            return Invoke(Drawing, name, args);
        }

        /// <summary>Calls a method of the drawing control by its name and number of arguments.</summary>
        internal static object Invoke(Drawing2D drawing, string name, object[] args)
        {
            // Overloads with the same argument count are not told apart by type: whichever one
            // GetMethods lists first is invoked. Exceptions thrown inside arrive wrapped in
            // TargetInvocationException.
            foreach (MethodInfo method in typeof(Drawing2D).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length) return method.Invoke(drawing, args);
            }
            // Only reached when no method matches both the name and the argument count.
            throw new MissingMethodException(name);
        }

        /// <summary>The pixel position of real coordinates (truncated, plus one pixel).</summary>
        public Point ToScreen(double e, double n)
        {
            // The cast to int truncates, so a screen position of 200.7 becomes 200.
            var point = (dortavel.geodesy.geosuite.transformer.Point)Call("coordsRealToScreen", e, n);
            return new Point((int)point.E, (int)point.N);
        }

        public PointD[] Extents()
        {
            // Because corners is an object[], C# passes it as the params array itself, not
            // wrapped. The method is therefore matched with two parameters, and MethodInfo.Invoke
            // copies out and ref results back into that array. The tests show corner 0 holds the
            // smaller X and corner 1 the larger.
            var corners = new object[2];
            Call("GetCurrentMapExtents", corners);
            return new[] { (PointD)corners[0], (PointD)corners[1] };
        }

        /// <summary>
        /// The shown form is closed, and the hidden file window is disposed along with its handle.
        /// </summary>
        public void Dispose()
        {
            Form.Close();
            FileWindow.Dispose();
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests never share the
    /// control or its settings with MapServerTests at the same time.
    /// </summary>
    [Collection("graphical view")]
    public class DrawingTests : IClassFixture<DrawingFixture>
    {
        private readonly DrawingFixture _f;

        /// <summary>
        /// xUnit builds a new instance for each test while the fixture is shared. Zooming to
        /// everything here undoes any zoom or pan left by an earlier test.
        /// </summary>
        public DrawingTests(DrawingFixture fixture)
        {
            _f = fixture;
            _f.Drawing.ZoomAll();
        }

        [Fact]
        public void ZoomFitsTheBoxCentredAndMapsScreenToRealBothWays()
        {
            // The box is 1000 by 500 metres, so its centre is 2601500/1201250.
            _f.Drawing.ZoomExtents(new PointD(2601000, 1201000), new PointD(2602000, 1201500), false);
            Assert.Equal(new[] { 2601500.0, 1201250.0 }, _f.Drawing.GetCenterCoords());
            PointD[] view = _f.Extents();
            // The box fits by its width (1000 m over 800 px, against 500 m over about 550 px), centred.
            Assert.Equal(2601000, view[0].X, 0);
            Assert.Equal(2602000, view[1].X, 0);
            Assert.True(view[0].Y < 1201000 && view[1].Y > 1201500);
            // Equal margins above and below mean the two Y extents sum to twice the centre's Y.
            Assert.Equal(2 * 1201250, view[0].Y + view[1].Y, 0);
            // The screen-to-real and real-to-screen conversions must invert each other. Truncation
            // in ToScreen can put the round trip one pixel past the start.
            var real = (PointD)_f.Call("coordsScreenToReal", 200, 100);
            Point back = _f.ToScreen(real.X, real.Y);
            Assert.InRange(back.X, 200, 201);
            Assert.InRange(back.Y, 100, 101);

            // Zooming by 2 halves the visible width from 1000 m to 500 m, and one undo step
            // restores 1000 m.
            _f.Drawing.Zoom(2f);
            Assert.Equal(500, _f.Extents()[1].X - _f.Extents()[0].X, 0);
            _f.Call("UndoZoomHistoryStep");
            Assert.Equal(1000, _f.Extents()[1].X - _f.Extents()[0].X, 0);
        }

        [Fact]
        public void ABoxDrawnWithTheMouseSelectsThePointsInItAndAsksTheirFileWindowForTheirLines()
        {
            var requests = new List<FileLineSelectionEventArgs>();
            // The handler is removed again after the drag, so later tests do not add to this list.
            Drawing2D.FileLineSelectionRequestEventHandler handler = (s, e) => requests.Add(e);
            _f.Drawing.FileLineSelectionRequest += handler;
            // Around P2 and P3, in LV95 (the view's translation).
            Point from = _f.ToScreen(2600180, 1200080), to = _f.ToScreen(2600320, 1200170);
            // Mouse events are not sent to the window. Instead the private handlers are called
            // directly, with the private picture box as sender.
            var picture = (PictureBox)typeof(Drawing2D).GetField("picDraw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_f.Drawing);
            // The box spans 2600180 to 2600320 east and 1200080 to 1200170 north. P2
            // (2600200/1200100) and P3 (2600300/1200150) fall inside it, while P1 and P4 lie west
            // and east of it. The calls follow a real drag: hover, press, move with the button
            // held, release.
            _f.Call("picDraw_MouseMove", picture, new MouseEventArgs(MouseButtons.None, 0, from.X, from.Y, 0));
            _f.Call("picDraw_MouseDown", picture, new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            _f.Call("picDraw_MouseMove", picture, new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            _f.Call("picDraw_MouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            _f.Drawing.FileLineSelectionRequest -= handler;

            // Exactly one request must be raised for the whole drag, and it must name both points,
            // ids 2 and 3 in that order.
            FileLineSelectionEventArgs request = Assert.Single(requests);
            Assert.Equal(_f.FileWindow.Handle.ToString(), request.FileWindowHandle);
            Assert.Equal(new[] { 2, 3 }, Array.ConvertAll(request.SelectedEntities, r => r.entity.id));
            // Clearing the selection keeps it from carrying over into later tests.
            _f.Drawing.ClearSelection(false);
        }

        [Fact]
        public void DraggingPansTheViewAndClicksMeasureTheDistance()
        {
            var picture = (PictureBox)typeof(Drawing2D).GetField("picDraw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_f.Drawing);
            // The helper builds the handler name from the suffix, so "Move" calls
            // picDraw_MouseMove. Every event carries a click count of 1.
            Action<string, MouseButtons, Point> mouse = (name, button, p) => _f.Call("picDraw_Mouse" + name, picture, new MouseEventArgs(button, 1, p.X, p.Y, 0));
            double[] centre = _f.Drawing.GetCenterCoords();
            Point from = _f.ToScreen(2600200, 1200100), to = _f.ToScreen(2600300, 1200150);
            // Pan mode must be on before the drag, or the drag would be read as something else.
            _f.Call("btnPan_Click", null, EventArgs.Empty);
            mouse("Move", MouseButtons.None, from);
            mouse("Down", MouseButtons.Left, from);
            mouse("Move", MouseButtons.Left, to);
            mouse("Up", MouseButtons.Left, to);
            // The map follows the mouse, so the centre moves back by the dragged 100 m / 50 m.
            Assert.Equal(centre[0] - 100, _f.Drawing.GetCenterCoords()[0], 0);
            Assert.Equal(centre[1] - 50, _f.Drawing.GetCenterCoords()[1], 0);

            // The zoom is reset so the measuring points convert from a known view.
            _f.Drawing.ZoomAll();
            _f.Call("btnMeasure_Click", null, EventArgs.Empty);
            // From a to b the differences are 240 m and 180 m, so the distance is sqrt(240² +
            // 180²) = 300 m. The text box reads 300 after the two left clicks and the closing
            // right click at b.
            Point a = _f.ToScreen(2600150, 1200080), b = _f.ToScreen(2600390, 1200260);
            mouse("Move", MouseButtons.None, a);
            mouse("Down", MouseButtons.Left, a);
            mouse("Move", MouseButtons.None, b);
            mouse("Down", MouseButtons.Left, b);
            mouse("Down", MouseButtons.Right, b);
            var measure = (ToolStripTextBox)typeof(Drawing2D).GetField("txtMeasure", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_f.Drawing);
            Assert.Equal(300, double.Parse(measure.Text), 0);
            _f.Call("btnMeasure_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void AChosenColourSetColoursTheLayersOfTheFilesShownAfter()
        {
            // The file is named after the set passed to SetUserPrefs below: geosuite_test plus
            // .dat.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dortavel", "GeoSuite", "Drawing");
            Directory.CreateDirectory(folder);
            var green = new LayerStyle(Color.Green, 2, DashStyle.Solid, null, Color.Green, Color.Transparent, LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),
                new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident), 1);
            // The saved file name, other.koo, differs from the new.koo used below. The green
            // asserted later therefore does not depend on an exact file name match.
            var set = new DisplayUserPrefs(new List<DisplayUserPrefs.ViewPrefs> { new DisplayUserPrefs.ViewPrefs(".KOO", "other.koo",
                new List<DisplayUserPrefs.LayerPrefs> { new DisplayUserPrefs.LayerPrefs("x_DrawPoint", "DrawPoint", green) }) });
            Serialization.SetSettingToFile(Path.Combine(folder, "geosuite_test.dat"), set);
            _f.Call("SetUserPrefs", "geosuite_test");
            using (var window = new Form())
            {
                // Found by the extension of the file name, as no set was saved for this name.
                Layer layer = _f.Drawing.AddLayer(window.Handle + "_DrawPoint", typeof(DrawPoint), new LayerStyle(), false, false);
                _f.Drawing.AddView(window, "new.koo", new[] { layer }, null);
                Assert.Equal(Color.Green, layer.GetStyle().GetDrawColor());
                _f.Drawing.RemoveView(window, true);
            }
            // Resetting the preference set and deleting its file keeps the green from reaching
            // views added by later tests.
            _f.Call("SetUserPrefs", (string)null);
            File.Delete(Path.Combine(folder, "geosuite_test.dat"));
        }

        [Fact]
        public void DxfExportWritesTheLayerTableAndThePointsTranslated()
        {
            string file = Path.Combine(Path.GetTempPath(), "geosuite_drawing_test.dxf");
            _f.Drawing.ExportToFile(file);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // The layer name in the DXF comes from the view's file name, points.koo.
            int layer = Array.IndexOf(lines, "points_koo_POINTS");
            Assert.Equal("LAYER", lines[layer - 2]);
            Assert.Equal("  5", lines[layer + 6]); // ACI of blue
            int point = Array.IndexOf(lines, "POINT");
            // DXF stores each value on its own line after a group-code line. After POINT come code
            // 8 for the layer, then 10, 20 and 30 for X, Y and Z. The first point is P1,
            // translated to 2600100/1200050.
            Assert.Equal(new[] { "  8", "points_koo_POINTS", " 10", "2600100", " 20", "1200050", " 30", "500" }, lines.Skip(point + 1).Take(8));
            Assert.Equal("EOF", lines[lines.Length - 1]);

            // Under a culture with a decimal comma the numbers keep DXF's decimal point.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The fractional offsets make the decimal separator appear in the output. The finally
            // block restores both culture and translation even if the export throws.
            _f.View.SetTranslation(2000000.5, 1000000.25);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                _f.Drawing.ExportToFile(file);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                _f.View.SetTranslation(2000000, 1000000);
            }
            lines = File.ReadAllLines(file);
            File.Delete(file);
            point = Array.IndexOf(lines, "POINT");
            // Skipping three lines passes over the POINT line's code 8 and the layer name, so P1
            // reads 600100.5 + 2000000 = 2600100.5.
            Assert.Equal(new[] { " 10", "2600100.5", " 20", "1200050.25" }, lines.Skip(point + 3).Take(4));
        }

        [Fact]
        public void DxfExportKeepsTheVectorsOfATranslatedViewAttachedToTheirAnchor()
        {
            string file = Path.Combine(Path.GetTempPath(), "geosuite_drawing_test.dxf");
            using (var window = new Form())
            {
                Layer vectors = _f.Drawing.AddLayer(window.Handle + "_DrawVector", typeof(DrawVector), new LayerStyle(Color.Red, 1, DashStyle.Solid, null, Color.Red,
                    Color.Transparent, LayerStyle.GetDefaultFontStyle(typeof(DrawVector)), new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.VectorLength2D,
                    LayerStyle.DataUnit.mm, "0"), 1), true, true);
                // V1's end point is 2600100 + 0.03 and 1200050 + 0.04. Its length is sqrt(0.03² +
                // 0.04²) = 0.05 m, shown as 50 mm with the format "0".
                vectors.AddEntity(new DrawVector(1, "V1", 600100, 200050, 500, 0.03, 0.04, 0));
                // V2 has zero differences, so its start and end coincide.
                vectors.AddEntity(new DrawVector(2, "V2", 600200, 200100, 500, 0, 0, 0));
                _f.Drawing.AddView(window, "vectors.koo", new[] { vectors }, null).SetTranslation(2000000, 1000000);
                _f.Drawing.ShowView(window, false, false, false);
                _f.Drawing.ExportToFile(file);
                _f.Drawing.RemoveView(window, true);
            }
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // The end point is the translated anchor plus the differences, the label their length, and the zero vector has no arrow.
            int line = Array.IndexOf(lines, "LINE");
            Assert.Equal(new[] { " 10", "2600100", " 20", "1200050", " 30", "500", " 11", "2600100.03", " 21", "1200050.04" }, lines.Skip(line + 3).Take(10));
            Assert.Contains("50 mm", lines);
            Assert.Single(lines, l => l == "POLYLINE");
        }

        [Fact]
        public void ImageExportShowsThePointsInTheirColourWhereTheyAre()
        {
            string file = Path.Combine(Path.GetTempPath(), "geosuite_drawing_test.png");
            _f.Drawing.ExportToFile(file);
            using (var image = new Bitmap(file))
            {
                // P4 is at 600400/200200 before translation. The pixel 20 right and 20 down from
                // it must be plain white background.
                Point p4 = _f.ToScreen(2600400, 1200200);
                Color centre = image.GetPixel(p4.X, p4.Y);
                Assert.True(centre.B > 200 && centre.R < 80 && centre.G < 80, centre.ToString());
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(p4.X + 20, p4.Y + 20).ToArgb());
            }
            File.Delete(file);

            // A square of another file window, shown in LV95 by its view's translation too, is outlined where it is.
            using (var window = new Form())
            {
                Layer squares = _f.Drawing.AddLayer(window.Handle + "_DrawRectangle", typeof(DrawRectangle), new LayerStyle(Color.Red, 3, DashStyle.Solid, null, Color.Red,
                    Color.Transparent, LayerStyle.GetDefaultFontStyle(typeof(DrawRectangle)), new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.None), 1), true, false);
                // The anchor translates to 2600250/1200200, and the western side the test samples
                // lies 30 m west of it, at 2600220.
                squares.AddEntity(new DrawRectangle(1, "S1", 600250, 200200, 30, 30, 0));
                _f.Drawing.AddView(window, "squares.koo", new[] { squares }, null).SetTranslation(2000000, 1000000);
                _f.Drawing.ShowView(window, false, false, false);
                Application.DoEvents();
                _f.Drawing.ExportToFile(file);
                _f.Drawing.RemoveView(window, true);
            }
            using (var image = new Bitmap(file))
            {
                // The middle of the square's western side.
                Point side = _f.ToScreen(2600220, 1200200);
                // Five pixels around the expected side allow for the truncated screen position and
                // the three-pixel line width.
                Color[] around = Enumerable.Range(-2, 5).Select(dx => image.GetPixel(side.X + dx, side.Y)).ToArray();
                Assert.Contains(around, c => c.R > 200 && c.G < 80 && c.B < 80);
            }
            File.Delete(file);
        }
    }

    /// <summary>
    /// The graphical view with the base maps on, reaching the map servers (the loopback stand-in, stubs/loopback) through
    /// its proxy setting, centred on Bern at 1:2500.
    /// </summary>
    public sealed class MapServersFixture : IDisposable
    {
        private readonly Process _server;
        public readonly Form Form = new Form { Size = new Size(800, 600) };
        public readonly Drawing2D Drawing;

        public MapServersFixture()
        {
            // Port 0 leaves the choice of a free port to the helper. The two ReadLine calls take
            // its first two output lines in order: the fourth word of the first line becomes the
            // proxy host and port, and the third word of the second line is passed to cert-sync.
            _server = Programs.Start("python3", Path.Combine(Programs.RepoRoot, "stubs", "loopback", "loopback.py") + " --port 0");
            string proxy = "http://" + _server.StandardOutput.ReadLine().Split(' ')[3] + "/";
            Programs.Run("cert-sync", "--user " + _server.StandardOutput.ReadLine().Split(' ')[2]);
            var settings = dortavel.geodesy.drawing.Properties.Settings.Default;
            settings.UseProxy = true;
            settings.ProxyUrl = proxy;
            // The control reads these settings, so they are set before it is constructed.
            settings.UseDortavelDatasets = 1;
            Drawing = new Drawing2D(new System.Globalization.CultureInfo("en")) { Dock = DockStyle.Fill };
            Form.Controls.Add(Drawing);
            Form.Show();
            Application.DoEvents();
        }

        public object Call(string name, params object[] args)
        {
            return DrawingFixture.Invoke(Drawing, name, args);
        }

        /// <summary>Shows one raster layer alone over Bern and returns the view as exported once its images are in.</summary>
        public Bitmap ShowAlone(string layerName)
        {
            // The base map is checked only when it is the requested layer. When layerName is the
            // base map itself, it is listed twice, and the second call, which checks it, is the
            // one that stays.
            foreach (string name in new[] { "ch.dortavel.pixelkarte", layerName }) Call("CheckNode", name, name == layerName, true);
            Drawing.ZoomExtents(new PointD(2600000, 1200000), new PointD(2600000, 1200000));
            // Zooming to a single point centres the view there, and the scale then fixes the zoom
            // level.
            Call("SetScale", 1 / 2500f, false);
            Drawing.Redraw();
            var worker = (System.ComponentModel.BackgroundWorker)typeof(Drawing2D).GetField("bwRasters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Drawing);
            // This waits at most 200 × 50 ms = 10 s for the raster worker. DoEvents lets its
            // completion run on the UI thread. If the worker is still busy after that, the export
            // goes ahead anyway.
            for (int i = 0; i < 200 && worker.IsBusy; i++)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
            string file = Path.Combine(Path.GetTempPath(), "geosuite_maps_test.png");
            Drawing.ExportToFile(file);
            // Loading from a memory copy leaves the file unlocked, so it can be deleted while the
            // bitmap is still in use.
            var image = new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
            File.Delete(file);
            return image;
        }

        public void Dispose()
        {
            Form.Close();
            // The helper process is killed first, then its handle is released.
            _server.Kill();
            _server.Dispose();
        }
    }

    [Collection("graphical view")]
    public class MapServerTests : IClassFixture<MapServersFixture>
    {
        private readonly MapServersFixture _f;

        /// <summary>
        /// There is no reset here. Each test sets its own layers, centre and scale through
        /// ShowAlone.
        /// </summary>
        public MapServerTests(MapServersFixture fixture)
        {
            _f = fixture;
        }

        [Fact]
        public void BaseMapTilesComeThroughTheProxyAndFillTheBackground()
        {
            using (Bitmap view = _f.ShowAlone("ch.dortavel.pixelkarte"))
            {
                // Away from the kilometre lines through the centre, the tile's colour.
                Color colour = view.GetPixel(view.Width / 2 + 40, view.Height / 2 + 40);
                Assert.NotEqual(Color.White.ToArgb(), colour.ToArgb());
                // The pixel must also be fully opaque, not a transparent gap.
                Assert.Equal(255, colour.A);
            }

            // Switched off, the base maps leave the tree; switched on again, they are drawn as before.
            _f.Call("btnDortavel_Click", null, EventArgs.Empty);
            Assert.Null(_f.Drawing.GetNode("ch.dortavel.pixelkarte"));
            _f.Call("btnDortavel_Click", null, EventArgs.Empty);
            using (Bitmap view = _f.ShowAlone("ch.dortavel.pixelkarte"))
            {
                Assert.NotEqual(Color.White.ToArgb(), view.GetPixel(view.Width / 2 + 40, view.Height / 2 + 40).ToArgb());
            }
        }

        [Fact]
        public void AWmsLayerChosenFromTheServersCapabilitiesIsDrawn()
        {
            // The WMS window type is looked up by name, and its non-public constructor is allowed.
            Type windowType = typeof(Drawing2D).Assembly.GetType("dortavel.geodesy.drawing.WmsWindow");
            const BindingFlags members = BindingFlags.NonPublic | BindingFlags.Instance;
            var window = (Form)Activator.CreateInstance(windowType, true);
            window.Show();
            ((ComboBox)windowType.GetField("cboServerUrl", members).GetValue(window)).Text = "http://wms.mapserver.example/";
            windowType.GetMethod("btnServerConnect_Click", members).Invoke(window, new object[] { null, EventArgs.Empty });
            var list = (ListView)windowType.GetField("lvLayers", members).GetValue(window);
            Assert.Equal(new[] { "Coloured areas", "Kilometre grid" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
            // The layer whose item name is "areas" becomes the node "ch.external.wms.areas"
            // checked below.
            list.Items.Cast<ListViewItem>().First(i => i.Name == "areas").Checked = true;
            var layers = (Drawing2D.WmsLayer[])windowType.GetMethod("GetSelectedWmsLayers", members).Invoke(window, null);
            window.Close();
            // The explicit wrapping is needed because a WmsLayer[] would otherwise, through array
            // covariance, be passed as the params array itself.
            _f.Call("LoadWmsLayers", new object[] { layers });

            using (Bitmap view = _f.ShowAlone("ch.external.wms.areas"))
            {
                Assert.NotEqual(Color.White.ToArgb(), view.GetPixel(view.Width / 2 + 40, view.Height / 2 + 40).ToArgb());
            }
            // Unchecking the layer keeps it out of later base map checks.
            _f.Call("CheckNode", "ch.external.wms.areas", false, true);
        }

        [Fact]
        public void SearchCentresOnTheChosenPlaceAndTheQueryListsTheFeaturesThere()
        {
            _f.Call("btnSearch_Click", null, EventArgs.Empty);
            var search = (Form)typeof(Drawing2D).GetField("_searchWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_f.Drawing);
            // The private Search method is called directly with the partial name. Selecting the
            // only result must move the centre to 2683100/1247900.
            search.GetType().GetMethod("Search", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(search, new object[] { "zür" });
            var results = (ListView)search.Controls["lvResults"];
            Assert.Equal("Zürich", Assert.Single(results.Items.Cast<ListViewItem>()).Text);
            results.Items[0].Selected = true;
            Assert.Equal(new[] { 2683100.0, 1247900.0 }, _f.Drawing.GetCenterCoords());
            search.Hide();

            // The query box has both corners on the centre point. The expected "2683 / 1247" are
            // those coordinates in kilometres.
            _f.Call("ExecuteWmtsQuery", "ch.dortavel.fixpunkte-lfp1", new double[] { 2683100, 1247900, 2683100, 1247900 });
            var answer = (Form)typeof(Drawing2D).GetField("wmtsWebWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_f.Drawing);
            Assert.Contains("ch.dortavel.fixpunkte-lfp1\r\nlayer\tch.dortavel.fixpunkte-lfp1", answer.Controls[0].Text);
            Assert.Contains("km\t2683 / 1247", answer.Controls[0].Text);
            answer.Close();
        }
    }
}
