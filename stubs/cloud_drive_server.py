#!/usr/bin/env python3
"""Stand-in for Amazon Cloud Drive, the service behind the explorer's AmazonCloudDriveProvider
(002_TorbeRo/src/AmazonCloudDriveProvider.cs, CloudDriveFolder.cs, CloudDriveFile.cs). It answers
the calls of the Cloud Drive API (v1) that the provider makes:

  GET  /drive/v1/account/endpoint         -> {contentUrl, metadataUrl}
  GET  /drive/v1/nodes?filters=isRoot:true -> the root folder
  GET  /drive/v1/nodes/ID/children         -> the nodes in a folder
  POST /drive/v1/nodes                     {name, kind: FOLDER, parents} makes a folder
  PUT  /drive/v1/trash/ID                  moves a node (and what it holds) to the trash
  POST /content/nodes                      multipart form (metadata, content) makes a file
  PUT  /content/nodes/ID/content           multipart form replaces a file's content
  GET  /content/nodes/ID/content           a file's content

The sign-in service is not rebuilt: every request needs "Authorization: Bearer TOKEN", and each
token is its own drive, made at its first use. Everything lives in memory while it runs.

Usage: python3 stubs/cloud_drive_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import email.parser
import json
import secrets
import sys
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DRIVES = {}     # token -> {node id: node}; a node is {"id", "name", "kind", "parents", "data", ...}
LOCK = threading.Lock()


def now():
    return time.strftime("%Y-%m-%dT%H:%M:%S.000Z", time.gmtime())


def drive_of(headers):
    scheme, _, token = headers.get("Authorization", "").partition(" ")
    if scheme != "Bearer" or not token:
        return None
    if token not in DRIVES:
        root = {"id": secrets.token_hex(8), "name": None, "kind": "FOLDER", "isRoot": True, "parents": [], "modifiedDate": now()}
        DRIVES[token] = {root["id"]: root}
    return DRIVES[token]


def public(node):
    entry = {k: v for k, v in node.items() if k != "data"}
    if node["kind"] == "FILE":
        entry["contentProperties"] = {"size": len(node["data"])}
    return entry


def form_parts(headers, body):
    message = email.parser.BytesParser().parsebytes(b"Content-Type: " + headers["Content-Type"].encode() + b"\r\n\r\n" + body)
    return {part.get_param("name", header="content-disposition"): part.get_payload(decode=True) for part in message.get_payload()}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.route()

    do_PUT = do_POST = do_GET

    def route(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        path, _, query = self.path.partition("?")
        parts = path.strip("/").split("/")
        with LOCK:
            drive = drive_of(self.headers)
            if drive is None:
                return self.answer(401, {"message": "Authorization is needed."})
            try:
                status, result = self.call(drive, self.command, parts, query, body)
            except KeyError as missing:
                status, result = 404, {"message": "No node %s." % missing}
        if isinstance(result, bytes):
            return self.answer(status, result, "application/octet-stream")
        self.answer(status, result)

    def call(self, drive, method, parts, query, body):
        base = "http://127.0.0.1:%d" % self.server.server_port
        if parts == ["drive", "v1", "account", "endpoint"]:
            return 200, {"contentUrl": base + "/content/", "metadataUrl": base + "/drive/v1/", "customerExists": True}
        if parts == ["drive", "v1", "nodes"] and method == "GET":
            nodes = [n for n in drive.values() if n.get("isRoot")] if query == "filters=isRoot:true" else list(drive.values())
            return 200, {"count": len(nodes), "data": [public(n) for n in nodes]}
        if parts[:3] == ["drive", "v1", "nodes"] and parts[4:] == ["children"]:
            drive[parts[3]]
            children = [public(n) for n in drive.values() if parts[3] in n["parents"]]
            return 200, {"count": len(children), "data": children}
        if parts == ["drive", "v1", "nodes"] and method == "POST":
            return self.make(drive, json.loads(body), None)
        if parts[:3] == ["drive", "v1", "trash"] and method == "PUT":
            self.trash(drive, parts[3])
            return 200, {"id": parts[3], "status": "TRASH"}
        if parts == ["content", "nodes"] and method == "POST":
            form = form_parts(self.headers, body)
            return self.make(drive, json.loads(form["metadata"]), form["content"])
        if parts[:2] == ["content", "nodes"] and parts[3:] == ["content"]:
            node = drive[parts[2]]
            if method == "GET":
                return 200, node["data"]
            node.update(data=form_parts(self.headers, body)["content"], modifiedDate=now())
            return 200, public(node)
        return 404, {"message": "Unknown call %s %s." % (method, self.path)}

    def make(self, drive, metadata, data):
        parents = metadata.get("parents") or []
        if not parents or any(p not in drive or drive[p]["kind"] != "FOLDER" for p in parents):
            return 400, {"message": "The parent folder is not there."}
        if any(n["name"] == metadata["name"] and set(parents) & set(n["parents"]) for n in drive.values()):
            return 409, {"message": "A node named %s exists." % metadata["name"]}
        node = {"id": secrets.token_hex(8), "name": metadata["name"], "kind": "FOLDER" if data is None else "FILE",
                "parents": parents, "modifiedDate": now()}
        if data is not None:
            node["data"] = data
        drive[node["id"]] = node
        return 201, public(node)

    def trash(self, drive, node_id):
        drive[node_id]
        for child in [n["id"] for n in drive.values() if node_id in n["parents"]]:
            self.trash(drive, child)
        del drive[node_id]

    def answer(self, status, result, content_type="application/json"):
        data = result if isinstance(result, bytes) else json.dumps(result).encode("utf-8")
        sys.stderr.write("%s %s -> %d\n" % (self.command, self.path, status))
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("Amazon Cloud Drive stand-in on 127.0.0.1:%d" % server.server_port, flush=True)
    server.serve_forever()
