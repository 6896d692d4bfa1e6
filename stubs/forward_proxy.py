#!/usr/bin/env python3
"""Stand-in for the HTTP proxy that the DavService sends all storage traffic through
(ResourceRouter's static constructor: proxy with credentials on port 8080).

A small forwarding HTTP proxy on 127.0.0.1: it takes requests in absolute form
("PUT http://host:port/path HTTP/1.1"), sends them on to that host without the proxy's own
headers, and returns the answer. Each forwarded request is logged on stderr, with whether it
carried proxy credentials.

Usage: python3 stubs/forward_proxy.py [PORT]   (default 8080)
"""
import http.client
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HOP_BY_HOP = {"connection", "keep-alive", "proxy-authenticate", "proxy-authorization",
              "proxy-connection", "te", "trailer", "transfer-encoding", "upgrade"}


class ForwardingHandler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def read_body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            body = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip(), 16)
                if size == 0:
                    while self.rfile.readline() not in (b"\r\n", b"\n", b""):
                        pass
                    return body
                body += self.rfile.read(size)
                self.rfile.readline()
        length = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(length) if length else None

    def credentials(self):
        return "with" if self.headers.get("Proxy-Authorization") else "without"

    def forward(self):
        target = urllib.parse.urlsplit(self.path)
        if target.scheme != "http" or not target.hostname:
            self.send_error(400, "absolute http URL expected")
            return
        body = self.read_body()
        headers = {k: v for k, v in self.headers.items() if k.lower() not in HOP_BY_HOP}
        if body is not None:
            headers["Content-Length"] = str(len(body))
        path = target.path or "/"
        if target.query:
            path += "?" + target.query
        conn = http.client.HTTPConnection(target.hostname, target.port or 80, timeout=60)
        try:
            conn.request(self.command, path, body=body, headers=headers)
            answer = conn.getresponse()
            data = answer.read()
        except OSError as e:
            sys.stderr.write("%s %s (%s credentials) -> 502 %s\n" % (self.command, self.path, self.credentials(), e))
            self.send_error(502, str(e))
            return
        finally:
            conn.close()
        sys.stderr.write("%s %s (%s credentials) -> %d\n" % (self.command, self.path, self.credentials(), answer.status))
        self.send_response(answer.status, answer.reason)
        for k, v in answer.getheaders():
            if k.lower() not in HOP_BY_HOP and k.lower() != "content-length":
                self.send_header(k, v)
        if self.command != "HEAD":
            self.send_header("Content-Length", str(len(data)))
        elif answer.getheader("Content-Length"):
            self.send_header("Content-Length", answer.getheader("Content-Length"))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(data)

    do_GET = do_PUT = do_POST = do_DELETE = do_HEAD = do_OPTIONS = do_PATCH = forward

    def log_message(self, fmt, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    server = ThreadingHTTPServer(("127.0.0.1", port), ForwardingHandler)
    print("forward proxy on 127.0.0.1:%d" % port, flush=True)
    server.serve_forever()
