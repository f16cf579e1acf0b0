#!/bin/bash
# Mail servers for runs and tests: dovecot (POP3/IMAP) and aiosmtpd (SMTP,
# mailservers/smtpd.py) on localhost, for one user vallerex / vallerex-pass, one Maildir
# $VALLEREX_MAIL_DIR/Maildir (default /tmp/vallerex-mail/Maildir). Run as root: mailservers.sh start|stop|clear
# POP3 10110 (STLS), POP3S 10995, IMAP 10143 (STARTTLS), IMAPS 10993, SMTP 10025 (STARTTLS), SMTPS 10465.
# Dovecot keeps its index in memory: tests may put files (any owner, readable) into Maildir/new/ or delete
# the files in new/ and cur/ (what "clear" does) between sessions.
D=${VALLEREX_MAIL_DIR:-/tmp/vallerex-mail}; M=$D/Maildir; H=$(cd "$(dirname "$0")" && pwd)
PORTS="10110 10995 10143 10993 10025 10465"
up() { (exec 3<>/dev/tcp/localhost/$1) 2>/dev/null; }
stop() {
	for f in $D/run/master.pid $D/smtpd.pid; do
		p=$(cat $f 2>/dev/null) && kill $p 2>/dev/null && for i in $(seq 50); do kill -0 $p 2>/dev/null || break; sleep 0.2; done
		rm -f $f
	done
}
start() {
	stop
	rm -rf $D/run; mkdir -p $D/run $D/state $M/new $M/cur $M/tmp && chown -R mail:mail $M
	[ -f $D/cert.pem ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
		-keyout $D/key.pem -out $D/cert.pem 2>/dev/null || return 1
	echo "vallerex:{PLAIN}vallerex-pass:$(id -u mail):$(id -g mail)::$D::" >$D/passwd
	cat >$D/dovecot.conf <<-C
	protocols = pop3 imap
	listen = localhost
	base_dir = $D/run
	state_dir = $D/state
	log_path = $D/dovecot.log
	ssl = yes
	ssl_cert = <$D/cert.pem
	ssl_key = <$D/key.pem
	disable_plaintext_auth = no
	auth_mechanisms = plain login
	auth_failure_delay = 0
	first_valid_uid = $(id -u mail)
	mail_location = maildir:$M:INDEX=MEMORY
	passdb {
	  driver = passwd-file
	  args = $D/passwd
	}
	userdb {
	  driver = passwd-file
	  args = $D/passwd
	}
	service anvil {
	  unix_listener anvil-auth-penalty {
	    mode = 0
	  }
	}
	service pop3-login {
	  inet_listener pop3 {
	    port = 10110
	  }
	  inet_listener pop3s {
	    port = 10995
	    ssl = yes
	  }
	}
	service imap-login {
	  inet_listener imap {
	    port = 10143
	  }
	  inet_listener imaps {
	    port = 10993
	    ssl = yes
	  }
	}
	C
	dovecot -c $D/dovecot.conf || return 1
	setsid /usr/bin/python3 $H/mailservers/smtpd.py $M $D/cert.pem $D/key.pem >$D/smtpd.log 2>&1 </dev/null &
	echo $! >$D/smtpd.pid
	for i in $(seq 40); do
		ok=1; for p in $PORTS; do up $p || ok=; done
		[ $ok ] && kill -0 $! 2>/dev/null && return 0; sleep 0.5
	done
	echo "mailservers: a server failed or not all ports answer ($PORTS); see $D/dovecot.log $D/smtpd.log" >&2; return 1
}
case $1 in
start) start ;;
stop) stop ;;
clear) rm -f $M/new/* $M/cur/* ;;
*) echo "usage: $0 start|stop|clear" >&2; exit 2 ;;
esac
