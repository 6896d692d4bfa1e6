#!/usr/bin/env python3
"""Stand-in for Google's Documents List API (v3, GData Atom feeds) and its sign-in, the service that
the Google Docs client library talks to (003_GDocsClient: GDocs/GDocsClient.cs, RequestFactory.cs).
That service is gone; this one is written from the client's requests and keeps what it is sent in
memory while it runs.

  POST /accounts/ClientLogin  Email, Passwd (form)  "SID=..\\nLSID=..\\nAuth=.."; the first sign-in of
                                                    an e-mail registers it with that password, a
                                                    wrong password later gets 403
  POST /o/oauth2/token        client_id, client_secret (form)  JSON access_token, expires_in,
                                                    token_type, refresh_token (same register rule)
  Every other request needs "Authorization: GoogleLogin auth=TOKEN" or "OAuth TOKEN" (else 401).
  GET  /feeds/default/private/full/ID/folder        feed of the folders in folder ID
  GET  /feeds/default/private/full[/ID]/contents    feed of what is in folder ID (the root without
                                                    ID); ?title=T&title-exact=true keeps title T;
                                                    PAGE_SIZE entries a page, then a next link
  GET  /feeds/default/private/full[/ID]             201: the root feed or the folder's entry, with
                                                    its resumable-create-media link
  POST /feeds/default/private/full/ID/contents      creates the folder the Atom entry names
  POST /feeds/upload/create-session/default/private/full[/ID]/contents
                                                    opens an upload session for the entry's title,
                                                    X-Upload-Content-Length bytes: 200, Location
  PUT  SESSION  Content-Range: bytes */N            308: Range bytes=0-LAST of what it holds, ETag
                                                    the MD5 hex of those bytes; 404 when the session
                                                    is unknown or finished
  PUT  SESSION  Content-Range: bytes S-E/TOTAL|*    appends bytes S..E (S must be what it holds); 308
                                                    until TOTAL is reached, then 201 with the file
  GET  /feeds/download/file?id=ID                   the file's bytes
  DELETE /feeds/default/private/full/ID?delete=true deletes the file, or the folder with its content
  POST /feeds/folders/private/full[/ID]             moves the resource whose id the entry holds into
                                                    folder ID (the root without ID)
IDs are gd:resourceIds ("folder:root", "folder:...", "file:..."), percent-encoded in paths.

Usage: python3 stubs/gdocs_server.py PORT [PAGE_SIZE]   (listens on 127.0.0.1:PORT; PAGE_SIZE 100)
"""
import hashlib
import json
import re
import secrets
import sys
import threading
import xml.etree.ElementTree as ET
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit
from xml.sax.saxutils import escape, quoteattr

ATOM = "http://www.w3.org/2005/Atom"
KIND = "http://schemas.google.com/g/2005#kind"
DOCS_KIND = "http://schemas.google.com/docs/2007#"
RESUMABLE = "http://schemas.google.com/g/2005#resumable-create-media"
ROOT = "folder:root"
FEED = "/feeds/default/private/full"
PAGE_SIZE = 100

ACCOUNTS = {}   # user (lower case) -> {"password": .., "items": {resource id: item}}
TOKENS = {}     # token -> user
SESSIONS = {}   # session id -> {"user", "parent", "title", "type", "total", "data"}
LOCK = threading.Lock()


def now():
    return datetime.now(timezone.utc).strftime("%Y-%m-%dT%H:%M:%S.000Z")


def sign_in(user, password):
    """A new token for the user; None for a wrong password. The first sign-in registers the user."""
    user = user.strip().lower()
    if not user or ACCOUNTS.setdefault(user, {"password": password, "items": {}})["password"] != password:
        return None
    token = secrets.token_hex(16)
    TOKENS[token] = user
    return token


