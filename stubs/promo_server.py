#!/usr/bin/env python3
"""Stand-in for the vendor's promo web service that the explorer's promo banner asks (SOAP client
TorbeRo.Explorer.Console.WebService.Promo: GetPromoLineText, GetPromoLineTextByPosition).

It is started with its promo lines (HTML fragments). GetPromoLineText answers the line after the
one it answered last (the first at start) with its position; GetPromoLineTextByPosition answers
the line at a position, counted round the list both ways (-1 is the last line), with that
position in the list.

Usage: python3 stubs/promo_server.py PORT LINE [LINE ...]      (listens on 127.0.0.1:PORT)
"""
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

from licence_server import SOAP_NS, envelope

SERVICE_NS = "http://www.vendor.example/promo"
LINES = []
NEXT = [0]


def page(position):
    position %= len(LINES)
    return "<html><body>%s</body></html>" % LINES[position], position


def get_promo_line_text(params):
    text, position = page(NEXT[0])
    NEXT[0] = position + 1
    return text, position


def get_promo_line_text_by_position(params):
    return page(int(params.get("position", "0")))


OPERATIONS = {"GetPromoLineText": get_promo_line_text, "GetPromoLineTextByPosition": get_promo_line_text_by_position}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            call = ET.fromstring(data).find("{%s}Body" % SOAP_NS)[0]
        except (ET.ParseError, TypeError, IndexError):
            return self.reply(500, "The request is not a SOAP envelope.")
        name = call.tag.split("}")[-1]
        if name not in OPERATIONS:
            return self.reply(500, "Unknown operation %s." % name)
        params = {child.tag.split("}")[-1]: (child.text or "") for child in call}
        text, position = OPERATIONS[name](params)
        sys.stderr.write("%s %s -> %d\n" % (name, params, position))
        self.reply(200, envelope('<%sResponse xmlns="%s"><%sResult>%s</%sResult><pos>%d</pos></%sResponse>'
                                 % (name, SERVICE_NS, name, escape(text), name, position, name)))

    def reply(self, status, text):
        if status != 200:
            text = envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring>"
                            "</soap:Fault>" % escape(text))
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    LINES.extend(sys.argv[2:])
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("promo stand-in listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
