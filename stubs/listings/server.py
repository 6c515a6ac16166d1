#!/usr/bin/env python3
"""Stand-in for the cinema listing site and the geocoder (see README).

One small HTTP server on a loopback port. The program reaches it through http_proxy, so every
request arrives with its full URL (http://host/path?query). Each answer is built from that URL
and data.json beside this file, in the shape the country classes and clsGeoCoder parse:
  <host>/cinemas/?sp=sel&zip=Z, <host>/cinemas/index.html?sp=sel&zip=Z   cinema and film lists
  <host>/.../info-mov-N.html                                               a cinema's info page
  <host>/cinemas/index.html?mid=M&cid=C&sp=mov                             a film's showtimes
  <host>/movies/info-N.html                                                a film's info page
  <host>/posters/N.png                                                     a poster image
  ws.geonames.org/findNearbyPostalCodes?lat=..&lng=..                      nearest postal code
Usage: server.py PORT
"""
import datetime
import html
import json
import os
import re
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"), encoding="utf-8"))


def page(body):
    return "<html><head><meta charset=\"utf-8\"></head><body>\n" + body + "\n</body></html>\n"


def text(s):
    """s escaped for a page: only &, < and > become entities, quotes stay as they are."""
    return html.escape(s, quote=False)


def films_by_id(site):
    return {f["id"]: f for f in site["films"]}


def listing(site, zip_code):
    lab = site["labels"]
    found = [c for c in site["cinemas"] if c["postcode"].upper().startswith(zip_code.upper())]
    if not zip_code:
        raise ValueError("no postcode to search for")
    if not found:
        return page("<p>" + lab["no_cinemas"] + "</p>")
    regions = []
    for c in found:
        if c["region"] not in regions:
            regions.append(c["region"])
    films = films_by_id(site)
    cinemas = ["<option value=\"\">%s</option>" % lab["all_cinemas"]]
    movies = ["<option value=\"\">%s</option>" % lab["all_films"]]
    for region in regions:
        header = "<option disabled=\"disabled\">---%s:</option>" % text(region)
        cinemas.append(header)
        movies.append(header)
        shown = []
        for c in found:
            if c["region"] == region:
                cinemas.append("<option value=\"%d\">%s</option>" % (c["id"], text(c["name"])))
                shown += [int(f) for f in c["showtimes"] if int(f) not in shown]
        movies += ["<option value=\"%d\">%s</option>" % (f, text(films[f]["name"])) for f in sorted(shown)]
    return page("<form><select name=\"cid\">\n" + "\n".join(cinemas) + "\n</select>\n<select name=\"mid\">\n"
                + "\n".join(movies) + "\n</select></form>")


def cinema_info(site, cid):
    lab = site["labels"]
    c = next((c for c in site["cinemas"] if c["id"] == cid), None)
    if c is None:
        return None
    return page("<div><ul><li>%s</li><p>%s</p><p class=\"cineaddress\">%s</p>\n<dl><dt>%s</dt><dd>%s</dd><dt>%s</dt><dd>%s</dd><dt>%s</dt><dd>%s</dd></dl></div>"
                % (text(c["name"]), c["phone"], "<br />".join(text(a) for a in c["address"]),
                   lab["screens"], c["screens"], lab["sound"], c["sound"], lab["facilities"], c["facilities"]))


def showtimes(site, mid, cid):
    lab = site["labels"]
    c = next((c for c in site["cinemas"] if c["id"] == cid), None)
    film = films_by_id(site).get(mid)
    if c is None or film is None:
        return None
    name = text(film["name"])
    head = "<div><h4><a href=\"/movies/info-%d.html\">%s</a></h4>\n" % (mid, name)
    times = c["showtimes"].get(str(mid))
    if not times:
        return page(head + "<p>%s %s</p></div>" % (lab["no_showtimes"], name))
    rows = []
    today = datetime.date.today()
    for n in range(3):
        day = today + datetime.timedelta(days=n)
        rows.append("<tr><th scope=\"row\" align=\"right\" rowspan=\"2\">%s %02d/%02d</th></tr>\n<tr><th scope=\"row\" align=\"right\"></th>%s</tr>"
                    % (lab["days"][day.weekday()], day.day, day.month, "".join("<td>%s</td>" % t for t in times)))
    return page(head + "<table>\n" + "\n".join(rows) + "\n</table></div>")


