#!/bin/bash
# The directory of a run, standing in for Active Directory: OpenLDAP's slapd (Debian slapd) with
# its configuration and data in <run-folder>/ldap, laid from setup/ldap (schema and entries), and
# listening on localhost:10389, the server that the appSetting DirectoryPath of the service's
# configuration (008_BeldaTiaWinService/App.config) names.
#   setup/ldap.sh [--reset] <run-folder>    lays the directory when absent (setup.sh calls it);
#                                           --reset stops the run's server and lays it anew
#   setup/ldap.sh <run-folder> start|stop   starts (again) or stops the run's directory server
set -euo pipefail

port=10389
reset=
run=
command=
for arg in "$@"; do
    case "$arg" in
    --reset) reset=1 ;;
    start|stop) command="$arg" ;;
    *) [ -z "$run" ] || { echo "usage: $0 [--reset] <run-folder> [start|stop]" >&2; exit 2; }; run="$arg" ;;
    esac
done
[ -n "$run" ] || { echo "usage: $0 [--reset] <run-folder> [start|stop]" >&2; exit 2; }

setup="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$run"
dir="$(cd "$run" && pwd)/ldap"

if [ ! -x /usr/sbin/slapd ] || ! command -v ldapsearch >/dev/null; then
    if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq slapd ldap-utils >/dev/null
fi

# Stops the server this run folder started, if it still runs.
stop() {
    local pid
    pid="$(cat "$dir/slapd.pid" 2>/dev/null)" || return 0
    [ "$(cat "/proc/$pid/comm" 2>/dev/null)" = slapd ] || return 0
    kill "$pid"
    while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
}

case "$command" in
start)
    stop
    /usr/sbin/slapd -f "$dir/slapd.conf" -h "ldap://localhost:$port/" ||
        { echo "slapd did not start: is localhost:$port taken (by another run's directory)?" >&2; exit 1; }
    for _ in $(seq 50); do
        ldapsearch -x -LLL -H "ldap://localhost:$port/" -s base -b "" 1.1 >/dev/null 2>&1 && break
        sleep 0.1
    done
    exit 0
    ;;
stop)
    stop
    exit 0
    ;;
esac

if [ -n "$reset" ]; then
    stop
    rm -rf "$dir"
fi

if [ ! -e "$dir/slapd.conf" ]; then
    rm -rf "$dir/data"
    mkdir -p "$dir/data"
    cat > "$dir/slapd.conf.new" <<EOF
# The directory of this run, written by setup/ldap.sh.
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include "$setup/ldap/ad.schema"
pidfile "$dir/slapd.pid"
argsfile "$dir/slapd.args"
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix "dc=corp,dc=example"
directory "$dir/data"
EOF
    /usr/sbin/slapadd -q -f "$dir/slapd.conf.new" -l "$setup/ldap/directory.ldif"
    mv "$dir/slapd.conf.new" "$dir/slapd.conf"
fi
