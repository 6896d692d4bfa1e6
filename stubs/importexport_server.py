#!/usr/bin/env python3
"""Stand-in for the AWS Import/Export service (Query API, version 2010-06-01), which no package
serves: the service behind the explorer's ImportExportClient (002_TorbeRo/src/TorbeRo/S3Client/
ImportExport/ImportExportClient.cs), used by the job list (Dialogs/JobList.cs), the job status
dialog and the Import/Export wizard (ImportExportWizard.cs).

POST / with form parameters Action, Version, AWSAccessKeyId, SignatureVersion=2, Signature, ...:
  ListJobs          -> the key's jobs (JobId, CreationDate, IsCanceled, JobType)
  CreateJob         JobType, Manifest, ValidateOnly -> JobId, Signature, SignatureFileContents
  UpdateJob         JobId, JobType, Manifest -> Success
  GetStatus         JobId -> the job's status, its current manifest and signature file
  CancelJob         JobId -> Success
  GetShippingLabel  jobIds.member.N, name, company, street1, city, stateOrProvince, postalCode,
                    country, phoneNumber -> ShippingLabelURL (served at GET /shipping-label/JOBID)
A manifest (YAML) must name manifestVersion, the accessKeyId that signs the request, the deviceId,
the bucket (import) or operations' exportBucket (export), and a returnAddress with name, street1,
city, postalCode, country and phoneNumber; otherwise the service's errors are returned as XML.
Only the access keys given on the command line are signed up for the service: any other key is
refused with OptInRequired. Jobs live in memory while it runs.

Usage: python3 stubs/importexport_server.py PORT [ACCESS_KEY...]   (listens on 127.0.0.1:PORT)
"""
import base64
import hashlib
import hmac
import secrets
import string
import sys
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs
from xml.sax.saxutils import escape

NS = "http://importexport.amazonaws.com/doc/2010-06-01/"
SIGNED_UP = set(sys.argv[2:])
SECRET = secrets.token_bytes(32)
JOBS = {}       # job id -> job
LOCK = threading.Lock()
AWS_ADDRESS = "AWS Import/Export\nJOBID\n2646 Rainier Ave South Suite 1060\nSeattle, WA 98144"
ADDRESS_FIELDS = ("name", "street1", "city", "postalCode", "country", "phoneNumber")


class Refused(Exception):
    def __init__(self, code, message, status=400):
        super().__init__(message)
        self.code, self.status = code, status


def parse_manifest(text):
    """The manifest's values: top-level keys, and "section.key" for the lines under a section."""
    values, section = {}, ""
    for line in text.replace("\r", "").split("\n"):
        if not line.strip() or line.lstrip().startswith("#"):
            continue
        if ":" not in line:
            raise Refused("MalformedManifestException", "Not a manifest line: " + line)
        key, value = (part.strip() for part in line.split(":", 1))
        nested = line[0].isspace() or line.startswith("-")
        key = key.lstrip("- ")
        if not nested:
            section = key + "." if not value else ""
            values[key] = value
        else:
            values[section + key] = value
    return values


