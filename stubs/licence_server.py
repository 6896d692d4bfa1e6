#!/usr/bin/env python3
"""Stand-in for the vendor's licence services that the explorer (002_TorbeRo) asks: the activation
web service (SOAP client Activation2: GetActivationKey, CanActivateWithThisVersion,
ReleaseActivationKey) and the trial web service (SOAP client ActivationService: GetTrialKey,
GetTrialKey2). It always refuses: it knows no licence keys, issued no activations and issues no
trials, so every activation, offline response and trial request is refused.

It reads each SOAP 1.1 request, decodes the activation code the client sends (base64 of the lines
e-mail, key, machine, product id, version), looks the key, activation or trial up in its (empty)
books and answers in the document/literal shape the .NET clients expect.

Usage: python3 stubs/licence_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import base64
import binascii
import re
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/"
SERVICE_NS = "http://www.vendor.example/payment"

# Error codes of the activation service (the client's ActivationResult).
SUCCESS, LICENSE_NOT_FOUND, INVALID_CODE = 0, 1, 2
NO_DATE = "0001-01-01T00:00:00"

# The books of this stand-in: licence keys sold, activations and trials issued. All stay empty.
KEYS = {}
ACTIVATIONS = {}
TRIALS = {}

EMAIL = re.compile(r"^[^@\s]+@[^@\s]+\.[^@\s]+$")


def decode_code(code):
    """Returns (email, key, machine, product, version) from an activation code, or None."""
    try:
        lines = base64.b64decode(code.strip(), validate=True).decode("utf-8").split("\n")
    except (binascii.Error, UnicodeDecodeError, ValueError):
        return None
    return tuple(lines) if len(lines) == 5 else None


def activation_check(code):
    """Error code and fields for an activation code: invalid, unknown key or activated."""
    fields = decode_code(code)
    if fields is None:
        return INVALID_CODE, None
    email, key, machine, product, version = fields
    if key not in KEYS or (key, machine) not in ACTIVATIONS:
        return LICENSE_NOT_FOUND, fields
    return SUCCESS, fields


def can_activate(p):
    error, fields = activation_check(p.get("code", ""))
    version = fields[4] if fields else ""
    return [("CanActivateWithThisVersionResult", error == SUCCESS), ("errorCode", error),
            ("lastVersionAvailable", version), ("dateMaintenanceTill", NO_DATE),
            ("currentlyActivated", 0), ("allowedActivation", 0)]


def get_activation_key(p):
    fields = decode_code(p.get("code", ""))
    if fields is None:
        error = INVALID_CODE
    elif fields[1] not in KEYS:
        error = LICENSE_NOT_FOUND
    else:
        error = SUCCESS
    version = fields[4] if fields else ""
    return [("GetActivationKeyResult", ""), ("errorCode", error),
            ("lastVersionAvailable", version), ("dateMaintenanceTill", NO_DATE),
            ("currentlyActivated", 0), ("allowedActivation", 0)]


def release_activation_key(p):
    error, _ = activation_check(p.get("code", ""))
    return [("errorCode", error)]


def get_trial_key(p):
    trial = TRIALS.get((p.get("machineId", ""), p.get("productId", "")))
    if trial is None:
        return [("GetTrialKeyResult", 2), ("daysLeft", 0),
                ("message", "No trial was issued for machine %s." % p.get("machineId", ""))]
    return [("GetTrialKeyResult", 0), ("daysLeft", trial), ("message", "")]


def get_trial_key2(p):
    email = p.get("email", "")
    if not EMAIL.match(email):
        message = "Trial refused: '%s' is not a valid e-mail address." % email
    else:
        message = "Trial refused for %s: this licence service issues no trial licences." % email
    return [("GetTrialKey2Result", False), ("message", message), ("expirationDate", NO_DATE)]


OPERATIONS = {
    "CanActivateWithThisVersion": can_activate,
    "GetActivationKey": get_activation_key,
    "ReleaseActivationKey": release_activation_key,
    "GetTrialKey": get_trial_key,
    "GetTrialKey2": get_trial_key2,
}


def to_xml(value):
    if isinstance(value, bool):
        return "true" if value else "false"
    return escape(str(value))


def envelope(body):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s" '
            'xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" '
            'xmlns:xsd="http://www.w3.org/2001/XMLSchema"><soap:Body>%s</soap:Body></soap:Envelope>'
            % (SOAP_NS, body))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            call = ET.fromstring(data).find("{%s}Body" % SOAP_NS)[0]
        except (ET.ParseError, TypeError, IndexError):
            return self.fault("soap:Client", "The request is not a SOAP envelope.")
        name = call.tag.split("}")[-1]
        operation = OPERATIONS.get(name)
        if operation is None:
            return self.fault("soap:Client", "Unknown operation %s." % name)
        params = {child.tag.split("}")[-1]: (child.text or "") for child in call}
        results = operation(params)
        sys.stderr.write("%s %s -> %s\n" % (name, params, results))
        parts = "".join("<%s>%s</%s>" % (k, to_xml(v), k) for k, v in results)
        self.reply(200, envelope('<%sResponse xmlns="%s">%s</%sResponse>' % (name, SERVICE_NS, parts, name)))

    def fault(self, code, text):
        self.reply(500, envelope("<soap:Fault><faultcode>%s</faultcode><faultstring>%s</faultstring>"
                                 "</soap:Fault>" % (code, escape(text))))

    def reply(self, status, text):
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("licence stand-in listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
