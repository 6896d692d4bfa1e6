#!/usr/bin/env python3
"""Stand-in for the link-shortening service (bit.ly) that the Walrus client's ShortUrlHelper
calls when a bucket or folder link is asked for in short form (WalrusFolder.GetUrl with shorten).

It speaks the part of the bit.ly v3 interface the client uses: GET /v3/shorten?longUrl=URL&format=txt
answers a new short link http://127.0.0.1:PORT/N as text; GET /N redirects (301) to the long
URL it stands for. Links are kept in memory.

Usage: python3 stubs/short_url_server.py [PORT]   (default 18742); the client finds it through
the ShortUrlServiceUrl setting.
"""
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

LINKS = []


class ShortUrlHandler(BaseHTTPRequestHandler):
    def answer(self, status, text="", location=None):
        body = text.encode()
        self.send_response(status)
        if location:
            self.send_header("Location", location)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path == "/v3/shorten":
            long_url = urllib.parse.parse_qs(url.query).get("longUrl", [""])[0]
            if not long_url:
                return self.answer(400, "missing longUrl")
            LINKS.append(long_url)
            return self.answer(200, "http://%s:%d/%d" % (self.server.server_address + (len(LINKS),)))
        number = url.path.strip("/")
        if number.isdigit() and 0 < int(number) <= len(LINKS):
            return self.answer(301, location=LINKS[int(number) - 1])
        self.answer(404, "unknown link")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18742
    ThreadingHTTPServer(("127.0.0.1", port), ShortUrlHandler).serve_forever()
