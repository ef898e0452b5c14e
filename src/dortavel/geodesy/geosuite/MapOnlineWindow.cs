using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;

namespace dortavel.geodesy.geosuite {
	/// <summary>
	/// Karten Fenster
	/// </summary>
	public partial class MapOnlineWindow : DockContent {

		private MainForm _parent;
		
		/// <summary>
		/// -600000 and -200000 mean "no position yet"; ShowMap and webBrowser_SizeChanged compare
		/// against exactly these values. A zoom of -1 is sent to the page unchanged, while
		/// GetHtmlMapLink replaces any negative zoom with 5.
		/// </summary>
		double _east = -600000;
		double _north = -200000;
		int _zoom = -1;
		/// <summary>
		/// Background opacity in percent: 100 is the national map, 0 aerial and 60 hybrid.
		/// </summary>
		int _bgOp = 100;

		/// <summary>
		/// Also used as a prefix test on the current URL to tell whether the map page is already
		/// loaded.
		/// </summary>
		const string _mapUrl = "http://webmap.example/app/map3.html";

		const double MINE = 2460000;
		const double MINN = 1042000;
		const double MAXE = 2868000;
		const double MAXN = 1322000;

		/// <summary>
		/// constructor
		/// </summary>
		public MapOnlineWindow( MainForm parent) {
			_parent = parent;
			InitializeComponent();
		}

		/// <summary>
		/// Fenster erstellen
		/// </summary>
		private void MapOnlineWindow_Load(object sender, EventArgs e) {
			MainForm.UpdateUI( this );

			// Any stored value other than 100 or 0, for example 60 or 45, checks the hybrid item.
			_bgOp = Properties.Settings.Default.WebmapBgOpacity;
			if (_bgOp == 100) {
				tsBgNational.Checked = true;
			} else if (_bgOp == 0) {
				tsBgAerial.Checked = true;
			} else {
				tsBgHybrid.Checked = true;
			}

			// The message page stays until ShowMap receives a position it can convert.
			ShowMessage(Program.LangResx.GetString("mapo_msgNoData", Program.Options.LangCulture), Program.LangResx.GetString("mapo_msgNoSelection", Program.Options.LangCulture));
		}

		/// <summary>
		/// visible geändert
		/// </summary>
		private void MapOnlineWindow_VisibleChanged(object sender, EventArgs e) {
			// On hide, the map's dock width is saved and the project width restored; on show, the
			// reverse happens. Convert.ToInt32 rounds a fractional DockLeftPortion.
			if ( !Visible ) {

				webBrowser.Stop();

				//save size
				Properties.Settings.Default.DockMapSize = Convert.ToInt32(_parent.dockPanel.DockLeftPortion);
				//set size
				_parent.dockPanel.DockLeftPortion = Properties.Settings.Default.DockProjectSize;

			} else {

				//save size
				Properties.Settings.Default.DockProjectSize = Convert.ToInt32(_parent.dockPanel.DockLeftPortion);
				//set size
				_parent.dockPanel.DockLeftPortion = Properties.Settings.Default.DockMapSize;

				// Reloads the map at its current size now that it is visible.
				webBrowser_SizeChanged( sender, e );
			}

			// Keeps the menu item and toolbar toggle in step with the dock state.
			_parent.mnuViewMap.Checked = !DockHandler.IsHidden;
			_parent.tsViewWebmap.Checked = !DockHandler.IsHidden;
		}

		/// <summary>
		/// Position aktualisieren
		/// </summary>
		private void webBrowser_SizeChanged(object sender, EventArgs e) {
			if ( Visible ) {
				// Reloads only if a file window is active or the map page is already shown;
				// otherwise the message page is left in place.
				if (_parent.GetActiveFileWindow() != null || webBrowser.Url.AbsoluteUri.StartsWith(_mapUrl)) {
					if (_east != -600000 && _north != -200000) {
						// For east 2600000, north 1200000, zoom -1, opacity 100, a 800×570 client
						// area and language "DE", this yields
						// "?e=2600000.0&n=1200000.0&z=-1&o=100&w=800&h=570&l=de".
						webBrowser.Navigate(
							_mapUrl + "?" +
							"e=" + _east.ToString("0.0") +
							"&n=" + _north.ToString("0.0") +
							"&z=" + _zoom.ToString() +
							"&o=" + _bgOp.ToString() +
							"&w=" + webBrowser.ClientSize.Width.ToString() +
							"&h=" + webBrowser.ClientSize.Height.ToString() +
							"&l=" + Program.Options.LangId.ToLower()
						);
					}
				}
			}
		}

		/// <summary>
		/// Karte anzeigen
		/// </summary>
		internal void ShowMap() {
			// Redraws the stored position and zoom; passing null leaves the info label unchanged.
			ShowMap( _east, _north, _zoom, null );
		}

		/// <summary>
		/// Karte anzeigen mit punkt
		/// </summary>
		internal void ShowMap(double east, double north, string info) {
			// Passes zoom -1, the same value as the field's initial state.
			ShowMap( east, north, -1, info );
		}
		
