#!/usr/bin/python3
# Stand-in for a Postal mail server's HTTP API (the host a "Postal" delivery service points at).
# Python 3 standard library only:
#   /usr/bin/python3 stubs/postal_server.py --port 5080 --key KEY --smtp-port 2525 --smtp-user USER --smtp-password PASS
# It listens on 127.0.0.1 and serves POST /api/v1/send/message, the call the project makes. The
# request must carry X-Server-API-Key equal to --key; otherwise the answer is, as Postal answers,
# HTTP 200 with {"status":"error","data":{"code":"InvalidServerAPIKey",...}}. A good request is
# built into a message (with the custom headers it carries) and handed over SMTP to the SMTP
# stand-in (stubs/smtp_server.py) on 127.0.0.1:--smtp-port; the answer is {"status":"success",...}.
# If that hand-off fails the answer is HTTP 500 with {"status":"error",...}. Store the server
# address in the program as http://127.0.0.1:5080 (no trailing slash).
import argparse
import itertools
import json
import secrets
import smtplib
import sys
import threading
import time
import uuid
from email import policy
from email.message import EmailMessage
from email.utils import formatdate, getaddresses, parseaddr
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

SEND_PATH = "/api/v1/send/message"
_ids = itertools.count(1)
_ids_lock = threading.Lock()


def _next_id():
    with _ids_lock:
        return next(_ids)


class PostalHandler(BaseHTTPRequestHandler):
    server_version = "PostalStandIn/1.0"
    config = None  # set in main()

    def _answer(self, obj, status=200):
        body = json.dumps(obj).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def _error(self, started, code, message, status=200):
        self._answer({"status": "error", "time": round(time.time() - started, 3), "flags": {},
                      "data": {"code": code, "message": message}}, status)

    def do_GET(self):
        self._answer({"status": "error", "data": {"code": "NotFound", "message": "Only POST " + SEND_PATH}}, 404)

    def do_POST(self):
        started = time.time()
        length = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(length) if length > 0 else b""
        if self.path.rstrip("/") != SEND_PATH:
            self._answer({"status": "error", "data": {"code": "NotFound", "message": "Only POST " + SEND_PATH}}, 404)
            return

        key = self.headers.get("X-Server-API-Key")
        if not key or key != self.config.key:
            self._error(started, "InvalidServerAPIKey",
                        "The API token provided in X-Server-API-Key was not valid.")
            return

        try:
            data = json.loads(raw.decode("utf-8") or "{}")
            if not isinstance(data, dict):
                raise ValueError("not an object")
        except ValueError:
            self._answer({"status": "parameter-error", "time": round(time.time() - started, 3), "flags": {},
                          "data": {"message": "The request body is not valid JSON."}})
            return

        to = [a for a in (data.get("to") or []) if a]
        if not to:
            self._error(started, "NoRecipients", "There are no recipients defined to receive this message")
            return
        if not data.get("plain_body") and not data.get("html_body"):
            self._error(started, "NoContent", "There is no content defined for this e-mail")
            return
        if not data.get("from"):
            self._error(started, "FromAddressMissing", "The From address is missing and is required")
            return

        try:
            msg, message_id = build_message(data, to)
        except Exception as ex:  # malformed address or header
            self._error(started, "ValidationError", str(ex))
            return

        envelope_from = data.get("sender") or parseaddr(data["from"])[1]
        rcpts = [addr for _, addr in getaddresses(to) if addr]
        try:
            deliver(self.config, envelope_from, rcpts, msg)
        except Exception as ex:
            self._error(started, "DeliveryFailed", "Handing the message to SMTP failed: %s" % ex, 500)
            return

        messages = {}
        for rcpt in to:
            messages[rcpt] = {"id": _next_id(), "token": secrets.token_hex(8)}
        self._answer({"status": "success", "time": round(time.time() - started, 3), "flags": {},
                      "data": {"message_id": message_id, "messages": messages}})

    def log_message(self, fmt, *args):
        sys.stdout.write("%s - %s\n" % (self.address_string(), fmt % args))
        sys.stdout.flush()


def build_message(data, to):
    msg = EmailMessage(policy=policy.SMTP)
    message_id = "%s@postal.stand-in" % uuid.uuid4()
    msg["From"] = data["from"]
    if data.get("sender"):
        msg["Sender"] = data["sender"]
    msg["To"] = ", ".join(to)
    if data.get("reply_to"):
        msg["Reply-To"] = data["reply_to"]
    msg["Subject"] = data.get("subject") or ""
    msg["Date"] = formatdate(localtime=True)
    msg["Message-ID"] = "<%s>" % message_id

    plain, html = data.get("plain_body"), data.get("html_body")
    if plain:
        msg.set_content(plain)
        if html:
            msg.add_alternative(html, subtype="html")
    else:
        msg.set_content(html, subtype="html")

    headers = data.get("headers") or {}
    for name, value in headers.items():
        if name in msg:
            del msg[name]
        msg[name] = "" if value is None else str(value)
    return msg, message_id


def deliver(config, envelope_from, rcpts, msg):
    with smtplib.SMTP("127.0.0.1", config.smtp_port, timeout=30) as smtp:
        smtp.ehlo()
        if config.smtp_user:
            smtp.login(config.smtp_user, config.smtp_password or "")
        smtp.send_message(msg, from_addr=envelope_from, to_addrs=rcpts)


def main():
    parser = argparse.ArgumentParser(description="Postal HTTP API stand-in")
    parser.add_argument("--port", type=int, default=5080)
    parser.add_argument("--key", required=True, help="the X-Server-API-Key expected")
    parser.add_argument("--smtp-port", type=int, default=2525, help="port of the SMTP stand-in on 127.0.0.1")
    parser.add_argument("--smtp-user", default=None)
    parser.add_argument("--smtp-password", default=None)
    PostalHandler.config = parser.parse_args()

    httpd = ThreadingHTTPServer(("127.0.0.1", PostalHandler.config.port), PostalHandler)
    print("Postal stand-in on http://127.0.0.1:%d, handing mail to 127.0.0.1:%d"
          % (PostalHandler.config.port, PostalHandler.config.smtp_port), flush=True)
    try:
        httpd.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        httpd.server_close()
    return 0


if __name__ == "__main__":
    sys.exit(main())
