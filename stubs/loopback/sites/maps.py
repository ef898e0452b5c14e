"""The map servers of the graphical view (Drawing2D): the federal geodata services (WMTS tiles, WMS images,
legends, location search, feature query, and the online check on https://api3.geo.admin.ch/) and the example WMS
server offered in "Add WMS layers" (http://wms.mapserver.example/).

Images are drawn here from the request: the area a tile (zoom/col/row of the LV95 tile grid) or a GetMap BBOX
covers, with the kilometre lines that fall in it, in a colour of the layer. The search looks up a small list of
Swiss towns; the feature query answers, for each layer asked, the feature at the queried point. --maps-down answers
503 on every map URL.
"""
import json
import struct
import zlib
from urllib.parse import unquote

HOSTS = ["wmts.geo.admin.ch", "wms.geo.admin.ch", "api3.geo.admin.ch", "map.geo.admin.ch", "wms.mapserver.example"]

# Resolution (m per pixel) of the zoom levels 14 to 28 of the LV95 tile grid, whose top left corner is 2420000 1350000.
RESOLUTIONS = {14: 650, 15: 500, 16: 250, 17: 100, 18: 50, 19: 20, 20: 10, 21: 5, 22: 2.5, 23: 2, 24: 1.5, 25: 1,
               26: 0.5, 27: 0.25, 28: 0.1}

# (label, origin, E, N in LV95)
TOWNS = [("Aarau", "gg25", 2645500, 1249000), ("Basel", "gg25", 2611300, 1267500), ("Bern", "gg25", 2600000, 1200000),
         ("Chur", "gg25", 2759600, 1190600), ("Genève", "gg25", 2500300, 1117900), ("Lausanne", "gg25", 2538000, 1152500),
         ("Lugano", "gg25", 2717500, 1095900), ("Luzern", "gg25", 2666200, 1211600), ("Sion", "gg25", 2593900, 1120100),
         ("St. Gallen", "gg25", 2746100, 1254400), ("Zürich", "gg25", 2683100, 1247900), ("3011 Bern", "zipcode", 2600600, 1199700),
         ("Bundesplatz 3, 3005 Bern", "address", 2600400, 1199600)]

WMS_LAYERS = [("grid", "Kilometre grid"), ("areas", "Coloured areas")]


def add_arguments(parser):
    parser.add_argument("--maps-down", action="store_true", help="answer 503 on the map servers' URLs")


def png(width, height, rows):
    """A PNG (8-bit RGBA) of the given rows of bytes."""
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)
    raw = b"".join(b"\0" + row for row in rows)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 6, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw, 6)) + chunk(b"IEND", b""))


def layer_color(name, alpha):
    h = zlib.crc32(name.encode())
    return bytes([80 + h % 160, 80 + (h >> 8) % 160, 80 + (h >> 16) % 160, alpha])


