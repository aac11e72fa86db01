#!/bin/bash
# Runs the WebMonitor Core Service in-process ("debug" mode) under Xvfb: the modules start, the
# service's "Running..." message box waits; pressing Enter here dismisses it, and the modules stop.
# RUN_DIR (default run/) holds the registry, the Data folder and the log.
set -euo pipefail
cd "$(dirname "$0")/.."
RUN_DIR="$(realpath -m "${RUN_DIR:-run}")"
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

rm -f "$RUN_DIR/display"
xvfb-run -a bash -c 'echo "$DISPLAY $XAUTHORITY" > "$0/display"; exec mono "$0/BeldaTia.WinService.exe" debug' "$RUN_DIR" &
app=$!
for _ in $(seq 50); do [ -s "$RUN_DIR/display" ] && break; sleep 0.2; done
read -r display xauthority < "$RUN_DIR/display"

read -r -p "Service running in debug mode; press Enter to stop it. " _ || true
# The message box has the focus: Return dismisses it, then OnStop runs.
until ! kill -0 "$app" 2>/dev/null; do
    DISPLAY="$display" XAUTHORITY="$xauthority" xdotool key Return 2>/dev/null || true
    sleep 1
done
wait "$app"
bash stubs/FilterEngine/filter-engine.sh "$RUN_DIR" stop
bash stubs/VendorServer/vendor-server.sh "$RUN_DIR" stop
bash stubs/SmtpServer/smtp-server.sh "$RUN_DIR" stop
bash setup/ldap.sh "$RUN_DIR" stop
bash setup/rabbitmq.sh "$RUN_DIR" stop
