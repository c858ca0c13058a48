#!/usr/bin/python3
# Stand-in for the HTTP(S) servers the program calls by fixed address, reached through the names
# and the local certificate stubs/setup_hosts.sh sets up. Python 3 standard library only; run as root:
#   /usr/bin/python3 stubs/web_server.py --cert /etc/ssl/stand-ins/server.crt --key /etc/ssl/stand-ins/server.key \
#       --sendgrid-key SG.test-key --smtp-port 2525 --smtp-user tester --smtp-password secret
# One process serves HTTP on 127.0.0.1:80 and HTTPS on 127.0.0.1:443 and answers by the Host name:
# - api.sendgrid.com, SendGrid's API: POST /v3/mail/send needs "Authorization: Bearer" --sendgrid-key
#   (else 401 with SendGrid's error body); each personalization of the v3 JSON is built into a
#   message and handed over SMTP to stubs/smtp_server.py on 127.0.0.1:--smtp-port; answer 202.
# - service.example, the unsubscribe service: GET /api/Subscribe/GetUnSubscribedUsers?appUserID=&lastSync=
#   answers the unsubscribes recorded here for that user since lastSync, as a JSON array of
#   {Email, EmailId, SegmentId, CampaignId, UnSubDate}.
# - any other name (tracking.example, tracking-service.example, a user's tracking domain), the
#   tracking service: GET /api/Track/EmailOpen?Id= records an open (answers a 1x1 GIF),
#   /segment/UnsubscribeContact?Id= records an unsubscribe (answers a page), /api/track/GetOpenRate
#   and /api/Subscribe/GetUnSubRate ?appUserId=&campaignId= answer how many contacts of that
#   user's campaign opened / unsubscribed (a JSON number), /api/Track/TestTracking {"Success":1}.
#   Id is the base64 text the program builds: for an open
#   "server;serviceId;serviceType;contactId;email;listId;campaignId;subject;templateId;userId",
#   for an unsubscribe "contactId;email;listId;campaignId;userId".
# Paths and parameter names match without regard to case. What is recorded lives until the process ends.
import argparse
import base64
import json
import re
import smtplib
import ssl
import sys
import threading
import uuid
from datetime import datetime
from email.message import EmailMessage
from email.utils import formataddr, formatdate
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, unquote, urlsplit

GIF = base64.b64decode("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7")
_lock = threading.Lock()
_opens = {}  # (userId, campaignId) -> set of contact ids
_unsubs = {}  # (userId, campaignId, contactId) -> record


def decode_id(query):
    """The Id parameter as sent (base64 may carry a raw '+'), decoded and split at ';'."""
    m = re.search(r"(?:^|&)id=([^&]*)", query, re.I)
    return base64.b64decode(unquote(m.group(1)), validate=True).decode("utf-8").split(";")


def parse_date(text):
    for fmt in ("%m/%d/%Y %H:%M:%S", "%m/%d/%Y %I:%M:%S %p", "%d/%m/%Y %H:%M:%S", "%Y-%m-%dT%H:%M:%S", "%Y-%m-%d %H:%M:%S"):
        try:
            return datetime.strptime(text.strip(), fmt)
        except ValueError:
            pass
    raise ValueError("unreadable date %r" % text)


