#!/usr/bin/python3
# Stand-in for the user's own SMTP server (the host a "SMTP" delivery service points at, and the
# server that stubs/postal_server.py and the Amazon SES stand-in hand their messages to).
# Built on Debian's python3-aiosmtpd; run it with /usr/bin/python3:
#   /usr/bin/python3 stubs/smtp_server.py --port 2525 --user USER --password PASS --dir /tmp/mail
# It listens on 127.0.0.1 only and advertises AUTH PLAIN and LOGIN without TLS. With --user, only
# that user and password are accepted (others get 535) and sending needs AUTH; without --user any
# login is accepted and AUTH is optional. Each message is saved, as the raw bytes received, in its
# own .eml file in --dir. Runs until killed.
import argparse
import asyncio
import itertools
import logging
import os
import signal
import sys
import time
import warnings

from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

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
    args = parser.parse_args()

    # AUTH without TLS is intended here: keep aiosmtpd's warnings about it (and about its
    # deprecated login_data) out of the output.
    logging.getLogger("mail.log").setLevel(logging.ERROR)
    warnings.simplefilter("ignore")

    folder = os.path.abspath(args.dir)
    os.makedirs(folder, exist_ok=True)
    handler = SaveHandler(folder)
    authenticator = Authenticator(args.user, args.password)

    loop = asyncio.new_event_loop()
    asyncio.set_event_loop(loop)

    def factory():
        return SMTP(
            handler,
            hostname="localhost",
            enable_SMTPUTF8=True,
            authenticator=authenticator,
            auth_required=args.user is not None,
            auth_require_tls=False,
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