def check_manifest(text, job_type, key):
    values = parse_manifest(text)
    for field in ("manifestVersion", "accessKeyId", "deviceId"):
        if not values.get(field):
            raise Refused("MissingManifestFieldException", "The manifest has no " + field)
    if values["accessKeyId"] != key:
        raise Refused("InvalidAccessKeyIdException", "The manifest's accessKeyId is not the key that signed the request")
    bucket = values.get("bucket") if job_type == "Import" else values.get("operations.exportBucket")
    if not bucket:
        raise Refused("MissingManifestFieldException", "The manifest names no bucket")
    for field in ADDRESS_FIELDS:
        if not values.get("returnAddress." + field):
            raise Refused("MissingManifestFieldException", "The return address has no " + field)
    return values


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.startswith("/shipping-label/"):
            job = JOBS.get(self.path.rsplit("/", 1)[1])
            if job is None or "shipping" not in job:
                return self.send(404, b"No label", "text/plain")
            label = "\n".join([job["id"]] + [job["shipping"].get(f, "") for f in ("name", "company", "street1", "city", "stateOrProvince", "postalCode", "country")])
            return self.send(200, label.encode("utf-8"), "text/plain")
        self.do_POST()

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        params = {k: v[0] for k, v in parse_qs(body or self.path.partition("?")[2], keep_blank_values=True).items()}
        action = params.get("Action", "")
        try:
            key = params.get("AWSAccessKeyId")
            if not key or not params.get("Signature") or params.get("SignatureVersion") != "2":
                raise Refused("MissingAuthenticationToken", "The request is not signed", 403)
            if key not in SIGNED_UP:
                raise Refused("OptInRequired", "The AWS Access Key Id needs a subscription for the service", 403)
            handler = getattr(self, "action_" + action, None)
            if handler is None:
                raise Refused("InvalidAction", "Unknown action " + action)
            with LOCK:
                result = handler(params, key)
            xml = "<%sResponse xmlns=\"%s\"><%sResult>%s</%sResult><ResponseMetadata><RequestId>%s</RequestId></ResponseMetadata></%sResponse>" % (
                action, NS, action, result, action, secrets.token_hex(8), action)
            self.send(200, xml.encode("utf-8"), "text/xml")
        except Refused as ex:
            xml = "<ErrorResponse xmlns=\"%s\"><Error><Type>Sender</Type><Code>%s</Code><Message>%s</Message></Error><RequestId>%s</RequestId></ErrorResponse>" % (
                NS, ex.code, escape(str(ex)), secrets.token_hex(8))
            self.send(ex.status, xml.encode("utf-8"), "text/xml")

    def job(self, params, key):
        job = JOBS.get(params.get("JobId", ""))
        if job is None or job["key"] != key:
            raise Refused("InvalidJobIdException", "No such job: " + params.get("JobId", ""))
        return job

    def action_ListJobs(self, params, key):
        jobs = sorted((j for j in JOBS.values() if j["key"] == key), key=lambda j: j["created"], reverse=True)
        members = "".join("<member><JobId>%s</JobId><CreationDate>%s</CreationDate><IsCanceled>%s</IsCanceled><JobType>%s</JobType></member>" % (
            j["id"], stamp(j["created"]), "true" if j["canceled"] else "false", j["type"]) for j in jobs)
        return "<Jobs>%s</Jobs><IsTruncated>false</IsTruncated>" % members

    def action_CreateJob(self, params, key):
        job_type = params.get("JobType")
        if job_type not in ("Import", "Export"):
            raise Refused("InvalidParameterException", "JobType is Import or Export")
        manifest = params.get("Manifest", "")
        check_manifest(manifest, job_type, key)
        job_id = "".join(secrets.choice(string.ascii_uppercase + string.digits) for _ in range(5))
        signature = base64.b64encode(hmac.new(SECRET, (job_id + manifest).encode("utf-8"), hashlib.sha1).digest()).decode("ascii")
        job = {"id": job_id, "key": key, "type": job_type, "manifest": manifest, "created": time.time(), "canceled": False, "signature": signature}
        if params.get("ValidateOnly") != "true":
            JOBS[job_id] = job
        return "<JobId>%s</JobId><JobType>%s</JobType><Signature>%s</Signature><SignatureFileContents>%s</SignatureFileContents><WarningMessage></WarningMessage>" % (
            job_id, job_type, signature, escape(signature_file(job)))

    def action_UpdateJob(self, params, key):
        job = self.job(params, key)
        if job["canceled"]:
            raise Refused("CanceledJobIdException", "The job was canceled")
        check_manifest(params.get("Manifest", ""), job["type"], key)
        job["manifest"] = params["Manifest"]
        return "<Success>true</Success><WarningMessage></WarningMessage>"

    def action_CancelJob(self, params, key):
        job = self.job(params, key)
        if job["canceled"]:
            raise Refused("CanceledJobIdException", "The job was canceled")
        job["canceled"] = True
        return "<Success>true</Success>"

    def action_GetStatus(self, params, key):
        job = self.job(params, key)
        progress = ("Canceled", "The job was canceled") if job["canceled"] else ("Pending", "The device has not arrived yet")
        fields = [("JobId", job["id"]), ("JobType", job["type"]), ("LocationCode", "NotReceived"), ("LocationMessage", "The device has not arrived"),
                  ("ProgressCode", progress[0]), ("ProgressMessage", progress[1]), ("Signature", job["signature"]),
                  ("SignatureFileContents", signature_file(job)), ("CurrentManifest", job["manifest"]), ("CreationDate", stamp(job["created"])),
                  ("AwsShippingAddress", AWS_ADDRESS.replace("JOBID", job["id"])), ("ErrorCount", "0")]
        return "".join("<%s>%s</%s>" % (k, escape(v), k) for k, v in fields)

    def action_GetShippingLabel(self, params, key):
        jobs = [self.job({"JobId": v}, key) for k, v in sorted(params.items()) if k.startswith("jobIds.member.")]
        if not jobs:
            raise Refused("MissingParameterException", "No job is named")
        for field in ADDRESS_FIELDS:
            if not params.get(field):
                raise Refused("MissingParameterException", "The address has no " + field)
        for job in jobs:
            job["shipping"] = dict(params)
        return "<ShippingLabelURL>http://127.0.0.1:%d/shipping-label/%s</ShippingLabelURL><Warning></Warning>" % (self.server.server_port, jobs[0]["id"])

    def send(self, status, data, content_type):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


def stamp(seconds):
    return time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime(seconds))


def signature_file(job):
    return "version:2.0\nsigningMethod:HmacSHA1\njobId:%s\nsignature:%s\n" % (job["id"], job["signature"])


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
