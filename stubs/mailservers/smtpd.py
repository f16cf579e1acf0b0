# SMTP server for runs and tests, started by stubs/mailservers.sh with /usr/bin/python3:
# aiosmtpd on localhost 10025 (STARTTLS offered) and 10465 (implicit TLS), AUTH PLAIN/LOGIN allowed without
# TLS for vallerex / vallerex-pass only (AUTH itself is optional). Each accepted message is written once per
# RCPT (with a Delivered-To line) into <Maildir>/new/, owned by the mail user.
import asyncio, os, pwd, ssl, sys, time
from aiosmtpd.smtp import SMTP, AuthResult
maildir, cert, key = sys.argv[1:4]
mail = pwd.getpwnam('mail')
ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
ctx.load_cert_chain(cert, key)
count = 0

class Handler:
	async def handle_DATA(self, server, session, envelope):
		global count
		for rcpt in envelope.rcpt_tos:
			count += 1
			name = '%d.M%dP%d.vallerex' % (time.time(), count, os.getpid())
			tmp = os.path.join(maildir, 'tmp', name)
			with open(tmp, 'wb') as f:
				f.write(b'Delivered-To: ' + rcpt.encode() + b'\r\n' + envelope.original_content)
			os.chown(tmp, mail.pw_uid, mail.pw_gid)
			os.rename(tmp, os.path.join(maildir, 'new', name))
		return '250 OK'

def auth(server, session, envelope, mechanism, data):
	return AuthResult(success=(data.login, data.password) == (b'vallerex', b'vallerex-pass'), handled=False)

def smtp(tls):
	return SMTP(Handler(), hostname='localhost', tls_context=tls, authenticator=auth, auth_require_tls=False)

loop = asyncio.new_event_loop()
loop.run_until_complete(loop.create_server(lambda: smtp(ctx), 'localhost', 10025))
loop.run_until_complete(loop.create_server(lambda: smtp(None), 'localhost', 10465, ssl=ctx))
loop.run_forever()
