#!/bin/bash
# Stand-in for the mail server of the SMTP settings: Debian's aiosmtpd (python3-aiosmtpd) on
# 127.0.0.1:2525, the server and port that setup/configuration.sql stores. Each mail it receives
# is kept as one file in the Maildir <run-folder>/mail (new/).
#   stubs/SmtpServer/smtp-server.sh <run-folder> start|stop
set -euo pipefail
run="$(cd "$1" && pwd)"
pidfile="$run/smtp-server.pid"

case "$2" in
start)
    mkdir -p "$run/mail/tmp" "$run/mail/new" "$run/mail/cur" "$run/log"
    /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$run/mail" \
        >> "$run/log/smtp-server.log" 2>&1 &
    echo $! > "$pidfile"
    # Ready once the port answers.
    for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && break; sleep 0.1; done
    ;;
stop)
    if [ -s "$pidfile" ]; then
        kill "$(cat "$pidfile")" 2>/dev/null || true
        rm -f "$pidfile"
    fi
    ;;
esac
