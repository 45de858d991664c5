# Stand-in for the mail server that the completion notice goes through (sendMail: port 587, STARTTLS,
# a login). A small SMTP server on Debian's python3-aiosmtpd: it offers STARTTLS with the given
# certificate, accepts any login, and saves each message it is given as one .eml file in the mail folder.
# Usage: smtp_server.py <mail folder> <certificate> <key>
import asyncio
import os
import ssl
import sys
import time

from aiosmtpd.smtp import SMTP, AuthResult


class SaveToFolder:
    def __init__(self, folder):
        self.folder = folder
        self.count = 0

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        name = "%s-%d-%d.eml" % (time.strftime("%Y%m%d-%H%M%S"), os.getpid(), self.count)
        with open(os.path.join(self.folder, name), "wb") as f:
            f.write(envelope.original_content or envelope.content)
        return "250 Message accepted for delivery"


def accept_login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


def main():
    folder, cert, key = sys.argv[1:4]
    os.makedirs(folder, exist_ok=True)
    context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    # Mono's TLS handshake signs with SHA-1, which the default security level refuses.
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    context.load_cert_chain(cert, key)
    handler = SaveToFolder(folder)
    loop = asyncio.new_event_loop()
    asyncio.set_event_loop(loop)
    factory = lambda: SMTP(handler, tls_context=context, require_starttls=True,
                           authenticator=accept_login, auth_require_tls=True)
    loop.run_until_complete(loop.create_server(factory, "127.0.0.1", 587))
    loop.run_forever()


if __name__ == "__main__":
    main()
