#!/bin/bash
# Starts or stops the vendor servers' stand-in (vendor-server.py) of a run folder laid by
# setup/setup.sh, on localhost:8095 (the auto-update's LicenseUrl and Server settings):
#   stubs/VendorServer/vendor-server.sh <run-folder> start|stop
# It serves <run-folder>/vendor and logs each request to <run-folder>/log/vendor-server.log.
set -euo pipefail
run="$(cd "$1" && pwd)"
pidfile="$run/vendor/server.pid"

case "$2" in
start)
    mkdir -p "$run/vendor" "$run/log"
    python3 "$(dirname "$0")/vendor-server.py" "$run" 8095 >> "$run/log/vendor-server.log" 2>&1 &
    echo $! > "$pidfile"
    ;;
stop)
    if [ -s "$pidfile" ]; then
        kill "$(cat "$pidfile")" 2>/dev/null || true
        rm -f "$pidfile"
    fi
    ;;
esac
