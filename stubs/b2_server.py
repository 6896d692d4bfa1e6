#!/usr/bin/env python3
"""Stand-in for Backblaze B2 cloud storage, the service behind the explorer's B2Provider
(002_TorbeRo/src/B2Provider.cs, B2Folder.cs, B2FileItem.cs). It answers the calls of the B2 native
API (v2) that the provider makes, in their JSON form:

  GET  /b2api/v2/b2_authorize_account   Basic accountId:applicationKey -> token, apiUrl, downloadUrl
  POST /b2api/v2/b2_list_buckets        {accountId}
  POST /b2api/v2/b2_create_bucket       {accountId, bucketName, bucketType}
  POST /b2api/v2/b2_delete_bucket       {accountId, bucketId}     (the bucket must be empty)
  POST /b2api/v2/b2_list_file_names     {bucketId, prefix, delimiter, startFileName, maxFileCount}
  POST /b2api/v2/b2_get_upload_url      {bucketId} -> uploadUrl and its token
  POST /upload/BUCKETID                 the file; headers X-Bz-File-Name, X-Bz-Content-Sha1
  POST /b2api/v2/b2_delete_file_version {fileName, fileId}
  GET  /file/BUCKETNAME/FILENAME        the file's content

An account is made at its first sign-in and keeps the key it signed in with; later sign-ins need
that key. Buckets and files live in memory while it runs; calls need the token of a sign-in.

Usage: python3 stubs/b2_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import base64
import hashlib
import json
import secrets
import sys
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote

ACCOUNTS = {}   # account id -> {"key": ..., "buckets": {bucket id: {"name":, "files": {name: file}}}}
TOKENS = {}     # token -> account id
LOCK = threading.Lock()


class Refused(Exception):
    def __init__(self, status, code, message):
        Exception.__init__(self, message)
        self.status, self.code = status, code


def account_of(headers):
    account = TOKENS.get(headers.get("Authorization", ""))
    if account is None:
        raise Refused(401, "bad_auth_token", "The token is not valid.")
    return ACCOUNTS[account]


def bucket_of(account, bucket_id):
    bucket = account["buckets"].get(bucket_id)
    if bucket is None:
        raise Refused(400, "bad_bucket_id", "No bucket has the id %s." % bucket_id)
    return bucket


def authorize(handler, args):
    scheme, _, encoded = handler.headers.get("Authorization", "").partition(" ")
    account_id, _, key = base64.b64decode(encoded).decode("utf-8").partition(":") if scheme == "Basic" else ("", "", "")
    if not account_id or not key:
        raise Refused(401, "bad_auth_token", "An account id and an application key are needed.")
    account = ACCOUNTS.setdefault(account_id, {"key": key, "buckets": {}})
    if account["key"] != key:
        raise Refused(401, "unauthorized", "The application key is wrong.")
    token = secrets.token_hex(16)
    TOKENS[token] = account_id
    base = "http://127.0.0.1:%d" % handler.server.server_port
    return {"accountId": account_id, "authorizationToken": token, "apiUrl": base, "downloadUrl": base}


def list_buckets(handler, args):
    account = account_of(handler.headers)
    return {"buckets": [{"bucketId": i, "bucketName": b["name"], "bucketType": "allPrivate"} for i, b in account["buckets"].items()]}


def create_bucket(handler, args):
    account = account_of(handler.headers)
    if any(b["name"] == args["bucketName"] for b in account["buckets"].values()):
        raise Refused(400, "duplicate_bucket_name", "A bucket named %s exists." % args["bucketName"])
    bucket_id = secrets.token_hex(12)
    account["buckets"][bucket_id] = {"name": args["bucketName"], "files": {}}
    return {"bucketId": bucket_id, "bucketName": args["bucketName"], "bucketType": args.get("bucketType", "allPrivate")}


def delete_bucket(handler, args):
    account = account_of(handler.headers)
    if bucket_of(account, args["bucketId"])["files"]:
        raise Refused(400, "cannot_delete_non_empty_bucket", "The bucket is not empty.")
    return {"bucketId": args["bucketId"], "bucketName": account["buckets"].pop(args["bucketId"])["name"]}


def list_file_names(handler, args):
    files = bucket_of(account_of(handler.headers), args["bucketId"])["files"]
    prefix, delimiter = args.get("prefix") or "", args.get("delimiter")
    start, count = args.get("startFileName") or "", int(args.get("maxFileCount") or 100)
    entries, folders = [], set()
    for name in sorted(files):
        if not name.startswith(prefix) or name < start:
            continue
        rest = name[len(prefix):]
        if delimiter and delimiter in rest:
            folder = prefix + rest[:rest.index(delimiter) + 1]
            if folder not in folders:
                folders.add(folder)
                entries.append({"fileName": folder, "action": "folder", "contentLength": 0, "uploadTimestamp": 0, "fileId": None})
            continue
        entries.append(dict({k: v for k, v in files[name].items() if k != "data"}, action="upload"))
    return {"files": entries[:count], "nextFileName": entries[count]["fileName"] if len(entries) > count else None}


def get_upload_url(handler, args):
    bucket_of(account_of(handler.headers), args["bucketId"])
    return {"bucketId": args["bucketId"], "uploadUrl": "http://127.0.0.1:%d/upload/%s" % (handler.server.server_port, args["bucketId"]),
            "authorizationToken": handler.headers.get("Authorization")}


def upload(handler, bucket_id, data):
    bucket = bucket_of(account_of(handler.headers), bucket_id)
    name = unquote(handler.headers.get("X-Bz-File-Name", ""))
    if hashlib.sha1(data).hexdigest() != handler.headers.get("X-Bz-Content-Sha1"):
        raise Refused(400, "bad_request", "The SHA1 of the content does not match.")
    entry = {"fileName": name, "fileId": secrets.token_hex(16), "contentLength": len(data), "uploadTimestamp": int(time.time() * 1000)}
    bucket["files"][name] = dict(entry, data=data)
    return entry


def delete_file_version(handler, args):
    account = account_of(handler.headers)
    for bucket in account["buckets"].values():
        entry = bucket["files"].get(args["fileName"])
        if entry is not None and entry["fileId"] == args["fileId"]:
            del bucket["files"][args["fileName"]]
            return {"fileName": args["fileName"], "fileId": args["fileId"]}
    raise Refused(400, "file_not_present", "No file %s has that id." % args["fileName"])


CALLS = {"b2_authorize_account": authorize, "b2_list_buckets": list_buckets, "b2_create_bucket": create_bucket,
         "b2_delete_bucket": delete_bucket, "b2_list_file_names": list_file_names, "b2_get_upload_url": get_upload_url,
         "b2_delete_file_version": delete_file_version}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.route()

    def do_POST(self):
        self.route()

    def route(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        parts = self.path.split("?")[0].strip("/").split("/")
        try:
            with LOCK:
                if parts[0] == "file":
                    account = account_of(self.headers)
                    bucket = next((b for b in account["buckets"].values() if b["name"] == parts[1]), None)
                    entry = bucket and bucket["files"].get(unquote("/".join(parts[2:])))
                    if entry is None:
                        raise Refused(404, "not_found", "No such file.")
                    return self.answer(200, entry["data"], "application/octet-stream")
                if parts[0] == "upload":
                    result = upload(self, parts[1], data)
                elif parts[:2] == ["b2api", "v2"] and parts[2] in CALLS:
                    result = CALLS[parts[2]](self, json.loads(data or b"{}"))
                else:
                    raise Refused(404, "not_found", "Unknown call %s." % self.path)
        except Refused as refused:
            result = {"status": refused.status, "code": refused.code, "message": str(refused)}
            return self.answer(refused.status, json.dumps(result).encode("utf-8"), "application/json")
        self.answer(200, json.dumps(result).encode("utf-8"), "application/json")

    def answer(self, status, data, content_type):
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
    print("B2 stand-in on 127.0.0.1:%d" % server.server_port, flush=True)
    server.serve_forever()