class Handler(BaseHTTPRequestHandler):
    server_version = "StandIn/1.0"
    config = None  # set in main()

    def _send(self, status, body=b"", ctype="application/json", headers=()):
        if not isinstance(body, bytes):
            body = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        host = (self.headers.get("Host") or "").split(":")[0].lower()
        url = urlsplit(self.path)
        path, q = url.path.rstrip("/").lower(), {k.lower(): v for k, v in parse_qsl(url.query)}
        try:
            if host == "service.example" and path == "/api/subscribe/getunsubscribedusers":
                user, since = int(q["appuserid"]), parse_date(q["lastsync"])
                with _lock:
                    rows = [r for (u, _, _), r in _unsubs.items() if u == user and r["_at"] >= since]
                return self._send(200, [{k: v for k, v in r.items() if k != "_at"} for r in rows])
            if host in ("service.example", "api.sendgrid.com"):
                return self._send(404, {"message": "not found"})
            if path == "/api/track/emailopen":
                f = decode_id(url.query)
                with _lock:
                    _opens.setdefault((int(f[-1]), int(f[6])), set()).add(int(f[3]))
                return self._send(200, GIF, "image/gif")
            if path == "/segment/unsubscribecontact":
                contact, email, segment, campaign, user = decode_id(url.query)
                now = datetime.now().replace(microsecond=0)
                with _lock:
                    _unsubs.setdefault((int(user), int(campaign), int(contact)), {
                        "Email": email, "EmailId": int(contact), "SegmentId": int(segment),
                        "CampaignId": int(campaign), "UnSubDate": now.isoformat(), "_at": now})
                return self._send(200, b"<html><body><p>You have been unsubscribed.</p></body></html>", "text/html")
            if path == "/api/track/getopenrate":
                with _lock:
                    return self._send(200, len(_opens.get((int(q["appuserid"]), int(q["campaignid"])), ())))
            if path == "/api/subscribe/getunsubrate":
                key = (int(q["appuserid"]), int(q["campaignid"]))
                with _lock:
                    return self._send(200, sum(1 for k in _unsubs if k[:2] == key))
            if path == "/api/track/testtracking":
                return self._send(200, {"Success": 1})
            return self._send(404, {"message": "not found"})
        except (KeyError, IndexError, ValueError, AttributeError) as ex:  # missing or malformed parameter
            return self._send(400, {"message": "bad request: %s" % ex})

    def do_POST(self):
        host = (self.headers.get("Host") or "").split(":")[0].lower()
        raw = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if host != "api.sendgrid.com" or urlsplit(self.path).path.rstrip("/") != "/v3/mail/send":
            return self._send(404, {"errors": [{"message": "not found", "field": None, "help": None}]})
        if self.headers.get("Authorization") != "Bearer " + self.config.sendgrid_key:
            return self._send(401, {"errors": [{"message": "The provided authorization grant is invalid, expired, or revoked",
                                                "field": None, "help": None}]})
        try:
            data = json.loads(raw.decode("utf-8"))
            messages = [sendgrid_message(data, p) for p in data["personalizations"]]
        except (ValueError, KeyError, TypeError, IndexError) as ex:
            return self._send(400, {"errors": [{"message": "Bad Request: %s" % ex, "field": None, "help": None}]})
        try:
            with smtplib.SMTP("127.0.0.1", self.config.smtp_port, timeout=30) as smtp:
                if self.config.smtp_user:
                    smtp.login(self.config.smtp_user, self.config.smtp_password or "")
                for msg in messages:
                    smtp.send_message(msg)
        except (OSError, smtplib.SMTPException) as ex:
            return self._send(500, {"errors": [{"message": "delivery failed: %s" % ex, "field": None, "help": None}]})
        self._send(202, headers=[("X-Message-Id", uuid.uuid4().hex)])

    def log_message(self, fmt, *args):
        sys.stdout.write("%s %s\n" % (self.headers.get("Host") if self.headers else "-", fmt % args))
        sys.stdout.flush()


def sendgrid_message(data, personalization):
    def addr(a):
        return formataddr((a.get("name") or "", a["email"]))

    msg = EmailMessage()
    msg["From"] = addr(data["from"])
    msg["To"] = ", ".join(addr(a) for a in personalization["to"])
    if personalization.get("cc"):
        msg["Cc"] = ", ".join(addr(a) for a in personalization["cc"])
    if data.get("reply_to"):
        msg["Reply-To"] = addr(data["reply_to"])
    msg["Subject"] = personalization.get("subject") or data.get("subject") or ""
    msg["Date"] = formatdate(localtime=True)
    msg["Message-ID"] = "<%s@sendgrid.stand-in>" % uuid.uuid4()
    for name, value in {**(data.get("headers") or {}), **(personalization.get("headers") or {})}.items():
        msg[name] = value
    parts = {c["type"]: c["value"] for c in data["content"]}
    msg.set_content(parts.get("text/plain") or "")
    if "text/html" in parts:
        msg.add_alternative(parts["text/html"], subtype="html")
    return msg


class TlsServer(ThreadingHTTPServer):
    context = None

    def finish_request(self, request, client_address):
        # The handshake runs on the request's own thread.
        super().finish_request(self.context.wrap_socket(request, server_side=True), client_address)


def main():
    parser = argparse.ArgumentParser(description="tracking, unsubscribe and SendGrid stand-in")
    parser.add_argument("--http-port", type=int, default=80)
    parser.add_argument("--https-port", type=int, default=443)
    parser.add_argument("--cert", required=True, help="server certificate (PEM) for the names served")
    parser.add_argument("--key", required=True, help="its private key (PEM)")
    parser.add_argument("--sendgrid-key", required=True, help="the API key SendGrid's stand-in accepts")
    parser.add_argument("--smtp-port", type=int, default=2525, help="port of the SMTP stand-in on 127.0.0.1")
    parser.add_argument("--smtp-user", default=None)
    parser.add_argument("--smtp-password", default=None)
    Handler.config = args = parser.parse_args()
    TlsServer.context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    TlsServer.context.load_cert_chain(args.cert, args.key)
    servers = [ThreadingHTTPServer(("127.0.0.1", args.http_port), Handler),
               TlsServer(("127.0.0.1", args.https_port), Handler)]
    for s in servers[1:]:
        threading.Thread(target=s.serve_forever, daemon=True).start()
    print("web stand-in on http://127.0.0.1:%d and https://127.0.0.1:%d, mail to 127.0.0.1:%d"
          % (args.http_port, args.https_port, args.smtp_port), flush=True)
    try:
        servers[0].serve_forever()
    except KeyboardInterrupt:
        pass
    return 0


if __name__ == "__main__":
    sys.exit(main())
