#!/usr/bin/env python3
"""Stand-in for the SG users web service (SOAP): the service behind the explorer's SGM client
(002_TorbeRo/src/TorbeRo/S3Client/WebService/SGM.cs) that the SG account's users dialog
(Dialogs/ManageUsers.cs) and a user's permissions dialog (Dialogs/UserPermissions.cs) use.

Operations (document/literal, namespace http://www.vendor.example/sg), each with the account's
owner e-mail, owner password and account id first:
  GetUsers                          -> the users (Email, UserID)
  AddUser        email, password    -> the new user
  RemoveUser     userId
  GetUserBuckets userId             -> the user's buckets (BucketName, Permission)
  AddUserBucket  userId, bucketName, permission   (0 takes the bucket away)
An account is made at its first call with the owner's e-mail and password; later calls with
another password are refused with a SOAP fault, as are unknown users and a second user of the same
e-mail. Everything lives in memory while it runs.

Usage: python3 stubs/sg_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import itertools
import sys
import threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

from licence_server import SOAP_NS, envelope

SERVICE_NS = "http://www.vendor.example/sg"
ACCOUNTS = {}   # account id -> {"owner": (email, password), "users": {id: {"email", "buckets": {name: permission}}}}
IDS = itertools.count(1)
LOCK = threading.Lock()


class Refused(Exception):
    pass


def user_xml(tag, user_id, user):
    return "<%s><Email>%s</Email><UserID>%s</UserID></%s>" % (tag, escape(user["email"]), user_id, tag)


def call(name, p):
    account = ACCOUNTS.setdefault(p.get("accountId", ""), {"owner": (p.get("ownerEmail"), p.get("ownerPassword")), "users": {}})
    if not p.get("accountId") or account["owner"] != (p.get("ownerEmail"), p.get("ownerPassword")):
        raise Refused("The owner's e-mail, password or account id is wrong.")
    users = account["users"]
    if name == "GetUsers":
        return "".join(user_xml("SGUser", i, u) for i, u in sorted(users.items()))
    if name == "AddUser":
        email = p.get("email", "")
        if not email or any(u["email"] == email for u in users.values()):
            raise Refused("A user of that e-mail exists, or none was given.")
        user_id = str(next(IDS))
        users[user_id] = {"email": email, "password": p.get("password", ""), "buckets": {}}
        return "<Email>%s</Email><UserID>%s</UserID>" % (escape(email), user_id)
    user = users.get(p.get("userId", ""))
    if user is None:
        raise Refused("No such user.")
    if name == "RemoveUser":
        del users[p["userId"]]
        return ""
    if name == "GetUserBuckets":
        return "".join("<S3Object><BucketName>%s</BucketName><Permission>%d</Permission></S3Object>" % (escape(b), n)
                       for b, n in sorted(user["buckets"].items()))
    if name == "AddUserBucket":
        bucket, permission = p.get("bucketName", ""), int(p.get("permission", "0"))
        if not bucket or not 0 <= permission <= 127:
            raise Refused("A bucket and a permission from 0 to 127 are required.")
        if permission:
            user["buckets"][bucket] = permission
        else:
            user["buckets"].pop(bucket, None)
        return ""
    raise Refused("Unknown operation %s." % name)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            request = ET.fromstring(data).find("{%s}Body" % SOAP_NS)[0]
        except (ET.ParseError, TypeError, IndexError):
            return self.fault("The request is not a SOAP envelope.")
        name = request.tag.split("}")[-1]
        params = {child.tag.split("}")[-1]: (child.text or "") for child in request}
        try:
            with LOCK:
                result = call(name, params)
        except Refused as ex:
            return self.fault(str(ex))
        if name in ("RemoveUser", "AddUserBucket"):
            return self.reply(200, envelope('<%sResponse xmlns="%s" />' % (name, SERVICE_NS)))
        self.reply(200, envelope('<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>' % (name, SERVICE_NS, name, result, name, name)))

    def fault(self, text):
        self.reply(500, envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring></soap:Fault>" % escape(text)))

    def reply(self, status, text):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
