#!/usr/bin/env python3
"""Stand-in for an OpenStack object storage cloud: its Keystone identity service and its Swift
storage, the services behind the explorer's ContainerRegionProvider
(002_TorbeRo/src/ContainerRegionProvider.cs, SwiftFolder.cs, SwiftFileItem.cs) that the OpenStack
family's accounts and their temporary URL key dialog use.

Keystone, at three versions:
  GET  /auth/v1.0          headers X-Auth-User, X-Auth-Key -> X-Auth-Token, X-Storage-Url
  POST /v2.0/tokens        {"auth": {"passwordCredentials": {username, password}, tenantName|tenantId}}
  POST /v3/auth/tokens     {"auth": {"identity": {"password": {"user": {name, password}}}, "scope"...}}
                           -> header X-Subject-Token, the catalogue in the body
The v2.0 and v3 catalogues name one object-store service with two regions, RegionOne and
RegionTwo, each with its own storage (public and internal addresses are the same here).
A user is made at its first sign-in and keeps the key it signed in with.

Swift, at /v1/REGION/AUTH_USER (header X-Auth-Token):
  GET, HEAD, POST the account (containers as JSON with ?format=json; POST sets X-Account-Meta-*)
  PUT, GET (?prefix, ?delimiter), HEAD, DELETE a container (DELETE needs it empty)
  PUT, GET, HEAD, DELETE an object
Everything lives in memory while it runs.

Usage: python3 stubs/swift_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import email.utils
import json
import secrets
import sys
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote

REGIONS = ("RegionOne", "RegionTwo")
USERS = {}      # user -> key
TOKENS = {}     # token -> user
STORAGE = {}    # (region, user) -> {"meta": {}, "containers": {name: {name: (data, time)}}}
LOCK = threading.Lock()


def sign_in(user, key):
    if not user or not key or USERS.setdefault(user, key) != key:
        return None
    token = secrets.token_hex(16)
    TOKENS[token] = user
    return token


def storage_url(handler, region, user):
    return "http://127.0.0.1:%d/v1/%s/AUTH_%s" % (handler.server.server_port, region, user)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.route()

    do_HEAD = do_PUT = do_POST = do_DELETE = do_GET

    def route(self):
        self.body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        path, _, query = self.path.partition("?")
        self.query = {k: v[0] for k, v in parse_qs(query, keep_blank_values=True).items()}
        parts = [unquote(p) for p in path.strip("/").split("/")]
        with LOCK:
            if parts == ["auth", "v1.0"]:
                return self.keystone_v1()
            if parts == ["v2.0", "tokens"]:
                return self.keystone_v2()
            if parts == ["v3", "auth", "tokens"]:
                return self.keystone_v3()
            if len(parts) >= 3 and parts[0] == "v1" and parts[1] in REGIONS:
                return self.swift(parts[1], parts[2][len("AUTH_"):], parts[3] if len(parts) > 3 else None, "/".join(parts[4:]))
            self.answer(404, b"Unknown address")

    def keystone_v1(self):
        user = self.headers.get("X-Auth-User", "")
        token = sign_in(user, self.headers.get("X-Auth-Key", ""))
        if token is None:
            return self.answer(401, b"Unauthorized")
        self.answer(200, b"", {"X-Auth-Token": token, "X-Storage-Url": storage_url(self, REGIONS[0], user)})

    def keystone_v2(self):
        auth = json.loads(self.body or b"{}").get("auth", {})
        credentials = auth.get("passwordCredentials", {})
        user = credentials.get("username", "")
        token = sign_in(user, credentials.get("password", ""))
        if token is None:
            return self.answer(401, b'{"error": {"message": "The request you have made requires authentication."}}')
        endpoints = [{"region": r, "publicURL": storage_url(self, r, user), "internalURL": storage_url(self, r, user)} for r in REGIONS]
        access = {"token": {"id": token, "tenant": {"name": auth.get("tenantName") or auth.get("tenantId", "")}},
                  "serviceCatalog": [{"type": "object-store", "name": "swift", "endpoints": endpoints}]}
        self.answer(200, json.dumps({"access": access}).encode("utf-8"), {"Content-Type": "application/json"})

    def keystone_v3(self):
        identity = json.loads(self.body or b"{}").get("auth", {}).get("identity", {})
        user_entry = identity.get("password", {}).get("user", {})
        user = user_entry.get("name", "")
        token = sign_in(user, user_entry.get("password", ""))
        if token is None:
            return self.answer(401, b'{"error": {"message": "The request you have made requires authentication."}}')
        endpoints = [{"region": r, "interface": i, "url": storage_url(self, r, user)} for r in REGIONS for i in ("public", "internal")]
        body = {"token": {"user": {"name": user}, "catalog": [{"type": "object-store", "name": "swift", "endpoints": endpoints}]}}
        self.answer(201, json.dumps(body).encode("utf-8"), {"X-Subject-Token": token, "Content-Type": "application/json"})

    def swift(self, region, user, container, name):
        if TOKENS.get(self.headers.get("X-Auth-Token")) != user:
            return self.answer(401, b"Unauthorized")
        account = STORAGE.setdefault((region, user), {"meta": {}, "containers": {}})
        containers, method = account["containers"], self.command
        if container is None:
            if method == "POST":
                account["meta"].update({k: v for k, v in self.headers.items() if k.lower().startswith("x-account-meta-")})
                return self.answer(204, b"")
            listing = [{"name": c, "count": len(o), "bytes": sum(len(d) for d, _ in o.values())} for c, o in sorted(containers.items())]
            return self.listing(listing, [c["name"] for c in listing], account["meta"])
        if not name:
            if method == "PUT":
                containers.setdefault(container, {})
                return self.answer(201, b"")
            if container not in containers:
                return self.answer(404, b"Not Found")
            if method == "DELETE":
                if containers[container]:
                    return self.answer(409, b"There was a conflict when trying to complete your request.")
                del containers[container]
                return self.answer(204, b"")
            return self.container_listing(containers[container])
        objects = containers.get(container)
        if objects is None:
            return self.answer(404, b"Not Found")
        if method == "PUT":
            objects[name] = (self.body, time.time())
            return self.answer(201, b"")
        if name not in objects:
            return self.answer(404, b"Not Found")
        if method == "DELETE":
            del objects[name]
            return self.answer(204, b"")
        data, modified = objects[name]
        self.answer(200, data, {"Last-Modified": email.utils.formatdate(modified, usegmt=True), "Content-Type": "application/octet-stream"})

    def container_listing(self, objects):
        prefix, delimiter = self.query.get("prefix", ""), self.query.get("delimiter")
        entries, folders = [], set()
        for name in sorted(objects):
            if not name.startswith(prefix):
                continue
            rest = name[len(prefix):]
            if delimiter and delimiter in rest:
                folder = prefix + rest[:rest.index(delimiter) + 1]
                if folder not in folders:
                    folders.add(folder)
                    entries.append({"subdir": folder})
                continue
            data, modified = objects[name]
            entries.append({"name": name, "bytes": len(data), "content_type": "application/octet-stream",
                            "last_modified": time.strftime("%Y-%m-%dT%H:%M:%S", time.gmtime(modified))})
        self.listing(entries, [e.get("name", e.get("subdir")) for e in entries], {})

    def listing(self, entries, names, headers):
        if self.query.get("format") == "json":
            self.answer(200, json.dumps(entries).encode("utf-8"), dict(headers, **{"Content-Type": "application/json"}))
        else:
            self.answer(200 if names else 204, "".join(n + "\n" for n in names).encode("utf-8"), headers)

    def answer(self, status, data, headers=None):
        sys.stderr.write("%s %s -> %d\n" % (self.command, self.path, status))
        self.send_response(status)
        for key, value in (headers or {}).items():
            self.send_header(key, value)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(data)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("OpenStack Keystone and Swift stand-in on 127.0.0.1:%d" % server.server_port, flush=True)
    server.serve_forever()
