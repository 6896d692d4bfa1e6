#!/usr/bin/env python3
"""Stand-in for the vendor's stored-settings ("MIVEVO") account service, the sign-in service whose
client is the explorer's AccountService (002_TorbeRo/src/AccountService.cs). Its wire format is
unknown, so this is a small protocol of our own:

  POST /register  email=..[&password=..] registers an account (409 if the e-mail is taken); without
                                         a password it makes one and mails it
  POST /forgot    email=..               makes a new password for the account and mails it (404
                                         for an unknown account)
  POST /signin    email=..&password=..   200 with a new session token; 403 for an unknown account
                                         or a wrong password
  POST /signout   (header Session)       ends that session
  GET  /settings  (header Session)       the stored settings the account keeps, one "id<TAB>name"
                                         a line; 401 for an unknown or ended session
  GET  /settings/ID (header Session)     one stored settings set as it was stored; 404 if unknown

Accounts, sessions and each account's stored settings are kept in memory while it runs. A mail
the service sends is written to standard output as one line: "mail to <e-mail>: password <password>".

Usage: python3 stubs/settings_account_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import secrets
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

ACCOUNTS = {}   # e-mail (lower case) -> {"password": ..., "settings": {id: (name, data)}}
SESSIONS = {}   # session token -> e-mail (lower case)
LOCK = threading.Lock()


def mail_password(email, password):
    print("mail to %s: password %s" % (email, password), flush=True)


def register(form, session):
    email, password = form.get("email", "").strip().lower(), form.get("password", "")
    if not email:
        return 400, "An e-mail is needed."
    if email in ACCOUNTS:
        return 409, "An account is already registered for %s." % email
    if not password:
        password = secrets.token_urlsafe(9)
        mail_password(email, password)
    ACCOUNTS[email] = {"password": password, "settings": {}}
    return 200, email


def forgot(form, session):
    email = form.get("email", "").strip().lower()
    if email not in ACCOUNTS:
        return 404, "No account is registered for %s." % email
    ACCOUNTS[email]["password"] = secrets.token_urlsafe(9)
    mail_password(email, ACCOUNTS[email]["password"])
    return 200, email


def sign_in(form, session):
    email = form.get("email", "").strip().lower()
    account = ACCOUNTS.get(email)
    if account is None:
        return 403, "No account is registered for %s." % email
    if account["password"] != form.get("password", ""):
        return 403, "The password is wrong for %s." % email
    token = secrets.token_hex(16)
    SESSIONS[token] = email
    return 200, token


def sign_out(form, session):
    SESSIONS.pop(session, None)
    return 200, ""


def stored_settings(form, session):
    email = SESSIONS.get(session)
    if email is None:
        return 401, "The session is not signed in."
    return 200, "".join("%s\t%s\n" % (key, value[0]) for key, value in sorted(ACCOUNTS[email]["settings"].items()))


def stored_setting(form, session, setting):
    email = SESSIONS.get(session)
    if email is None:
        return 401, "The session is not signed in."
    if setting not in ACCOUNTS[email]["settings"]:
        return 404, "No stored settings %s." % setting
    return 200, ACCOUNTS[email]["settings"][setting][1]


ROUTES = {("POST", "/register"): register, ("POST", "/forgot"): forgot, ("POST", "/signin"): sign_in,
          ("POST", "/signout"): sign_out, ("GET", "/settings"): stored_settings}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        self.route("GET")

    def do_POST(self):
        self.route("POST")

    def route(self, method):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        form = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        path = self.path.split("?")[0].rstrip("/")
        operation = ROUTES.get((method, path))
        if operation is None and method == "GET" and path.startswith("/settings/"):
            setting = path[len("/settings/"):]
            operation = lambda form, session: stored_setting(form, session, setting)
        if operation is None:
            status, text = 404, "Unknown operation %s %s." % (method, self.path)
        else:
            with LOCK:
                status, text = operation(form, self.headers.get("Session", ""))
        sys.stderr.write("%s %s -> %d\n" % (method, self.path, status))
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("stored-settings service stand-in on 127.0.0.1:%d" % server.server_port, flush=True)
    server.serve_forever()
