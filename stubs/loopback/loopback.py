#!/usr/bin/env python3
"""Stand-in for the servers on the internet that the program asks at fixed URLs (not reachable here).

A small HTTP server on this machine. The program reaches it through its own proxy setting (Options > Misc: use a
proxy, http://127.0.0.1:PORT/), so each request names the fixed URL in full; a request made to the server itself
(http://127.0.0.1:PORT/path with a Host header) is answered the same way. Each site is one module in sites/ with
HOSTS (the host names it answers), answer(request, options) -> (status, content type, body bytes) and, if it has
options, add_arguments(parser). An unknown host is answered 502, as a proxy does that cannot reach it.

An https URL comes as CONNECT host:443: the tunnel is answered with TLS, with a certificate for all the sites' hosts
signed by the loopback's own CA (STATE/ca.crt, made on the first start); Mono trusts it after
`cert-sync --user STATE/ca.crt`.

    python3 stubs/loopback/loopback.py [--port 8765] [--state DIR] [site options]

The first line printed is "loopback listening on 127.0.0.1:PORT" (--port 0 takes a free port), the second
"loopback CA STATE/ca.crt".
"""
import argparse
import importlib
import os
import pkgutil
import ssl
import subprocess
import sys
import tempfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

SITES_DIR = os.path.join(os.path.dirname(os.path.abspath(__file__)), "sites")


class Request:
    """What a site sees of a request: method, host, path, query (dict of lists), headers and body bytes."""

    def __init__(self, method, host, path, query, headers, body):
        self.method, self.host, self.path, self.query, self.headers, self.body = method, host, path, query, headers, body


def load_sites(parser):
    sys.path.insert(0, SITES_DIR)
    sites = {}
    for info in pkgutil.iter_modules([SITES_DIR]):
        module = importlib.import_module(info.name)
        if hasattr(module, "add_arguments"):
            module.add_arguments(parser)
        for host in module.HOSTS:
            sites[host.lower()] = module
    return sites


def openssl(*args):
    subprocess.run(["openssl"] + list(args), check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)


def tls_context(hosts, state):
    os.makedirs(state, exist_ok=True)
    ca, ca_key = os.path.join(state, "ca.crt"), os.path.join(state, "ca.key")
    if not os.path.exists(ca):
        openssl("req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650", "-subj", "/CN=GeoSuite loopback CA",
                "-keyout", ca_key, "-out", ca + ".new")
        os.replace(ca + ".new", ca)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    with tempfile.TemporaryDirectory() as work:
        cert, key, request, names = (os.path.join(work, n) for n in ("host.crt", "host.key", "host.csr", "names.cnf"))
        with open(names, "w") as f:
            f.write("subjectAltName=" + ",".join("DNS:" + host for host in hosts) + "\n")
        openssl("req", "-newkey", "rsa:2048", "-nodes", "-subj", "/CN=loopback", "-keyout", key, "-out", request)
        openssl("x509", "-req", "-in", request, "-CA", ca, "-CAkey", ca_key, "-set_serial", str(os.getpid()),
                "-days", "3650", "-extfile", names, "-out", cert)
        context.load_cert_chain(cert, key)
    return context, ca


def make_handler(sites, options, tls):
    class Handler(BaseHTTPRequestHandler):
        protocol_version = "HTTP/1.1"

        def answer(self):
            url = urlsplit(self.path)
            host = (url.hostname or self.headers.get("Host", "").split(":")[0]).lower()
            length = int(self.headers.get("Content-Length") or 0)
            body = self.rfile.read(length) if length else b""
            site = sites.get(host)
            if site is None:
                status, content_type, data = 502, "text/plain", ("no answer for " + host + "\n").encode()
            else:
                request = Request(self.command, host, url.path, parse_qs(url.query), self.headers, body)
                status, content_type, data = site.answer(request, options)
            self.send_response(status)
            self.send_header("Content-Type", content_type)
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            if self.command != "HEAD":
                self.wfile.write(data)

        do_GET = do_POST = do_HEAD = do_PUT = answer

        def do_CONNECT(self):
            self.send_response(200, "Connection established")
            self.end_headers()
            Handler(tls.wrap_socket(self.connection, server_side=True), self.client_address, self.server)
            self.close_connection = True

    return Handler


def main():
    parser = argparse.ArgumentParser(description="Loopback stand-in for the program's servers.")
    parser.add_argument("--port", type=int, default=8765, help="port on 127.0.0.1 (0: any free port)")
    parser.add_argument("--state", default=os.path.join(tempfile.gettempdir(), "geosuite-loopback"),
                        help="folder of the loopback's CA")
    sites = load_sites(parser)
    options = parser.parse_args()
    tls, ca = tls_context(sorted(sites), options.state)
    server = ThreadingHTTPServer(("127.0.0.1", options.port), make_handler(sites, options, tls))
    print("loopback listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    print("loopback CA " + ca, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
