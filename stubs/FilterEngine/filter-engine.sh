#!/bin/bash
# Starts or stops the filter engine stand-in of a run folder laid by setup/setup.sh:
#   stubs/FilterEngine/filter-engine.sh <run-folder> start|stop
# It runs in <run-folder>/filter (its record and evaluation start stay there) and logs to
# <run-folder>/log/filter-engine.log.
set -euo pipefail
run="$(cd "$1" && pwd)"
pidfile="$run/filter/engine.pid"

case "$2" in
start)
    mkdir -p "$run/filter" "$run/log"
    (cd "$run/filter" && exec mono "$run/FilterEngine.exe" >> "$run/log/filter-engine.log" 2>&1) &
    echo $! > "$pidfile"
    ;;
stop)
    if [ -s "$pidfile" ]; then
        kill "$(cat "$pidfile")" 2>/dev/null || true
        rm -f "$pidfile"
    fi
    ;;
esac