def film_info(site, host, mid):
    lab = site["labels"]
    f = films_by_id(site).get(mid)
    if f is None:
        return None
    cast = "".join("<a href=\"/person/%d\">%s</a>, " % (i, text(a)) for i, a in enumerate(f["cast"]))
    return page("<h3>%s</h3><p>%s</p><p>%s: %s</p>\n<dl><dt>%s</dt><dd>%s</dd><dt>%s</dt><dd>%s</dd><dt>%s</dt><dd>%s</dd><dt>%s</dt><dd>-</dd></dl>\n<img src=\"http://%s/posters/%d.png\" width='80' height='118'>"
                % (lab["synopsis"], text(f["synopsis"]), lab["director"], text(f["director"]), lab["cast"], cast, lab["director"], text(f["director"]),
                   lab["duration"], f["duration"], lab["site"], host, mid))


def poster(mid):
    """A plain PNG, 54 x 80, in a colour made from the film's number."""
    w, h, rgba = 54, 80, bytes(((mid * 67) % 256, (mid * 139) % 256, (mid * 31) % 256, 255))
    raw = b"".join(b"\0" + rgba * w for _ in range(h))
    chunk = lambda t, d: struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d) & 0xffffffff)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 6, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


def geocode(query):
    lat = float(query["lat"][0])
    lng = float(query["lng"][0])
    code, clat, clng = min(DATA["postalcodes"], key=lambda p: (p[1] - lat) ** 2 + (p[2] - lng) ** 2)
    return ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<geonames>\n<code><postalcode>%s</postalcode><lat>%s</lat><lng>%s</lng></code>\n</geonames>\n"
            % (code, clat, clng))


def answer(url):
    """(status, content type, body) for a full URL."""
    parts = urlsplit(url)
    host, path, query = parts.hostname or "", parts.path, parse_qs(parts.query)
    if host == "ws.geonames.org" and path == "/findNearbyPostalCodes":
        return 200, "text/xml; charset=utf-8", geocode(query)
    site = DATA["sites"].get(host)
    if site is None:
        return 404, "text/html", page("Unknown host")
    number = lambda name: int(query[name][0])
    in_path = re.search(r"\d+", path)
    body = None
    if path in ("/cinemas/", "/cinemas/index.html") and query.get("sp") == ["sel"]:
        body = listing(site, query.get("zip", [""])[0])
    elif path == "/cinemas/index.html" and query.get("sp") == ["mov"]:
        body = showtimes(site, number("mid"), number("cid"))
    elif re.fullmatch(r"/\w+/info-mov-\d+\.html", path):
        body = cinema_info(site, int(in_path.group()))
    elif re.fullmatch(r"/movies/info-\d+\.html", path):
        body = film_info(site, host, int(in_path.group()))
    elif re.fullmatch(r"/posters/\d+\.png", path) and int(in_path.group()) in films_by_id(site):
        return 200, "image/png", poster(int(in_path.group()))
    if body is None:
        return 404, "text/html", page("Not found")
    return 200, "text/html; charset=utf-8", body


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = self.path if self.path.startswith("http://") else "http://" + self.headers.get("Host", "") + self.path
        try:
            status, kind, body = answer(url)
        except (KeyError, ValueError):
            status, kind, body = 400, "text/html", page("Bad request")
        data = body if isinstance(body, bytes) else body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write("listings: " + fmt % args + "\n")


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("listening on 127.0.0.1:%s" % sys.argv[1], flush=True)
    server.serve_forever()
