#!/bin/bash
# Runs the WebMonitor Core Service as a service under mono-service.
#   scripts/service.sh start   lays the run folder (the installer's part) and starts the service
#   scripts/service.sh stop    stops it: every module is stopped (OnStop), then the process ends
# RUN_DIR (default run/) holds the registry, the Data folder and the log.
set -euo pipefail
cd "$(dirname "$0")/.."
RUN_DIR="$(realpath -m "${RUN_DIR:-run}")"
lock="$RUN_DIR/service.lock"

case "${1:-}" in
start)
    # The message broker (localhost:5672) first: the setup makes the data queue in it.
    bash setup/rabbitmq.sh "$RUN_DIR" start
    bash setup/setup.sh "$RUN_DIR"
    source "$RUN_DIR/env.sh"
    # The directory of users and groups; another run's, if it holds the port, serves as well.
    bash setup/ldap.sh "$RUN_DIR" start || true
    bash stubs/FilterEngine/filter-engine.sh "$RUN_DIR" start
    # The vendor's update, licence, telemetry and latest-builds servers (localhost:8095).
    bash stubs/VendorServer/vendor-server.sh "$RUN_DIR" start
    # The SMTP server of the alerting settings (127.0.0.1:2525); mails land in $RUN_DIR/mail.
    bash stubs/SmtpServer/smtp-server.sh "$RUN_DIR" start
    mono-service -l:"$lock" -d:"$RUN_DIR" -m:WebMonitor "$RUN_DIR/BeldaTia.WinService.exe"
    for _ in $(seq 50); do [ -s "$lock" ] && break; sleep 0.2; done
    echo "started, pid $(cat "$lock"); log in $RUN_DIR/log"
    ;;
stop)
    # A service that ended by itself has no lock left; its stand-ins are stopped all the same.
    pid="$(cat "$lock" 2>/dev/null || true)"
    if [ -n "$pid" ]; then
        kill "$pid"
        while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    fi
    bash stubs/FilterEngine/filter-engine.sh "$RUN_DIR" stop
    bash stubs/VendorServer/vendor-server.sh "$RUN_DIR" stop
    bash stubs/SmtpServer/smtp-server.sh "$RUN_DIR" stop
    bash setup/ldap.sh "$RUN_DIR" stop
    bash setup/rabbitmq.sh "$RUN_DIR" stop
    echo "stopped"
    ;;
*)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
