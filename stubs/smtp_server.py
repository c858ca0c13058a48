#!/usr/bin/python3
# Stand-in for the user's own SMTP server (the host a "SMTP" delivery service points at, and the
# server that stubs/postal_server.py, stubs/web_server.py and the Amazon SES stand-in hand their
# messages to); a second instance started with --tls-cert/--tls-key and --xoauth2 on port 587
# stands in for Gmail's smtp.gmail.com (the name mapped by stubs/setup_hosts.sh).
# Built on Debian's python3-aiosmtpd; run it with /usr/bin/python3:
#   /usr/bin/python3 stubs/smtp_server.py --port 2525 --user USER --password PASS --dir /tmp/mail
# It listens on 127.0.0.1 only and advertises AUTH PLAIN and LOGIN without TLS. With --user, only
# that user and password are accepted (others get 535) and sending needs AUTH; without --user any
# login is accepted and AUTH is optional. Each message is saved, as the raw bytes received, in its
# own .eml file in --dir. With --tls-cert and --tls-key it offers STARTTLS and takes AUTH and mail
# only after it. With --xoauth2 the only AUTH is XOAUTH2 ("user=ADDR^Aauth=Bearer TOKEN^A^A"), as
# Gmail's: an address and a bearer token are needed (the token is the one the program's sign-in
# gave it; Google's token check is out of reach here). Runs until killed.
import argparse
import asyncio
import base64
import itertools
import logging
import os
import signal
import ssl
import sys
import time
import warnings

from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword, auth_mechanism

_counter = itertools.count(1)


class SaveHandler:
    def __init__(self, folder):
        self.folder = folder

    async def handle_DATA(self, server, session, envelope):
        raw = envelope.original_content or envelope.content or b""
        if isinstance(raw, str):
            raw = raw.encode("utf-8", "surrogateescape")
        stamp = time.strftime("%Y%m%d-%H%M%S")
        name = "%s-%06d-%d.eml" % (stamp, os.getpid() % 1000000, next(_counter))
        path = os.path.join(self.folder, name)
        tmp = path + ".part"
        with open(tmp, "wb") as f:
            f.write(raw)
        os.replace(tmp, path)  # the .eml appears only when complete
        print("saved %s from=%s to=%s" % (name, envelope.mail_from, ",".join(envelope.rcpt_tos)), flush=True)
        return "250 OK queued as " + name


class XOAuth2Handler(SaveHandler):
    @auth_mechanism("XOAUTH2")
    async def auth_XOAUTH2(self, server, args):
        try:
            raw = base64.b64decode(args[1], validate=True) if len(args) > 1 else await server.challenge_auth("")
            fields = dict(f.split("=", 1) for f in raw.decode().split("\x01") if f)
        except Exception:  # not base64, or not key=value fields
            fields = {}
        user, auth = fields.get("user", ""), fields.get("auth", "")
        ok = "@" in user and auth.startswith("Bearer ") and len(auth) > len("Bearer ")
        if not ok:
            print("XOAUTH2 refused for %r" % user, flush=True)
        return AuthResult(success=ok, auth_data=user if ok else None)


class Authenticator:
    def __init__(self, user, password):
        self.user = user
        self.password = password

    def __call__(self, server, session, envelope, mechanism, auth_data):
        if not isinstance(auth_data, LoginPassword):
            return AuthResult(success=False, handled=False)
        if self.user is None:
            return AuthResult(success=True, auth_data=auth_data)
        login = auth_data.login.decode("utf-8", "replace")
        password = auth_data.password.decode("utf-8", "replace")
        ok = login == self.user and password == (self.password or "")
        if not ok:
            print("auth refused for %r" % login, flush=True)
        return AuthResult(success=ok, handled=False, auth_data=auth_data if ok else None)


def main():
    parser = argparse.ArgumentParser(description="SMTP stand-in: saves each message as a .eml file")
    parser.add_argument("--port", type=int, default=2525)
    parser.add_argument("--user", default=None, help="the only login accepted (any login when omitted)")
    parser.add_argument("--password", default=None)
    parser.add_argument("--dir", default="mail", help="folder the .eml files are written to")
    parser.add_argument("--tls-cert", default=None, help="certificate (PEM) for STARTTLS")
    parser.add_argument("--tls-key", default=None, help="its private key (PEM)")
    parser.add_argument("--xoauth2", action="store_true", help="AUTH XOAUTH2 only, as Gmail's server")
    args = parser.parse_args()

    # AUTH without TLS is intended here: keep aiosmtpd's warnings about it (and about its
    # deprecated login_data) out of the output.
    logging.getLogger("mail.log").setLevel(logging.ERROR)
    warnings.simplefilter("ignore")

    folder = os.path.abspath(args.dir)
    os.makedirs(folder, exist_ok=True)
    handler = (XOAuth2Handler if args.xoauth2 else SaveHandler)(folder)
    tls = None
    if args.tls_cert:
        tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
        tls.load_cert_chain(args.tls_cert, args.tls_key)
    authenticator = Authenticator(args.user, args.password)

    loop = asyncio.new_event_loop()
    asyncio.set_event_loop(loop)

    def factory():
        return SMTP(
            handler,
            hostname="localhost",
            enable_SMTPUTF8=True,
            authenticator=authenticator,
            auth_required=args.user is not None or args.xoauth2,
            auth_require_tls=tls is not None,
            auth_exclude_mechanism=["PLAIN", "LOGIN"] if args.xoauth2 else None,
            tls_context=tls,
            require_starttls=tls is not None,
            loop=loop,
        )

    server = loop.run_until_complete(loop.create_server(factory, host="127.0.0.1", port=args.port))
    for sig in (signal.SIGINT, signal.SIGTERM):
        loop.add_signal_handler(sig, loop.stop)
    print("SMTP stand-in on 127.0.0.1:%d, saving to %s, user %s" % (args.port, folder, args.user or "(any)"), flush=True)
    try:
        loop.run_forever()
    finally:
        server.close()
        loop.run_until_complete(server.wait_closed())
        loop.close()
    return 0


if __name__ == "__main__":
    sys.exit(main())