class Handler(BaseHTTPRequestHandler):
    def log_request(self, code="-", size="-"):
        self.log_message('"%s" %s %s', self.requestline + " " + self.headers.get("Content-Range", ""), code, size)

    # -- replies -------------------------------------------------------------------------------
    def reply(self, status, body=b"", content_type="text/plain; charset=UTF-8", headers=None, message=None):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(status, message)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        for name, value in (headers or {}).items():
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def atom(self, status, xml):
        self.reply(status, '<?xml version="1.0" encoding="UTF-8"?>' + xml, "application/atom+xml; charset=UTF-8")

    def base(self):
        return "http://" + self.headers.get("Host", "127.0.0.1")

    def entry_xml(self, item, root_element=True):
        rid = item["id"]
        links = '<link rel="self" type="application/atom+xml" href=%s/>' % quoteattr(self.base() + FEED + "/" + quote(rid, safe=""))
        content = ""
        size = ""
        if item["kind"] == "folder":
            links += self.resumable_link(rid)
        else:
            content = '<content type=%s src=%s/>' % (quoteattr(item["type"]), quoteattr(
                self.base() + "/feeds/download/file?id=" + quote(rid, safe="")))
            size = "<gd:quotaBytesUsed>%d</gd:quotaBytesUsed>" % len(item["content"])
        namespaces = ' xmlns="%s" xmlns:gd="http://schemas.google.com/g/2005" xmlns:app="http://www.w3.org/2007/app"' % ATOM
        return ('<entry%s gd:etag=%s><id>%s</id><published>%s</published><updated>%s</updated>'
                '<app:edited>%s</app:edited><category scheme="%s" term="%s%s" label="%s"/><title>%s</title>%s%s'
                '<gd:resourceId>%s</gd:resourceId>%s</entry>') % (
            namespaces if root_element else "", quoteattr(item["etag"]), escape(self.base() + "/feeds/id/" + quote(rid, safe="")),
            item["published"], item["updated"], item["updated"], KIND, DOCS_KIND, item["kind"], item["kind"],
            escape(item["title"]), content, links, escape(rid), size)

    def resumable_link(self, folder):
        path = "/feeds/upload/create-session/default/private/full" + ("" if folder == ROOT else "/" + quote(folder, safe=""))
        return '<link rel="%s" type="application/atom+xml" href=%s/>' % (RESUMABLE, quoteattr(self.base() + path + "/contents"))

    def feed(self, items, status=200):
        query = parse_qs(urlsplit(self.path).query)
        start = int(query.get("start-index", ["1"])[0])
        page = items[start - 1:start - 1 + PAGE_SIZE]
        links = ""
        if start - 1 + PAGE_SIZE < len(items):
            parts = urlsplit(self.path)
            rest = re.sub(r"&?start-index=\d+", "", parts.query)
            links = '<link rel="next" type="application/atom+xml" href=%s/>' % quoteattr(
                self.base() + parts.path + "?" + (rest + "&" if rest else "") + "start-index=%d" % (start + PAGE_SIZE))
        self.atom(status, '<feed xmlns="%s" xmlns:gd="http://schemas.google.com/g/2005" xmlns:app="http://www.w3.org/2007/app">'
                  '<title>Documents</title>%s%s</feed>' % (ATOM, links, "".join(self.entry_xml(i, False) for i in page)))

    # -- request parts -------------------------------------------------------------------------
    def body(self):
        return self.rfile.read(int(self.headers.get("Content-Length", "0")))

    def form(self):
        return {k: v[0] for k, v in parse_qs(self.body().decode("ascii")).items()}

    def user(self):
        auth = self.headers.get("Authorization", "")
        match = re.match(r"(?:GoogleLogin auth=|OAuth )(\S+)$", auth)
        user = TOKENS.get(match.group(1)) if match else None
        if user is None:
            self.reply(401, "Token invalid")
        return user

    def folder(self, items, rid):
        """The folder's id if it is a folder of the account, else None."""
        rid = unquote(rid)
        return rid if rid == ROOT or (rid in items and items[rid]["kind"] == "folder") else None

    def add(self, items, kind, title, parent, content=b"", content_type=""):
        rid = "%s:%s" % (kind, secrets.token_hex(8))
        items[rid] = {"id": rid, "kind": kind, "title": title, "parent": parent, "content": content,
                      "type": content_type, "etag": secrets.token_hex(6), "published": now(), "updated": now()}
        return items[rid]

    # -- verbs ---------------------------------------------------------------------------------
    def do_POST(self):
        path = urlsplit(self.path).path
        with LOCK:
            if path == "/accounts/ClientLogin":
                form = self.form()
                token = sign_in(form.get("Email", ""), form.get("Passwd", ""))
                if token is None:
                    return self.reply(403, "Error=BadAuthentication")
                return self.reply(200, "SID=%s\nLSID=%s\nAuth=%s" % (secrets.token_hex(8), secrets.token_hex(8), token))
            if path == "/o/oauth2/token":
                form = self.form()
                token = sign_in(form.get("client_id", ""), form.get("client_secret", ""))
                if token is None:
                    return self.reply(401, json.dumps({"error": "invalid_client"}), "application/json")
                return self.reply(200, json.dumps({"access_token": token, "expires_in": 3600, "token_type": "Bearer",
                                                   "refresh_token": secrets.token_hex(16)}), "application/json")
            user = self.user()
            if user is None:
                return
            items = ACCOUNTS[user]["items"]
            entry = ET.fromstring(self.body())
            title = entry.findtext("{%s}title" % ATOM, "")
            match = re.fullmatch(r"/feeds/upload/create-session/default/private/full(?:/([^/]+))?/contents", path)
            if match:
                parent = self.folder(items, match.group(1) or ROOT)
                if parent is None:
                    return self.reply(404, "No such folder")
                sid = secrets.token_hex(12)
                SESSIONS[sid] = {"user": user, "parent": parent, "title": title, "data": bytearray(),
                                 "type": self.headers.get("X-Upload-Content-Type", "application/octet-stream"),
                                 "total": int(self.headers.get("X-Upload-Content-Length", "-1"))}
                return self.reply(200, headers={"Location": self.base() + "/feeds/upload/session/" + sid})
            match = re.fullmatch(FEED + r"/([^/]+)/contents", path)
            if match:
                parent = self.folder(items, match.group(1))
                if parent is None:
                    return self.reply(404, "No such folder")
                kinds = [c.get("term") for c in entry.findall("{%s}category" % ATOM) if c.get("scheme") == KIND]
                if kinds != [DOCS_KIND + "folder"]:
                    return self.reply(400, "Only folders are created here; files are uploaded")
                return self.atom(201, self.entry_xml(self.add(items, "folder", title, parent)))
            match = re.fullmatch(r"/feeds/folders/private/full(?:/([^/]+))?", path)
            if match:
                target = self.folder(items, match.group(1) or ROOT)
                rid = unquote(entry.findtext("{%s}id" % ATOM, "").rstrip("/").rsplit("/", 1)[-1])
                if target is None or rid not in items:
                    return self.reply(404, "No such resource or folder")
                ancestor = target
                while ancestor != ROOT:
                    if ancestor == rid:
                        return self.reply(400, "A folder cannot go into itself")
                    ancestor = items[ancestor]["parent"]
                items[rid].update(parent=target, updated=now(), etag=secrets.token_hex(6))
                return self.atom(201, self.entry_xml(items[rid]))
            self.reply(404, "Unknown address")

    def do_GET(self):
        parts = urlsplit(self.path)
        query = parse_qs(parts.query)
        with LOCK:
            user = self.user()
            if user is None:
                return
            items = ACCOUNTS[user]["items"]
            if parts.path == "/feeds/download/file":
                item = items.get(query.get("id", [""])[0])
                if item is None or item["kind"] != "file":
                    return self.reply(404, "No such file")
                if "exportFormat" in query:
                    return self.reply(400, "Only converted documents are exported; uploads here are never converted")
                return self.reply(200, bytes(item["content"]), item["type"])
            match = re.fullmatch(FEED + r"(?:/([^/]+))?/(folder|contents)", parts.path)
            if match:
                folder = self.folder(items, match.group(1) or ROOT)
                if folder is None:
                    return self.reply(404, "No such folder")
                children = [i for i in items.values() if i["parent"] == folder and
                            (match.group(2) == "contents" or i["kind"] == "folder")]
                if query.get("title-exact") == ["true"]:
                    children = [i for i in children if i["title"] == query.get("title", [""])[0]]
                return self.feed(sorted(children, key=lambda i: (i["kind"] != "folder", i["title"], i["published"])))
            match = re.fullmatch(FEED + r"(?:/([^/]+))?", parts.path)
            if match:
                folder = self.folder(items, match.group(1) or ROOT)
                if folder is None:
                    return self.reply(404, "No such folder")
                if folder == ROOT:
                    return self.atom(201, '<feed xmlns="%s"><title>Documents</title>%s</feed>' % (ATOM, self.resumable_link(ROOT)))
                return self.atom(201, self.entry_xml(items[folder]))
            self.reply(404, "Unknown address")

    def do_PUT(self):
        match = re.fullmatch(r"/feeds/upload/session/([0-9a-f]+)", urlsplit(self.path).path)
        data = self.body()
        with LOCK:
            user = self.user()
            if user is None:
                return
            session = SESSIONS.get(match.group(1)) if match else None
            if session is None or session["user"] != user:
                return self.reply(404, "No such upload session")
            held = session["data"]
            content_range = self.headers.get("Content-Range", "")
            if content_range.startswith("bytes */"):
                return self.resume_incomplete(held)
            found = re.fullmatch(r"bytes (\d+)-(-?\d+)/(\d+|\*)", content_range)
            if not found or int(found.group(1)) != len(held) or int(found.group(2)) + 1 - int(found.group(1)) != len(data):
                return self.reply(400, "Content-Range %r does not follow the %d bytes held" % (content_range, len(held)))
            held.extend(data)
            total = session["total"] if found.group(3) == "*" else int(found.group(3))
            if len(held) > total >= 0:
                return self.reply(400, "More bytes than the %d announced" % total)
            if len(held) != total:
                return self.resume_incomplete(held)
            del SESSIONS[match.group(1)]
            item = self.add(ACCOUNTS[user]["items"], "file", session["title"], session["parent"], bytes(held), session["type"])
            self.atom(201, self.entry_xml(item))

    def resume_incomplete(self, held):
        headers = {"ETag": hashlib.md5(held).hexdigest()}
        if held:
            headers["Range"] = "bytes=0-%d" % (len(held) - 1)
        self.reply(308, headers=headers, message="Resume Incomplete")

    def do_DELETE(self):
        match = re.fullmatch(FEED + r"/([^/]+)", urlsplit(self.path).path)
        with LOCK:
            user = self.user()
            if user is None:
                return
            items = ACCOUNTS[user]["items"]
            rid = unquote(match.group(1)) if match else None
            if rid not in items:
                return self.reply(404, "No such resource")
            doomed = {rid}
            while True:
                more = {i["id"] for i in items.values() if i["parent"] in doomed} - doomed
                if not more:
                    break
                doomed |= more
            for gone in doomed:
                del items[gone]
            self.reply(200)


if __name__ == "__main__":
    port = int(sys.argv[1])
    if len(sys.argv) > 2:
        PAGE_SIZE = int(sys.argv[2])
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
