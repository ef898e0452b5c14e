/*
 * Fetches a WMS GetCapabilities XML document and turns it into plain objects. WmsClient only wraps
 * the construction of WmsCapabilities, which builds the request URL, loads the XML (retrying
 * through the default proxy with default credentials after a 407 error), and reads service
 * metadata, the GetMap URL and formats, and the layer tree. Layer elements are parsed recursively:
 * SRS lists, bounding boxes and the legend URL pass from parent to child, and only layers without
 * child Layer elements become WmsLayer objects. Every lookup goes through GetLocalPattern, which
 * rewrites simple paths into local-name() tests so that namespaced and unnamespaced documents
 * match alike. A WmsLayer can then report a preferred EPSG code and convert one of its bounding
 * boxes to LV03 with a reframe transformer.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Xml.XPath;

namespace dortavel.geodesy.drawing
{
	/// <summary>
	/// A class to keep all information about a Wms service.
	/// </summary>
	internal class WmsClient
	{
		// members that represent a wms map service
		private string _url = "";
		private WmsCapabilities _capabilities = null;
		internal string Url { get { return _url; } }
		internal WmsCapabilities Capabilities { get { return _capabilities; } }
		internal WmsClient(string url)
		{
			// Whitespace is trimmed first and then double quotes, so an input of   "x"   with
			// surrounding spaces is stored as x.
			url = url.Trim().Trim('"');

			_url = url;
			try
			{
				// Initialize members from the GetCapabilities operation
				_capabilities = new WmsCapabilities(_url);
			}
			catch (Exception)
			{
				// Any failure while loading or parsing ends here, so the constructor does not
				// throw and callers must check Capabilities for null before using it.
				_capabilities = null;
			}
		}
	}

	/// <summary>
	/// Parses and contains the GetCapabilities response 
	/// </summary>
	internal class WmsCapabilities
	{
		// members of wms service description
		private string _version = "1.1.1";
		/// <summary>
		/// These defaults last only if the constructor throws; otherwise GetString overwrites each
		/// one with the found value or string.Empty.
		/// </summary>
		private string _serviceName = "WMS";
		private string _serviceTitle = "";
		private string _serviceAbstract = "";
		private string _serviceContactOrg = "";

		// members of wms operations
		private string _getCapabilitiesUrl = "";
		private string _getMapUrl = "";
		/// <summary>
		/// GetStrings replaces this default with the Format values found, which can be an empty
		/// array.
		/// </summary>
		private string[] _getMapFormats = { "image/png" };

		// members of wms layers
		private List<WmsLayer> _layers = new List<WmsLayer>();

		internal string ServiceName { get { return _serviceName; } }
		internal string ServiceTitle { get { return _serviceTitle; } }
		internal string ServiceAbstract { get { return _serviceAbstract; } }
		internal string ServiceContactOrg { get { return _serviceContactOrg; } }
		internal string WmsVersion { get { return _version; } }
		internal string GeCapabilitiesUrl { get { return _getCapabilitiesUrl; } }
		internal string GetMapUrl { get { return _getMapUrl; } }
		internal string[] GetMapFormats { get { return _getMapFormats; } }
		/// <summary>
		/// ToArray builds a new array on each call, so changes to the result don't reach the
		/// internal list.
		/// </summary>
		internal WmsLayer[] Layers { get { return _layers.ToArray(); } }

		/// <summary>
		/// This is a linear search with culture-sensitive CompareTo over leaf layers in document
		/// order; the first equal name wins, and null is returned if none matches.
		/// </summary>
		internal WmsLayer GetLayerByName(string layerName)
		{
			foreach (WmsLayer layer in _layers)
			{
				if (layer.Name.CompareTo(layerName) == 0)
				{
					return layer;
				}
			}
			return null;
		}

		/// <summary>
		/// Parses the results of a GetCapabilities operation
		/// </summary>
		/// <param name="baseUrl"></param>
		internal WmsCapabilities(string baseUrl)
		{
			string url = baseUrl;
			// A URL without '?' gets '?', and a URL with a query that doesn't end in '?' gets '&'.
			// For example, map?x=1 becomes map?x=1&SERVICE=WMS&REQUEST=GetCapabilities&LANG=en
			// when the culture's two-letter code is en.
			if (url.IndexOf('?') == -1)
			{
				url += "?";
			}
			else if (!url.EndsWith("?"))
			{
				url += "&";
			}
			url += "SERVICE=WMS&REQUEST=GetCapabilities&LANG=" + Drawing2D.LangCulture.TwoLetterISOLanguageName;
			_getCapabilitiesUrl = url;

			// open GetCapabilities response
			XPathNavigator xpn = null;
			try
			{
				XPathDocument xpd = new XPathDocument(url);
				xpn = xpd.CreateNavigator();
			}
			catch (WebException e)
			{
				// A 407 is recognised from the status text in the message. The retry uses an
				// explicit WebRequest, and if the default proxy names a proxy for this URI, that
				// proxy carries the current user's credentials. Errors while finding the proxy are
				// ignored and the request goes out anyway, and any other web error leaves the
				// constructor.
				if (e.Message.IndexOf("(407)") > -1)
				{
					WebRequest wr = WebRequest.Create(url);
					try
					{
						Uri proxyUri = WebRequest.DefaultWebProxy.GetProxy(new Uri(url));
						if (proxyUri != null)
						{
							wr.Proxy = new WebProxy(proxyUri);
							wr.Proxy.Credentials = CredentialCache.DefaultCredentials;
						}
					}
					catch (Exception) { }

					XPathDocument xpd = new XPathDocument(wr.GetResponse().GetResponseStream());
					xpn = xpd.CreateNavigator();
				}
				else
				{
					throw e;
				}
			}

			// Read relevant entries from the document:
			_version = GetString(xpn, "/*/@Version|/*/@version");
			_serviceName = GetString(xpn, "/*/Service/Name");
			_serviceTitle = GetString(xpn, "/*/Service/Title");
			_serviceAbstract = GetString(xpn, "/*/Service/Abstract");
			_serviceContactOrg = GetString(xpn, "/*/Service/ContactInformation/ContactPersonPrimary/ContactOrganization");

			// The href is read in the xlink namespace. If it is missing, the URL passed in is
			// used, and a separator is then added so that parameters can be appended directly; for
			// example, wms?map=x becomes wms?map=x&.
			_getMapUrl = GetAttr(xpn, "/*/Capability/Request/GetMap/DCPType/HTTP/Get/OnlineResource", "href", "http://www.w3.org/1999/xlink");
			if (_getMapUrl == string.Empty)
			{
				_getMapUrl = baseUrl;
			}
			if (_getMapUrl.IndexOf("?") == -1)
			{
				_getMapUrl += "?";
			}
			else if (!_getMapUrl.EndsWith("&"))
			{
				_getMapUrl += "&";
			}
			_getMapFormats = GetStrings(xpn, "/*/Capability/Request/GetMap/Format");

			XPathNodeIterator layerIt;
			// Only the first Capability element is used. Each of its direct Layer children starts
			// a recursive parse with no inherited SRS, no boxes and no legend URL, and Clone gives
			// each parse its own navigator.
			XPathNodeIterator capabilityIt = xpn.Select("/*/*[local-name()='Capability']");
			if (capabilityIt.MoveNext())
			{
				layerIt = capabilityIt.Current.Select("./*[local-name()='Layer']");
				while (layerIt.MoveNext())
				{
					XPathNavigator xpnLayer = layerIt.Current.Clone();
					// parse a layer
					_layers.AddRange(ParseLayer(xpnLayer, new string[] { }, new WmsBoundingBox[] { }, null));
				}
			}
		}

		/// <summary>
		/// take a pattern like: /*/Layer/*/*[local-name()='Name'] and create local-name()... for each node
		/// </summary>
		/// <param name="nspattern"></param>
		/// <returns></returns>
		private string GetLocalPattern(string nspattern)
		{
			string[] items = nspattern.Split(new char[] { '/' });
			string localPattern = "";
			for (int i = 0; i < items.Length; i++)
			{
				if (i > 0)
				{
					localPattern += "/";
				}
				if (items[i] != "" && items[i] != "*" && items[i] != ".")
				{
					string attr = "";
					string name = items[i];
					string optional = "";
					if (name.StartsWith("@"))
					{
						attr = "@";
						name = name.TrimStart(new char[] { '@' });
					}
					if (name.IndexOf("|") > -1)
					{
						optional = name.Substring(name.IndexOf("|"));
						name = name.Substring(0, name.IndexOf("|"));
					}
					localPattern += attr + "*[local-name()='" + name + "']" + optional;
				}
				else
				{
					localPattern += items[i];
				}
			}
			return localPattern;
		}

		protected string[] GetStrings(XPathNavigator node, string pattern)
		{
			List<string> strings = new List<string>();
			// Each node's string value is collected: the whole text of an element, or the value of
			// an attribute.
			XPathNodeIterator nl = node.Select(this.GetLocalPattern(pattern));
			if (nl.Count > 0)
			{
				while (nl.MoveNext())
				{
					strings.Add(nl.Current.Value);
				}
			}
			return strings.ToArray();
		}

		protected string GetString(XPathNavigator node, string pattern)
		{
			// This returns the first match or string.Empty and never null, which callers rely on
			// when they test Length or Equals.
			string[] strRes = this.GetStrings(node, pattern);
			if (strRes.Length > 0)
			{
				return strRes[0];
			}
			return string.Empty;
		}

		/// <summary>
		/// Only the first matching node is read, and string.Empty is returned when no node matches.
		/// </summary>
		protected string GetAttr(XPathNavigator node, string pattern, string attrName, string namespaceUri)
		{
			string strRes = string.Empty;
			XPathNodeIterator nl = node.Select(GetLocalPattern(pattern));
			if (nl.MoveNext())
			{
				strRes = nl.Current.GetAttribute(attrName, namespaceUri);
			}
			return strRes;
		}

		/// <summary>
		/// One pair is produced for each node the pattern matches, in document order.
		/// CurrentPosition is 1-based, so 1 is subtracted to get the index. Each item is either the
		/// text of the first matching child element (when the attribute name is null) or an
		/// attribute on that child.
		/// </summary>
		protected string[][] GetStringPairs(XPathNavigator node, string pattern,
			string firstElementName, string firstAttrName, string firstAttrNamespace,
			string secondElementName, string secondAttrName, string secondAttrNamespace)
		{
			XPathNodeIterator nl = node.Select(GetLocalPattern(pattern));
			string[][] series = new string[nl.Count][];
			while (nl.MoveNext())
			{
				int i = nl.CurrentPosition - 1;
				string firstItem = "";
				if (firstAttrName == null)
				{
					firstItem = GetString(nl.Current, "./" + firstElementName);
				}
				else
				{
					firstItem = GetAttr(nl.Current, "./" + firstElementName, firstAttrName, firstAttrNamespace);
				}
				string secondItem = "";
				if (secondAttrName == null)
				{
					secondItem = GetString(nl.Current, "./" + secondElementName);
				}
				else
				{
					secondItem = GetAttr(nl.Current, "./" + secondElementName, secondAttrName, secondAttrNamespace);
				}
				series[i] = new string[] { firstItem, secondItem };
			}
			return series;
		}

		/// <summary>
		/// Parses a layer-element into one or more WmsLayers
		/// </summary>
		/// <param name="parentSrs"></param>
		/// <param name="xpnLayer"></param>
		/// <returns></returns>
		private WmsLayer[] ParseLayer(XPathNavigator xpnLayer, string[] parentSrs, WmsBoundingBox[] parentBbox, string layerLegendUrl)
		{
			// layer attributes
			string name = GetString(xpnLayer, "./Name");
			// Name, title and abstract become empty strings when missing. An unnamed grouping
			// layer still passes its SRS, boxes and legend URL on to its children.
			string title = GetString(xpnLayer, "./Title");
			string abstr = GetString(xpnLayer, "./Abstract");

			// layer properties
			string[] srs = this.GetStrings(xpnLayer, "./SRS|./Srs|./CRS|./Crs");
			// A box that lacks any of its four bounds makes double.Parse(string.Empty) throw, and
			// the empty catch then skips that box. ResX and ResY stay -1 when absent.
			List<WmsBoundingBox> bbs = new List<WmsBoundingBox>();
			XPathNodeIterator innerIt = xpnLayer.Select("./*[local-name()='BoundingBox']");
			if (innerIt.MoveNext())
			{
				do
				{
					try
					{
						string sBoxSrs = GetString(innerIt.Current, "./@Srs|./@Crs|./@SRS|./@CRS|./@srs|./@crs");
						double minX = double.Parse(GetString(innerIt.Current, "./@MinX|./@minX|./@minx"));
						double minY = double.Parse(GetString(innerIt.Current, "./@MinY|./@minY|./@miny"));
						double maxX = double.Parse(GetString(innerIt.Current, "./@MaxX|./@maxX|./@maxx"));
						double maxY = double.Parse(GetString(innerIt.Current, "./@MaxY|./@maxY|./@maxy"));
						string sResX = GetString(innerIt.Current, "./@ResX|./@resX|./@resx");
						double resX = -1.0;
						if (sResX.Length > 0)
						{
							resX = double.Parse(sResX);
						}
						string sResY = GetString(innerIt.Current, "./@ResY|./@resY|./@resy");
						double resY = -1.0;
						if (sResY.Length > 0)
						{
							resY = double.Parse(sResY);
						}
						bbs.Add(new WmsBoundingBox(sBoxSrs, minX, minY, maxX, maxY, resX, resY));
					}
					catch (Exception) { }
				} while (innerIt.MoveNext());
			}
			// For each Style, only its first LegendUrl/LegendURL element is read, and the first
			// pair with an image/ format sets the URL. A later style overwrites an earlier one,
			// and with no match the parent's legend URL is kept. A URL containing '?' gets the
			// placeholder &LANG={LANG} appended.
			innerIt = xpnLayer.Select("./*[local-name()='Style']");
			while (innerIt.MoveNext())
			{
				XPathNodeIterator styleIt = innerIt.Current.Select("./*[local-name()='LegendUrl']|./*[local-name()='LegendURL']");
				if (styleIt.MoveNext())
				{
					// With the pattern ".", this gives exactly one pair for the legend element:
					// the Format text and the OnlineResource xlink href.
					string[][] urlAndFormatPairs =
						GetStringPairs(styleIt.Current, ".", "Format", null, null,
							"OnlineResource", "href", "http://www.w3.org/1999/xlink");
					foreach (string[] strs in urlAndFormatPairs)
					{
						if (strs[0].StartsWith("image/"))
						{// image/gif image/png image/jpeg ...
							layerLegendUrl = strs[1];
							if (layerLegendUrl.IndexOf('?') > -1)
							{
								if (layerLegendUrl.EndsWith("&"))
								{
									layerLegendUrl += "?";
								}
								layerLegendUrl += "&LANG={LANG}";
							}
							break;
						}
					}
				}
				styleIt = null;
			}

			// layer additional attributes
			bool bOpaque = false;
			int iFixedWidth = -1, iFixedHeight = -1;
			// Boolean.TryParse accepts true or false in any case. Any other value counts as opaque
			// only if it is exactly "1".
			string sValue = GetString(xpnLayer, "./@Opaque|./@opaque");
			if (!sValue.Equals(string.Empty))
			{
				if (!Boolean.TryParse(sValue, out bOpaque))
				{
					bOpaque = (sValue.CompareTo("1") == 0);
				}
			}
			// Both sizes default to -1. A FixedWidth that is not an integer aborts the whole try,
			// so FixedHeight is then left at -1 too.
			try
			{
				sValue = GetString(xpnLayer, "./@FixedWidth|./@fixedWidth");
				if (!sValue.Equals(string.Empty))
				{
					iFixedWidth = Int32.Parse(sValue);
				}
				sValue = GetString(xpnLayer, "./@FixedHeight|./@fixedHeight");
				if (!sValue.Equals(string.Empty))
				{
					iFixedHeight = Int32.Parse(sValue);
				}
			}
			catch (Exception) { }

			// inherited from parent layer
			if (srs.Length == 0)
			{
				// inherited properties
				srs = parentSrs;
			}
			// The parent's SRS list and boxes replace this layer's values only when it declares
			// none; they are never merged with values the layer declares itself.
			if (bbs.Count == 0)
			{
				bbs.AddRange(parentBbox);
			}

			// get child layers and generate a new WmsLayer for each
			List<WmsLayer> wmsLayers = new List<WmsLayer>();
			// A layer with child Layer elements returns only what its descendants produce, so no
			// WmsLayer is created for the grouping layer itself.
			innerIt = xpnLayer.Select("./*[local-name()='Layer']");
			while (innerIt.MoveNext())
			{
				wmsLayers.AddRange(this.ParseLayer(innerIt.Current, srs, bbs.ToArray(), layerLegendUrl));
			}
			innerIt = null;
			if (wmsLayers.Count > 0)
			{
				return wmsLayers.ToArray();
			}
			return new WmsLayer[] { new WmsLayer(name, title, abstr, srs, bbs.ToArray(), layerLegendUrl, bOpaque, iFixedWidth, iFixedHeight) };
		}

	}

	/// <summary>
	/// A class for layers as represented in GetCapabilities
	/// </summary>
	internal class WmsLayer
	{
		// layer attributes
		private string _name;
		private string _title;
		private string _abstract;

		// layer properties
		private List<string> _srs;
		private List<WmsBoundingBox> _boundingBoxes;
		private string _legendUrl;

		// layer additional attributes
		private bool _opaque;
		private int _fixedWidth;
		private int _fixedHeight;

		internal string Name { get { return _name; } }
		internal string Title { get { return _title; } }
		internal string Abstract { get { return _abstract; } }
		internal string LegendUrl { get { return _legendUrl; } }
		internal string[] Srs { get { return _srs.ToArray(); } }
		internal WmsBoundingBox[] BoundingBox { get { return _boundingBoxes.ToArray(); } }
		internal bool Opaque { get { return _opaque; } }
		internal int FixedWidth { get { return _fixedWidth; } }
		internal int FixedHeight { get { return _fixedHeight; } }

		/// <summary>
		/// if the layer has SRS "EPSG:21781|2056|21780|4326|4258" return the code else -1
		/// </summary>
		/// <returns></returns>
		internal int GetSwissSrs()
		{
			// The codes are tried in a fixed order, so a layer that lists both EPSG:2056 and
			// EPSG:21781 reports 21781. The SRS entries were upper-cased in the constructor, so
			// epsg:2056 also matches.
			if (_srs.Contains("EPSG:21781")) { return 21781; }
			if (_srs.Contains("EPSG:2056")) { return 2056; }
			if (_srs.Contains("EPSG:21780")) { return 21780; }
			if (_srs.Contains("EPSG:4326")) { return 4326; }
			if (_srs.Contains("EPSG:4258")) { return 4258; }
			return -1;
		}

		/// <summary>
		/// if the layer has a bounding box for SRS "EPSG:21781|21780|2056|4326|4258" return it in LV03 as [minx, miny, maxx, maxy]
		///  else null
		/// </summary>
		/// <returns></returns>
		internal double[] GetSwissBoundingBox()
		{
			// The loop stops at the first box in 21781, 21780 or 2056, whichever comes first in
			// the list. A 4326 or 4258 box is only remembered (the last such box before the stop)
			// and does not end the loop. The results are then chosen in the order LV03, then LV95,
			// then lat/long.
			WmsBoundingBox bboxLl = null;
			WmsBoundingBox bboxLv03 = null;
			WmsBoundingBox bboxLv95 = null;
			foreach (WmsBoundingBox boundingBox in _boundingBoxes)
			{
				if (boundingBox.Srs.CompareTo("EPSG:21781") == 0)
				{
					bboxLv03 = boundingBox;
					break;
				}
				if (boundingBox.Srs.CompareTo("EPSG:21780") == 0)
				{
					// A box in EPSG:21780 is shifted by fixed offsets and stored as LV03. For
					// example, MinX 500 and MinY 300 become 600500 and 200300. The Srs of the new
					// box stays "EPSG:21780".
					bboxLv03 = new WmsBoundingBox(boundingBox.Srs,
						boundingBox.MinX + 600000, boundingBox.MinY + 200000, boundingBox.MaxX + 600000, boundingBox.MaxY + 200000,
						boundingBox.ResX, boundingBox.ResY);
					break;
				}
				if (boundingBox.Srs.CompareTo("EPSG:2056") == 0)
				{
					bboxLv95 = boundingBox;
					break;
				}
				if (boundingBox.Srs.CompareTo("EPSG:4326") == 0 || boundingBox.Srs.CompareTo("EPSG:4258") == 0)
				{
					bboxLl = boundingBox;
				}
			}
			if (bboxLv03 != null)
			{
				return new double[] { bboxLv03.MinX, bboxLv03.MinY, bboxLv03.MaxX, bboxLv03.MaxY };
			}
			else if (bboxLv95 != null)
			{
				try
				{
					dortavel.geodesy.geosuite.transformer.reframe.ReframeTransformer transformer =
						new dortavel.geodesy.geosuite.transformer.reframe.ReframeTransformer(new dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings()
						{
							InputPlaFrame = dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.LV95,
							OutputPlaFrame = dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.LV03_M
						});
					dortavel.geodesy.geosuite.transformer.Point pt1 = null, pt2 = null;
					// The two corners are transformed on their own into LV03_M. A null output
					// point is turned into an exception, so any failure returns null.
					transformer.Execute(new dortavel.geodesy.geosuite.transformer.Point(bboxLv95.MinX, bboxLv95.MinY), 0, true, out pt1);
					transformer.Execute(new dortavel.geodesy.geosuite.transformer.Point(bboxLv95.MaxX, bboxLv95.MaxY), 0, true, out pt2);
					if (pt1 == null || pt2 == null) { throw new Exception(); }
					return new double[] { pt1.E, pt1.N, pt2.E, pt2.N };
				}
				catch (Exception)
				{
					return null;
				}
			}
			else if (bboxLl != null)
			{
				try
				{
					dortavel.geodesy.geosuite.transformer.reframe.ReframeTransformer transformer =
						new dortavel.geodesy.geosuite.transformer.reframe.ReframeTransformer(new dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings()
						{
							InputPlaFrame = dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.WGS84_D,
							OutputPlaFrame = dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.LV03_M
						});
					dortavel.geodesy.geosuite.transformer.Point pt1 = null, pt2 = null;
					// The geographic box's Y values are passed as each Point's first coordinate
					// and its X values as the second; a failure again returns null.
					transformer.Execute(new dortavel.geodesy.geosuite.transformer.Point(bboxLl.MinY, bboxLl.MinX), 0, true, out pt1);
					transformer.Execute(new dortavel.geodesy.geosuite.transformer.Point(bboxLl.MaxY, bboxLl.MaxX), 0, true, out pt2);
					if (pt1 == null || pt2 == null) { throw new Exception(); }
					return new double[] { pt1.E, pt1.N, pt2.E, pt2.N };
				}
				catch (Exception)
				{
					return null;
				}
			}

			return null;
		}

		internal WmsLayer(string name, string title, string abstr,
			string[] srs, WmsBoundingBox[] boundingBoxes, string legendUrl,
			bool opaque, int fixedWidth, int fixedHeight)
		{
			_name = name;
			_title = title;
			_abstract = abstr;

			// Upper-casing with the invariant culture makes GetSwissSrs matching independent of
			// case. A null array gives an empty list, so the Srs property never returns null.
			_srs = new List<string>();
			if (srs != null)
			{
				foreach (string item in srs)
				{
					_srs.Add(item.ToUpperInvariant());
				}
			}
			_boundingBoxes = new List<WmsBoundingBox>();
			if (boundingBoxes != null)
			{
				_boundingBoxes.AddRange(boundingBoxes);
			}
			_legendUrl = legendUrl;

			_opaque = opaque;
			_fixedWidth = fixedWidth;
			_fixedHeight = fixedHeight;
		}
	}

	/// <summary>
	/// A class for boundingbox-element as represented in GetCapabilities
	/// </summary>
	internal class WmsBoundingBox
	{
		private string _srs;
		private double _minX;
		private double _minY;
		private double _maxX;
		private double _maxY;
		private double _resX;
		private double _resY;

		internal string Srs { get { return _srs; } }
		internal double MinX { get { return _minX; } }
		internal double MinY { get { return _minY; } }
		internal double MaxX { get { return _maxX; } }
		internal double MaxY { get { return _maxY; } }
		internal double ResX { get { return _resX; } }
		internal double ResY { get { return _resY; } }

		internal WmsBoundingBox(string srs, double minX, double minY, double maxX, double maxY, double resX, double resY)
		{
			// Upper-casing the SRS lets GetSwissBoundingBox compare it directly against the
			// upper-case EPSG strings.
			_srs = srs.ToUpperInvariant();
			_minX = minX;
			_minY = minY;
			_maxX = maxX;
			_maxY = maxY;
			_resX = resX;
			_resY = resY;
		}
	}

	/// <summary>
	/// Holds a URL and its format, both set once in the constructor and then only read.
	/// </summary>
	internal class WmsUrlAndFormat
	{
		private string _url = "";
		private string _format = "";

		internal string Url { get { return _url; } }
		internal string Format { get { return _format; } }

		internal WmsUrlAndFormat(string url, string format)
		{
			_url = url;
			_format = format;
		}
	}
}