def map_image(layer, box, width, height, alpha=160):
    """The area box (minx, miny, maxx, maxy) in the layer's colour, with a dark line on each kilometre."""
    minx, miny, maxx, maxy = box
    fill = layer_color(layer, alpha)
    line = bytes([40, 40, 40, 255])
    sx, sy = (maxx - minx) / width, (maxy - miny) / height
    on_x = [int((minx + (x + 1) * sx) // 1000) != int((minx + x * sx) // 1000) for x in range(width)]
    plain = b"".join(line if on_x[x] else fill for x in range(width))
    rows = []
    for y in range(height):
        top, bottom = maxy - y * sy, maxy - (y + 1) * sy
        rows.append(line * width if int(top // 1000) != int(bottom // 1000) else plain)
    return png(width, height, rows)


def tile(path):
    """/1.0.0/<layer>/default/current/2056/<zoom>/<col>/<row>.<ext>; a jpeg tile is opaque, a png one not."""
    parts = path.strip("/").split("/")
    layer, zoom, col, row = parts[1], int(parts[5]), int(parts[6]), int(parts[7].split(".")[0])
    size = RESOLUTIONS[zoom] * 256
    left, top = 2420000 + col * size, 1350000 - row * size
    return map_image(layer, (left, top - size, left + size, top), 256, 256, 255 if path.endswith(".jpeg") else 160)


def get_map(query):
    q = {k.upper(): v[0] for k, v in query.items()}
    if q.get("REQUEST", "").lower() == "getlegendgraphic":
        return 200, "image/png", map_image(q.get("LAYER", ""), (0, 0, 1, 1), 40, 20)
    if q.get("REQUEST", "").lower() == "getcapabilities":
        return 200, "text/xml", capabilities()
    box = [float(v) for v in q["BBOX"].split(",")]
    return 200, "image/png", map_image(q["LAYERS"], box, int(q["WIDTH"]), int(q["HEIGHT"]))


def capabilities():
    layers = "".join(f"""
      <Layer queryable="0"><Name>{name}</Name><Title>{title}</Title><Abstract>{title} drawn by the map server.</Abstract>
        <BoundingBox SRS="EPSG:21781" minx="480000" miny="70000" maxx="840000" maxy="300000"/>
        <Style><Name>default</Name><LegendURL><Format>image/png</Format>
          <OnlineResource xlink:type="simple" xlink:href="http://wms.mapserver.example/?REQUEST=GetLegendGraphic&amp;LAYER={name}"/>
        </LegendURL></Style></Layer>""" for name, title in WMS_LAYERS)
    return f"""<?xml version="1.0" encoding="utf-8"?>
<WMT_MS_Capabilities version="1.1.1" xmlns:xlink="http://www.w3.org/1999/xlink">
  <Service><Name>OGC:WMS</Name><Title>Example map server</Title><Abstract>Maps drawn on request.</Abstract>
    <ContactInformation><ContactPersonPrimary><ContactOrganization>Example</ContactOrganization></ContactPersonPrimary></ContactInformation>
  </Service>
  <Capability>
    <Request><GetMap><Format>image/png</Format>
      <DCPType><HTTP><Get><OnlineResource xlink:type="simple" xlink:href="http://wms.mapserver.example/?"/></Get></HTTP></DCPType>
    </GetMap></Request>
    <Layer><Title>Example maps</Title><SRS>EPSG:21781</SRS><SRS>EPSG:2056</SRS>{layers}
    </Layer>
  </Capability>
</WMT_MS_Capabilities>
""".encode("utf-8")


def search(query):
    text = unquote(query.get("searchText", [""])[0]).lower()
    origins = query.get("origins", [""])[0].split(",") if query.get("origins") else None
    lv03 = query.get("sr", ["2056"])[0] == "21781"
    box = [float(v) for v in query["bbox"][0].split(",")] if query.get("bbox") else None
    results = []
    for label, origin, e, n in TOWNS:
        if lv03:
            e, n = e - 2000000, n - 1000000
        if text and text in label.lower() and (origins is None or origin in origins) \
                and (box is None or box[0] <= e <= box[2] and box[1] <= n <= box[3]):
            results.append({"attrs": {"label": "<b>" + label + "</b>", "origin": origin, "y": e, "x": n}})
    return {"results": results}


def identify(query):
    x, y = (float(v) for v in query["geometry"][0].split(",")[:2])
    layers = query["layers"][0].split(":", 1)[1].split(",")
    return {"results": [{"layerBodId": layer, "layerName": layer, "featureId": int(x) % 1000 * 1000 + int(y) % 1000,
                         "attributes": {"layer": layer, "e": round(x, 1), "n": round(y, 1), "km": "%d / %d" % (x // 1000, y // 1000)}}
                        for layer in layers]}


def answer(request, options):
    if options.maps_down:
        return 503, "text/plain", b"map server down\n"
    if request.host == "wmts.geo.admin.ch":
        return 200, "image/png", tile(request.path)
    if request.host in ("wms.geo.admin.ch", "wms.mapserver.example"):
        return get_map(request.query)
    if request.host == "api3.geo.admin.ch":
        if request.path.startswith("/static/images/legends/"):
            return 200, "image/png", map_image(request.path.rsplit("/", 1)[1], (0, 0, 1, 1), 40, 20)
        if request.path.endswith("/SearchServer"):
            return 200, "application/json", json.dumps(search(request.query)).encode()
        if request.path.endswith("/identify"):
            return 200, "application/json", json.dumps(identify(request.query)).encode()
        return 200, "text/plain", b"api3\n"
    return 200, "text/html", b"<html><body>map viewer</body></html>\n"
