#!/usr/bin/env python3
"""Stand-in for the vendor's product-information service that the explorer (002_TorbeRo) asks for
updates (SOAP client TorbeRo.Base.WebService.ProductInformation: GetProductInformation2), and for
the vendor's pages the explorer opens (home page tab, upgrade page, free-edition download).

It is started with the newest version of the product it knows. GetProductInformation2 looks the
product id the client sends up and answers that version, its release notes and whether users are
to be told of it (--quiet: not told). A product it does not know gets an empty version, which the
client reads as "nothing newer". Every GET is answered with a small page naming what was asked.

Usage: python3 stubs/product_info_server.py PORT VERSION [--quiet] [--product ID]
       (listens on 127.0.0.1:PORT; the product id defaults to the explorer's)
"""
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

from licence_server import SOAP_NS, envelope, to_xml

SERVICE_NS = "http://www.vendor.example/products"

# The products this stand-in knows: product id -> (newest version, tell users).
PRODUCTS = {}


def get_product_information2(p):
    version, force = PRODUCTS.get(p.get("productId", ""), ("", False))
    notes = "What is new in %s" % version if version else ""
    return (("Version", version), ("Descriptions", notes), ("ForceCheckForUpdate", force))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        page = "<html><body><h1>%s</h1></body></html>" % escape(self.path)
        self.reply(200, page, "text/html")

    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            call = ET.fromstring(data).find("{%s}Body" % SOAP_NS)[0]
        except (ET.ParseError, TypeError, IndexError):
            return self.fault("The request is not a SOAP envelope.")
        name = call.tag.split("}")[-1]
        if name != "GetProductInformation2":
            return self.fault("Unknown operation %s." % name)
        params = {child.tag.split("}")[-1]: (child.text or "") for child in call}
        results = get_product_information2(params)
        sys.stderr.write("%s %s -> %s\n" % (name, params, results))
        parts = "".join("<%s>%s</%s>" % (k, to_xml(v), k) for k, v in results)
        self.reply(200, envelope('<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>'
                                 % (name, SERVICE_NS, name, parts, name, name)))

    def fault(self, text):
        self.reply(500, envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s"
                                 "</faultstring></soap:Fault>" % escape(text)))

    def reply(self, status, text, content_type="text/xml"):
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type + "; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    args = sys.argv[1:]
    product = "00000000-0000-0000-0000-000000000000"
    if "--product" in args:
        product = args[args.index("--product") + 1]
    PRODUCTS[product] = (args[1], "--quiet" not in args)
    server = ThreadingHTTPServer(("127.0.0.1", int(args[0])), Handler)
    print("product-information stand-in listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