		/// <summary>
		/// Karte anzeigen mit zoom
		/// </summary>
		internal void ShowMap(double east, double north, int zoom, string info ) {
			if (east != -600000 && north != -200000 ) {
				try {
					// The input frame is detected from the coordinates themselves, so callers need
					// not say which frame they pass.
					ReframeSettings.PlanimetricFrame pFrame = ReframeTransformer.DetectPlanimetricFrame( east, north );
					ReframeTransformer reframe = new ReframeTransformer(new ReframeSettings() {
						InputPlaFrame = pFrame, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95
					});
					Point outPoint = null;
					reframe.Execute(new Point(east, north), 0, true, out outPoint);
					// A missing result counts as failure, so the catch shows the message and the
					// stored position stays unchanged.
					if (outPoint == null) {
						throw new Exception();
					}
					// The fields change only after a successful conversion.
					_east = outPoint.E;
					_north = outPoint.N;
					_zoom = zoom;
					if (info != null) {
						tsInfo.Text = info;
					}
					// While hidden, only the state is stored; VisibleChanged navigates later
					// through webBrowser_SizeChanged.
					if ( Visible ) {
						if (webBrowser.Url.Host.IndexOf("www.mapportal.example") == -1) {
							string url =
								_mapUrl + "?" +
								"e=" + _east.ToString("0.0") +
								"&n=" + _north.ToString("0.0") +
								"&z=" + _zoom.ToString() +
								"&o=" + _bgOp.ToString() +
								"&w=" + webBrowser.ClientSize.Width.ToString() +
								"&h=" + webBrowser.ClientSize.Height.ToString() +
								"&l=" + Program.Options.LangId.ToLower();
							webBrowser.Navigate(url);
						} else {
							// Only east and north are sent to moveMap, so a new zoom is not
							// applied in this branch.
							webBrowser.Document.InvokeScript("moveMap", new object[] { _east.ToString("0.0"), _north.ToString("0.0") });
						}
					}
				} catch ( Exception ) {
					ShowMessage(Program.LangResx.GetString("mapo_msgNoData", Program.Options.LangCulture), Program.LangResx.GetString("mapo_msgNoSelection", Program.Options.LangCulture));
				}
			} else {
				ShowMessage(Program.LangResx.GetString("mapo_msgNoData", Program.Options.LangCulture), Program.LangResx.GetString("mapo_msgNoSelection", Program.Options.LangCulture));
			}
		}

		/// <summary>
		/// HTML Karten-Link generieren
		/// </summary>
		private string GetHtmlMapLink(string website) {

			// Starts from the stored state; the page's live view overrides it when both coordinate
			// scripts return values.
			double curE = _east;
			double curN = _north;
			int curZ = _zoom;
			object curEObj = webBrowser.Document.InvokeScript("getCurrentE");
			object curNObj = webBrowser.Document.InvokeScript("getCurrentN");
			if (curEObj != null && curNObj != null) {
				curE = Convert.ToDouble(curEObj);
				curN = Convert.ToDouble(curNObj);
			}
			object curZObj = webBrowser.Document.InvokeScript("getCurrentZoom");
			if (curZObj != null) {
				curZ = Convert.ToInt32(curZObj);
			}
			if (curZ < 0) {
				curZ = 5;
			}

			Point outPoint = null;
			// True for every website string except "OSM", so any other value also builds a
			// geo.admin.ch link.
			if (website == "geo.admin.ch" || website != "OSM") {
				try {
					ReframeTransformer reframe = new ReframeTransformer(new ReframeSettings() {
						InputPlaFrame = ReframeTransformer.DetectPlanimetricFrame(curE, curN),
						OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M
					});
					reframe.Execute(new Point(curE, curN), 0, true, out outPoint);
					if (outPoint == null) {
						throw new Exception();
					}
				} catch (Exception) {
					// If conversion fails, the unconverted coordinates go into the link.
					outPoint = new Point(curE, curN);
				}
				// When no background item is checked, no bgLayer parameter is added.
				string bgLayer = "";
				if (tsBgAerial.Checked) {
					bgLayer = "&bgLayer=ch.dortavel.swissimage";
				} else if (tsBgNational.Checked) {
					bgLayer = "&bgLayer=ch.dortavel.pixelkarte-farbe";
				} else if (tsBgHybrid.Checked) {
					bgLayer = "&bgLayer=ch.dortavel.pixelkarte-farbe&layers=ch.dortavel.swissimage&layers_opacity=0.6";
				}
				// Y carries the east value and X the north value.
				return "http://map.geo.admin.ch/?zoom=" + curZ + "&Y=" + outPoint.E.ToString() + "&X=" + outPoint.N.ToString() + bgLayer + "&crosshair=cross" + "&lang=" + Program.Options.LangId;
			} else {
				try {
					ReframeTransformer reframe = new ReframeTransformer(new ReframeSettings() {
						InputPlaFrame = ReframeTransformer.DetectPlanimetricFrame(curE, curN),
						OutputPlaFrame = ReframeSettings.PlanimetricFrame.UTM32,
						InputAltFrame = ReframeSettings.AltimetricFrame.LHN95,
						OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95
					});
					reframe.Execute(new Point(curE, curN), 0, true, out outPoint);
					if (outPoint == null) {
						throw new Exception();
					}
				} catch (Exception) {
					outPoint = new Point(7.438632, 46.951083);
				}
				// The zoom is shifted by 7, so map zoom 5 becomes OpenStreetMap zoom 12.
				return "http://www.openstreetmap.org/?zoom=" + (curZ + 7) + "&mlon=" + outPoint.E.ToString() + "&mlat=" + outPoint.N.ToString();
			}
		}

