#!/usr/bin/env python3
"""Stand-in for the Nirvanix storage web service's accounts: the service behind the explorer's
Nirvanix client (002_TorbeRo/src/TorbeRo/Open/Nirvanix/NirvanixStorage.cs) that the child
accounts dialog (Dialogs/ChildAccounts.cs) uses.

Every call is GET /ws/NAMESPACE/METHOD.ashx?... answered with XML
<Response><ResponseCode>0</ResponseCode>...</Response>, or a code and an ErrorMessage:
  Authentication/Login              appKey, userName, password -> SessionToken
  Accounting/ListChildAccounts      sessionToken -> <ChildAccount><UserName/></ChildAccount>...
  Accounting/CreateChildAccount     sessionToken, userName          (70101: it exists)
  Accounting/SetChildAccountPassword sessionToken, userName, password (70102: no such child)
  Accounting/DeleteChildAccount     sessionToken, userName          (70102: no such child)
A user unknown at its first sign-in is made a master account with that password; a child account
signs in with the password its master set. Only a master account manages child accounts: a child
account's Accounting calls are refused with 80006 (access denied); a wrong password with 80101.
Everything lives in memory while it runs.

Usage: python3 stubs/nirvanix_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import secrets
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape

USERS = {}      # user name -> {"password": ..., "master": master's name or None}
SESSIONS = {}   # token -> user name
LOCK = threading.Lock()


class Refused(Exception):
    def __init__(self, code, message):
        super().__init__(message)
        self.code = code


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        p = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        method = url.path.strip("/")
        try:
            with LOCK:
                body = self.call(method, p)
            self.answer("<Response><ResponseCode>0</ResponseCode>%s</Response>" % body)
        except Refused as ex:
            self.answer("<Response><ResponseCode>%s</ResponseCode><ErrorMessage>%s</ErrorMessage></Response>" % (ex.code, escape(str(ex))))

    def call(self, method, p):
        if method == "ws/Authentication/Login.ashx":
            name, password = p.get("userName", ""), p.get("password", "")
            if not name or not password or not p.get("appKey"):
                raise Refused("80101", "Login failed")
            user = USERS.setdefault(name, {"password": password, "master": None})
            if user["password"] != password:
                raise Refused("80101", "Login failed")
            token = secrets.token_hex(16)
            SESSIONS[token] = name
            return "<SessionToken>%s</SessionToken>" % token
        master = SESSIONS.get(p.get("sessionToken"))
        if master is None:
            raise Refused("80102", "Session not found")
        if not method.startswith("ws/Accounting/"):
            raise Refused("100", "Unknown method " + method)
        if USERS[master]["master"] is not None:
            raise Refused("80006", "Access denied: a child account cannot manage child accounts")
        children = {n: u for n, u in USERS.items() if u["master"] == master}
        name = p.get("userName", "")
        action = method[len("ws/Accounting/"):-len(".ashx")]
        if action == "ListChildAccounts":
            return "".join("<ChildAccount><UserName>%s</UserName></ChildAccount>" % escape(n) for n in sorted(children))
        if action == "CreateChildAccount":
            if not name:
                raise Refused("70103", "A user name is required")
            if name in USERS:
                raise Refused("70101", "The user exists")
            USERS[name] = {"password": secrets.token_hex(8), "master": master}
            return ""
        if name not in children:
            raise Refused("70102", "No such child account")
        if action == "SetChildAccountPassword":
            if not p.get("password"):
                raise Refused("70103", "A password is required")
            children[name]["password"] = p["password"]
            return ""
        if action == "DeleteChildAccount":
            del USERS[name]
            return ""
        raise Refused("100", "Unknown method " + method)

    def answer(self, text):
        data = text.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
