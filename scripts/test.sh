#!/bin/bash
# Installs what the build and the tests need, builds BeldaTia.sln and runs every test project
# under tests/ with Mono through xunit.runner.console. Exits non-zero when anything fails.
set -euo pipefail
cd "$(dirname "$0")/.."

if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
packages="mono-complete publicsuffix sqlite3 xvfb xdotool slapd ldap-utils firebird3.0-server-core libfbclient2 firebird3.0-utils python3-aiosmtpd xdelta3 rabbitmq-server libmono-messaging-rabbitmq4.0-cil"
if ! dpkg -s $packages >/dev/null 2>&1; then
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $packages >/dev/null
fi

dotnet build BeldaTia.sln -nologo -v q -clp:ErrorsOnly

runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$PWD/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

# The message broker (localhost:5672) that the message collector's queue lives in, for all the
# test assemblies; the setup of each makes the queue anew.
broker="$(mktemp -d)"
bash setup/rabbitmq.sh "$broker" start
trap 'bash setup/rabbitmq.sh "$broker" stop; rm -rf "$broker"' EXIT

# Each test assembly gets its own run folder: tests that need the installer's part lay it there
# with setup/setup.sh (the parent folder of MONO_REGISTRY_PATH).
status=0
for project in tests/*/*.Tests.csproj; do
    name="$(basename "$project" .csproj)"
    # A run with no results after 10 minutes is hung (seen now and then under Mono, with a thread
    # spinning): it is stopped and run once more.
    for attempt in 1 2; do
    run="$(mktemp -d)"
    # TMPDIR: the run's named pipes (Mono: <temp>/CoreFxPipe_<name>) stay apart from a running service's.
    # Embedded Firebird can hang the process while it detaches at exit, after the results are
    # written: a run still alive 30 s after its results file appeared is stopped and judged by it.
    MONO_REGISTRY_PATH="$run/registry" FIREBIRD_LOCK="$run/firebird" TMPDIR="$run" \
        mono "$runner" "$(dirname "$project")/bin/$name.dll" -noshadow -parallel none -xml "$run/results.xml" &
    pid=$!
    waited=0
    elapsed=0
    while kill -0 $pid 2>/dev/null && [ $waited -lt 30 ] && [ $elapsed -lt 600 ]; do
        sleep 1
        elapsed=$((elapsed + 1))
        [ -s "$run/results.xml" ] && waited=$((waited + 1))
    done
    hung=0
    if kill -0 $pid 2>/dev/null; then
        kill -9 $pid
        wait $pid 2>/dev/null || true
        code=1
        if [ -s "$run/results.xml" ]; then
            grep -qE '(failed|errors)="[1-9]' "$run/results.xml" || code=0
            echo "   $name: stopped after its results were written (hung on exit)"
        else
            hung=1
            echo "   $name: stopped with no results after 10 minutes (hung), attempt $attempt"
        fi
    else
        code=0
        wait $pid || code=$?
    fi
    pkill -f "$run/" 2>/dev/null || true
    rm -rf "$run"
    [ $hung = 1 ] || break
    done
    [ $code = 0 ] || status=1
done
exit $status
