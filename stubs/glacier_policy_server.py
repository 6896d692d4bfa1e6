#!/usr/bin/env python3
"""Stand-in for the part of Amazon Glacier that moto_server does not serve: the data retrieval
policy of an account's region, which the explorer's Glacier retrieval policies dialog reads and
sets through GlacierProvider (002_TorbeRo/src/GlacierProvider.cs, RetrievalPolicyService.cs).

  GET /-/policies/data-retrieval   -> {"Policy": {"Rules": [{"Strategy": ..., "BytesPerHour": n}]}}
  PUT /-/policies/data-retrieval   same body -> 204

Requests are signed with AWS Signature Version 4: the access key and the region come from the
credential scope of the Authorization header, and each (key, region) keeps its own policy, FreeTier
until one is set. A rule's Strategy is BytesPerHour, FreeTier or None; BytesPerHour goes with the
BytesPerHour strategy only, as a whole number from 1 to 2^46; anything else is refused with 400
InvalidParameterValueException. Everything lives in memory while it runs.

Usage: python3 stubs/glacier_policy_server.py PORT      (listens on 127.0.0.1:PORT)
"""
import json
import re
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

POLICIES = {}   # (access key, region) -> rules
LOCK = threading.Lock()
DEFAULT = [{"Strategy": "FreeTier"}]


def invalid_rule(rule):
    strategy = rule.get("Strategy")
    if strategy not in ("BytesPerHour", "FreeTier", "None"):
        return "Invalid strategy: %s" % strategy
    rate = rule.get("BytesPerHour")
    if strategy != "BytesPerHour":
        return "BytesPerHour goes with the BytesPerHour strategy only" if rate is not None else None
    if not isinstance(rate, int) or isinstance(rate, bool) or not 1 <= rate <= 2 ** 46:
        return "Invalid BytesPerHour: %s" % rate
    return None


class Handler(BaseHTTPRequestHandler):
    # Keeps the connection open after an answer, as the service does: when it was closed at once, Mono's
    # client now and then failed the request while still finishing its body, though it had been applied.
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        self.route()

    do_PUT = do_GET

    def route(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        scope = re.search(r"Credential=([^/]+)/\d{8}/([^/]+)/glacier/aws4_request", self.headers.get("Authorization", ""))
        if scope is None:
            return self.error(403, "MissingAuthenticationTokenException", "Missing Authentication Token")
        if self.path.split("?")[0].rstrip("/") != "/-/policies/data-retrieval":
            return self.error(404, "ResourceNotFoundException", "Unknown address")
        key = scope.groups()
        with LOCK:
            if self.command == "GET":
                return self.answer(200, {"Policy": {"Rules": POLICIES.get(key, DEFAULT)}})
            try:
                rules = json.loads(body or b"{}")["Policy"]["Rules"]
            except (ValueError, KeyError, TypeError):
                return self.error(400, "InvalidParameterValueException", "Invalid policy")
            problems = [p for p in map(invalid_rule, rules) if p] if isinstance(rules, list) and len(rules) == 1 else ["One rule is required"]
            if problems:
                return self.error(400, "InvalidParameterValueException", problems[0])
            POLICIES[key] = rules
            self.answer(204, None)

    def error(self, status, code, message):
        self.answer(status, {"code": code, "message": message, "type": "Client"})

    def answer(self, status, value):
        data = b"" if value is None else json.dumps(value).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
