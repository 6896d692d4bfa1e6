#!/usr/bin/env python3
"""Stand-in for the parts of the Amazon CloudFront REST API (version 2020-05-31, XML bodies) that
moto_server does not serve, as the explorer's CloudFront client calls them
(002_TorbeRo/src/TorbeRo/S3Client/CloudFront/CloudFrontClient.cs, DistributionFactory.cs,
CloudSession.CloudFront.cs):

  POST   /2020-05-31/streaming-distribution              StreamingDistributionConfig -> 201, ETag
  GET    /2020-05-31/streaming-distribution              StreamingDistributionList
  GET    /2020-05-31/streaming-distribution/ID           StreamingDistribution, ETag
  GET    /2020-05-31/streaming-distribution/ID/config    StreamingDistributionConfig, ETag
  PUT    /2020-05-31/streaming-distribution/ID/config    If-Match: the ETag read -> a new ETag
  DELETE /2020-05-31/streaming-distribution/ID           If-Match; the distribution must be disabled
  POST   /2020-05-31/origin-access-identity/cloudfront   CloudFrontOriginAccessIdentityConfig -> 201
  GET    /2020-05-31/origin-access-identity/cloudfront   CloudFrontOriginAccessIdentityList
  POST   /2020-05-31/key-pair                            KeyPairConfig (Name) -> KeyPair with a new
                                                         RSA private key (PEM)
  GET    /2020-05-31/key-pair                            the key pairs

Each account (the access key of the request's Signature Version 4 Authorization header) has its
own distributions, identities and key pairs, kept in memory while it runs. Errors come back as the
service gives them: <ErrorResponse><Error><Code>...</Code><Message>...</Message></Error>.

Usage: python3 stubs/cloudfront_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import hashlib
import secrets
import string
import sys
import threading
import time
import xml.etree.ElementTree as ET
from base64 import b64encode
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NS = "http://cloudfront.amazonaws.com/doc/2020-05-31/"
ACCOUNTS = {}   # access key -> {"streaming": {id: {...}}, "identities": {id: {...}}, "keys": {name: {...}}}
LOCK = threading.Lock()


class Refused(Exception):
    def __init__(self, status, code, message):
        Exception.__init__(self, message)
        self.status, self.code = status, code


def new_id(prefix, length):
    return prefix + "".join(secrets.choice(string.ascii_uppercase + string.digits) for _ in range(length))


def element(name, *children, text=None):
    node = ET.Element("{%s}%s" % (NS, name))
    node.extend(children)
    if text is not None:
        node.text = str(text)
    return node


def child(node, name):
    found = node.find("{%s}%s" % (NS, name))
    if found is None:
        raise Refused(400, "MalformedInput", "%s has no %s." % (node.tag.split("}")[-1], name))
    return found


def now():
    return time.strftime("%Y-%m-%dT%H:%M:%S.000Z", time.gmtime())


# RSA private keys for key pairs: two random primes, PKCS#1 DER in PEM.
def is_prime(n):
    if n < 2 or any(n % p == 0 for p in (2, 3, 5, 7, 11, 13, 17, 19, 23, 29)):
        return n in (2, 3, 5, 7, 11, 13, 17, 19, 23, 29)
    d, s = n - 1, 0
    while d % 2 == 0:
        d, s = d // 2, s + 1
    for _ in range(24):
        x = pow(secrets.randbelow(n - 3) + 2, d, n)
        if x in (1, n - 1):
            continue
        for _ in range(s - 1):
            x = pow(x, 2, n)
            if x == n - 1:
                break
        else:
            return False
    return True


def prime(bits):
    while True:
        candidate = secrets.randbits(bits) | (3 << (bits - 2)) | 1
        if is_prime(candidate):
            return candidate


def der_integer(value):
    body = value.to_bytes(value.bit_length() // 8 + 1, "big")
    return b"\x02" + der_length(len(body)) + body


def der_length(length):
    if length < 128:
        return bytes([length])
    body = length.to_bytes((length.bit_length() + 7) // 8, "big")
    return bytes([0x80 | len(body)]) + body


def rsa_private_key(bits=2048):
    e = 65537
    while True:
        p, q = prime(bits // 2), prime(bits // 2)
        phi = (p - 1) * (q - 1)
        if p != q and phi % e != 0:
            break
    d = pow(e, -1, phi)
    body = b"".join(der_integer(v) for v in (0, p * q, e, d, p, q, d % (p - 1), d % (q - 1), pow(q, -1, p)))
    encoded = b64encode(b"\x30" + der_length(len(body)) + body).decode("ascii")
    lines = [encoded[i:i + 64] for i in range(0, len(encoded), 64)]
    return "\n".join(["-----BEGIN RSA PRIVATE KEY-----"] + lines + ["-----END RSA PRIVATE KEY-----"])


# Streaming distributions.
def streaming_element(dist):
    signers = dist["config"].find("{%s}TrustedSigners" % NS)
    active = element("ActiveTrustedSigners", element("Enabled", text=signers.find("{%s}Enabled" % NS).text if signers is not None else "false"),
                     element("Quantity", text=0))
    return element("StreamingDistribution", element("Id", text=dist["id"]),
                   element("ARN", text="arn:aws:cloudfront::%s:streaming-distribution/%s" % (dist["account"], dist["id"])),
                   element("Status", text="Deployed"), element("LastModifiedTime", text=dist["modified"]),
                   element("DomainName", text=dist["domain"]), active, dist["config"])


def streaming_of(account, dist_id):
    dist = account["streaming"].get(dist_id)
    if dist is None:
        raise Refused(404, "NoSuchStreamingDistribution", "The specified streaming distribution does not exist.")
    return dist


def check_version(dist, if_match):
    if not if_match:
        raise Refused(400, "InvalidIfMatchVersion", "The If-Match version is missing.")
    if if_match != dist["etag"]:
        raise Refused(412, "PreconditionFailed", "The If-Match version is not the current one.")


def valid_streaming_config(config):
    if config.tag != "{%s}StreamingDistributionConfig" % NS:
        raise Refused(400, "MalformedInput", "A StreamingDistributionConfig is expected.")
    for name in ("CallerReference", "S3Origin", "Aliases", "Comment", "TrustedSigners", "Enabled"):
        child(config, name)
    if not child(child(config, "S3Origin"), "DomainName").text:
        raise Refused(400, "InvalidOrigin", "The S3 origin has no domain name.")
    aliases = child(config, "Aliases")
    if int(child(aliases, "Quantity").text) != len(aliases.findall(".//{%s}CNAME" % NS)):
        raise Refused(400, "InconsistentQuantities", "The quantity of aliases is not the count of CNAMEs.")
    return config


def create_streaming(account, key, body, if_match):
    config = valid_streaming_config(body)
    reference = child(config, "CallerReference").text
    if any(child(d["config"], "CallerReference").text == reference for d in account["streaming"].values()):
        raise Refused(409, "StreamingDistributionAlreadyExists", "The caller reference is used.")
    dist_id = new_id("E", 13)
    dist = {"id": dist_id, "account": key, "domain": "s%s.cloudfront.net" % dist_id.lower()[1:],
            "config": config, "etag": new_id("E", 13), "modified": now()}
    account["streaming"][dist_id] = dist
    return 201, streaming_element(dist), dist["etag"]


def list_streaming(account, key, body, if_match):
    items = []
    for dist in account["streaming"].values():
        config = dist["config"]
        items.append(element("StreamingDistributionSummary", element("Id", text=dist["id"]), element("Status", text="Deployed"),
                             element("DomainName", text=dist["domain"]), child(config, "S3Origin"), child(config, "Aliases"),
                             child(config, "TrustedSigners"), child(config, "Comment"), child(config, "Enabled")))
    return 200, element("StreamingDistributionList", element("Marker", text=""), element("MaxItems", text=100),
                        element("IsTruncated", text="false"), element("Quantity", text=len(items)), element("Items", *items)), None


def get_streaming(account, key, body, if_match, dist_id):
    dist = streaming_of(account, dist_id)
    return 200, streaming_element(dist), dist["etag"]


def get_streaming_config(account, key, body, if_match, dist_id):
    dist = streaming_of(account, dist_id)
    return 200, dist["config"], dist["etag"]


def update_streaming(account, key, body, if_match, dist_id):
    dist = streaming_of(account, dist_id)
    check_version(dist, if_match)
    config = valid_streaming_config(body)
    if child(config, "CallerReference").text != child(dist["config"], "CallerReference").text:
        raise Refused(400, "IllegalUpdate", "The caller reference cannot be changed.")
    dist.update(config=config, etag=new_id("E", 13), modified=now())
    return 200, streaming_element(dist), dist["etag"]


def delete_streaming(account, key, body, if_match, dist_id):
    dist = streaming_of(account, dist_id)
    check_version(dist, if_match)
    if child(dist["config"], "Enabled").text == "true":
        raise Refused(409, "StreamingDistributionNotDisabled", "The streaming distribution is enabled.")
    del account["streaming"][dist_id]
    return 204, None, None


# Origin access identities.
def create_identity(account, key, body, if_match):
    if body is None or body.tag != "{%s}CloudFrontOriginAccessIdentityConfig" % NS:
        raise Refused(400, "MalformedInput", "A CloudFrontOriginAccessIdentityConfig is expected.")
    reference, comment = child(body, "CallerReference").text, child(body, "Comment").text or ""
    for identity in account["identities"].values():
        if identity["reference"] == reference:
            raise Refused(409, "CloudFrontOriginAccessIdentityAlreadyExists", "The caller reference is used.")
    identity_id = new_id("E", 13)
    identity = {"id": identity_id, "reference": reference, "comment": comment,
                "canonical": hashlib.sha384((key + identity_id).encode("utf-8")).hexdigest()[:96]}
    account["identities"][identity_id] = identity
    return 201, element("CloudFrontOriginAccessIdentity", element("Id", text=identity_id),
                        element("S3CanonicalUserId", text=identity["canonical"]),
                        element("CloudFrontOriginAccessIdentityConfig", element("CallerReference", text=reference),
                                element("Comment", text=comment))), new_id("E", 13)


def list_identities(account, key, body, if_match):
    items = [element("CloudFrontOriginAccessIdentitySummary", element("Id", text=i["id"]),
                     element("S3CanonicalUserId", text=i["canonical"]), element("Comment", text=i["comment"]))
             for i in account["identities"].values()]
    return 200, element("CloudFrontOriginAccessIdentityList", element("Marker", text=""), element("MaxItems", text=100),
                        element("IsTruncated", text="false"), element("Quantity", text=len(items)), element("Items", *items)), None


# Key pairs.
def key_pair_element(pair):
    return element("KeyPair", element("Name", text=pair["name"]), element("KeyId", text=pair["id"]),
                   element("PrivateKey", text=pair["key"]))


def create_key_pair(account, key, body, if_match):
    if body is None or body.tag != "{%s}KeyPairConfig" % NS or not child(body, "Name").text:
        raise Refused(400, "MalformedInput", "A KeyPairConfig with a Name is expected.")
    name = child(body, "Name").text
    if name in account["keys"]:
        raise Refused(409, "KeyPairAlreadyExists", "A key pair named %s exists." % name)
    account["keys"][name] = {"name": name, "id": new_id("APKA", 16), "key": rsa_private_key()}
    return 201, key_pair_element(account["keys"][name]), None


def list_key_pairs(account, key, body, if_match):
    return 200, element("KeyPairList", element("Quantity", text=len(account["keys"])),
                        element("Items", *[key_pair_element(p) for p in account["keys"].values()])), None


ROUTES = {
    ("POST", "streaming-distribution"): create_streaming,
    ("GET", "streaming-distribution"): list_streaming,
    ("GET", "streaming-distribution/*"): get_streaming,
    ("GET", "streaming-distribution/*/config"): get_streaming_config,
    ("PUT", "streaming-distribution/*/config"): update_streaming,
    ("DELETE", "streaming-distribution/*"): delete_streaming,
    ("POST", "origin-access-identity/cloudfront"): create_identity,
    ("GET", "origin-access-identity/cloudfront"): list_identities,
    ("POST", "key-pair"): create_key_pair,
    ("GET", "key-pair"): list_key_pairs,
}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def answer(self, status, body, etag):
        data = b"" if body is None else b'<?xml version="1.0" encoding="UTF-8"?>' + ET.tostring(body, encoding="utf-8").split(b"?>", 1)[-1]
        self.send_response(status)
        if etag:
            self.send_header("ETag", etag)
        if body is not None:
            self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def handle_call(self):
        length = int(self.headers.get("Content-Length") or 0)
        payload = self.rfile.read(length) if length else b""
        try:
            credential = self.headers.get("Authorization", "").partition("Credential=")[2].partition("/")[0]
            if not credential:
                raise Refused(403, "MissingAuthenticationToken", "The request is not signed.")
            path = self.path.split("?")[0]
            if not path.startswith("/2020-05-31/"):
                raise Refused(404, "NotFound", "No such resource.")
            parts = path[len("/2020-05-31/"):].strip("/").split("/")
            args = []
            if parts[0] == "streaming-distribution" and len(parts) > 1:
                args.append(parts[1])
                parts[1] = "*"
            call = ROUTES.get((self.command, "/".join(parts)))
            if call is None:
                raise Refused(404, "NotFound", "No such resource.")
            body = ET.fromstring(payload) if payload else None
            with LOCK:
                account = ACCOUNTS.setdefault(credential, {"streaming": {}, "identities": {}, "keys": {}})
                self.answer(*call(account, credential, body, self.headers.get("If-Match"), *args))
        except ET.ParseError as error:
            self.refuse(Refused(400, "MalformedXML", str(error)))
        except Refused as error:
            self.refuse(error)

    def refuse(self, error):
        self.answer(error.status, element("ErrorResponse", element("Error", element("Type", text="Sender"),
                                                                   element("Code", text=error.code),
                                                                   element("Message", text=str(error))),
                                          element("RequestId", text=secrets.token_hex(16))), None)

    do_GET = do_POST = do_PUT = do_DELETE = handle_call

    def log_message(self, fmt, *args):
        sys.stderr.write("cloudfront stand-in: " + fmt % args + "\n")


if __name__ == "__main__":
    ET.register_namespace("", NS)
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