		/// <summary>
		/// Nachricht anzeigen
		/// </summary>
		internal void ShowMessage(string title, string message) {
			// Stops any pending navigation so it cannot replace the message page once that page is
			// written.
			webBrowser.Stop();
			// Title and message are inserted into the HTML as given, with no escaping.
			string html = 
				"<html>\r\n" +
				"<head><style type='text/css'>\r\n" +
				"<!--\r\n" +
				"body {\r\n" +
				"	font-family: Arial, Helvetica, sans-serif; font-size: 12px;\r\n" +
				"}\r\n" +
				"h1 {\r\n" +
				"	font-size: 16px; font-weight: bold;\r\n" +
				"}\r\n" +
				"-->\r\n" +
				"</style></head>\r\n" +
				"<body><h1>" + title + "</h1><p>" + message + "</p></body>" +
				"</html>";
			webBrowser.DocumentText = html;
		}

		/// <summary>
		/// Aktuelle Kartenposition in geo.admin.ch öffnen
		/// </summary>
		private void tsPopup_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start(GetHtmlMapLink("geo.admin.ch"));
		}

		/// <summary>
		/// Karten-Link in die Zwischenablage kopieren
		/// </summary>
		private void tsLink_Click(object sender, EventArgs e) {
			System.Windows.Forms.Clipboard.SetText(GetHtmlMapLink("geo.admin.ch"));
		}

		#region Backgrounds

		/// <summary>
		/// Each of the three background handlers checks exactly one item, sends the opacity to the
		/// page script and stores it in the settings.
		/// </summary>
		private void tsBgNational_Click(object sender, EventArgs e) {
			tsBgNational.Checked = true;
			tsBgAerial.Checked = false;
			tsBgHybrid.Checked = false;
			_bgOp = 100;
			webBrowser.Document.InvokeScript("setBgOpacity", new object[] { _bgOp });
			Properties.Settings.Default.WebmapBgOpacity = _bgOp;
		}

		private void tsBgAerial_Click(object sender, EventArgs e) {
			tsBgAerial.Checked = true;
			tsBgNational.Checked = false;
			tsBgHybrid.Checked = false;
			_bgOp = 0;
			webBrowser.Document.InvokeScript("setBgOpacity", new Object[] { _bgOp });
			Properties.Settings.Default.WebmapBgOpacity = _bgOp;
		}

		private void tsBgComposite_Click(object sender, EventArgs e) {
			tsBgHybrid.Checked = true;
			tsBgAerial.Checked = false;
			tsBgNational.Checked = false;
			_bgOp = 60;
			webBrowser.Document.InvokeScript("setBgOpacity", new Object[] { _bgOp });
			Properties.Settings.Default.WebmapBgOpacity = _bgOp;
		}

		#endregion

		private void tsPopupAdminCh_Click(object sender, EventArgs e) {
			// Errors from starting the external browser are swallowed.
			try {
				System.Diagnostics.Process.Start(GetHtmlMapLink("geo.admin.ch"));
			} catch (Exception) {}
		}

		private void tsPopupOsm_Click(object sender, EventArgs e) {
			try {
				System.Diagnostics.Process.Start(GetHtmlMapLink("OSM"));
			} catch (Exception) { }
		}

		private void tsRefresh_Click(object sender, EventArgs e) {
			// Reuses the size-change path, so its visibility and position conditions apply here
			// too.
			webBrowser_SizeChanged(sender, e);
		}

		/// <summary>
		/// Position holen
		/// </summary>
		internal double[] GetCoords() {
			// Prefers the page's live view and falls back to the stored coordinates when a script
			// returns null or throws.
			try {
				object curEObj = webBrowser.Document.InvokeScript("getCurrentE");
				object curNObj = webBrowser.Document.InvokeScript("getCurrentN");
				if (curEObj != null && curNObj != null) {
					return new double[] { Convert.ToDouble(curEObj), Convert.ToDouble(curNObj) };
				} else {
					return new double[] { _east, _north };
				}
			} catch (Exception) {
				return new double[] { _east, _north };
			}
		}

		/// <summary>
		/// Marker hinzufügen
		/// </summary>
		internal void AddMarker(string name, double east, double north) {
			// The coordinates go to the page's addMarker script as given, without frame
			// conversion.
			webBrowser.Document.InvokeScript("addMarker", new object[]{ name, east, north });
		}
	}
}
