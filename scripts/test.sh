#!/bin/bash
# Installs what the build and the tests need, builds BeldaTia.sln and runs every test project
# under tests/ with Mono through xunit.runner.console. Exits non-zero when anything fails.
set -euo pipefail
cd "$(dirname "$0")/.."

if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
packages="mono-complete publicsuffix sqlite3 xvfb xdotool"
if ! dpkg -s $packages >/dev/null 2>&1; then
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $packages >/dev/null
fi

dotnet build BeldaTia.sln -nologo -v q -clp:ErrorsOnly

runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$PWD/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

# Each test assembly gets its own run folder: tests that need the installer's part lay it there
# with setup/setup.sh (the parent folder of MONO_REGISTRY_PATH).
status=0
for project in tests/*/*.Tests.csproj; do
    name="$(basename "$project" .csproj)"
    run="$(mktemp -d)"
    MONO_REGISTRY_PATH="$run/registry" mono "$runner" "$(dirname "$project")/bin/$name.dll" -noshadow -parallel none || status=1
    rm -rf "$run"
done
exit $status
