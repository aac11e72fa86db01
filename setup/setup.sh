#!/bin/bash
# The installer's part, done for one run folder (the start scripts and the tests use it):
#   setup/setup.sh [--reset] <run-folder>
# The run folder becomes the installation folder the registry's Path names: it links every entry
# of the build output bin/ and holds its own Data, UserPages, WebUI and Agent folders, laid from
# the defaults in setup/ (configuration.db and quarantine.db made with sqlite3 from the shipped
# SQL, the empty Firebird database emptywebmon.fdb made with isql-fb), the registry
# values an installer writes (Mono's file registry in <run-folder>/registry), the log folder and
# env.sh, which exports what every program of the run needs (MONO_IOMAP, MONO_REGISTRY_PATH,
# LD_LIBRARY_PATH, PATH with the netsh stand-in). Running it again keeps the data of the run;
# --reset lays it anew.
set -euo pipefail

reset=
run=
for arg in "$@"; do
    case "$arg" in
    --reset) reset=1 ;;
    *) [ -z "$run" ] || { echo "usage: $0 [--reset] <run-folder>" >&2; exit 2; }; run="$arg" ;;
    esac
done
[ -n "$run" ] || { echo "usage: $0 [--reset] <run-folder>" >&2; exit 2; }

setup="$(cd "$(dirname "$0")" && pwd)"
repo="$(dirname "$setup")"
bin="$repo/bin"
mkdir -p "$run"
run="$(cd "$run" && pwd)"

if ! command -v sqlite3 >/dev/null || ! command -v isql-fb >/dev/null; then
    if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq sqlite3 firebird3.0-server-core libfbclient2 firebird3.0-utils >/dev/null
fi

if [ -n "$reset" ]; then
    rm -rf "$run/registry" "$run/Data" "$run/UserPages" "$run/WebUI" "$run/Agent" "$run/Engines" "$run/vendor" "$run/filter" "$run/mail"
fi

# The application folder: the built assemblies and programs, linked from bin/.
shopt -s nullglob
for file in "$bin"/*; do
    name="$(basename "$file")"
    case "$name" in Data|UserPages) continue ;; esac
    if [ -L "$run/$name" ] || [ ! -e "$run/$name" ]; then
        ln -sfn "$file" "$run/$name"
    fi
done

# The Data folder (the registry's DataPath) and the user pages, each file laid only when absent.
mkdir -p "$run/Data/Alerting" "$run/Data/ExportedReports" "$run/UserPages/EN" "$run/log"
for file in "$setup/Data"/*; do
    [ -e "$run/Data/$(basename "$file")" ] || cp -r "$file" "$run/Data/"
done
for file in "$setup/UserPages/EN"/*; do
    name="$(basename "$file")"
    [ -e "$run/UserPages/EN/$name" ] || cp "$file" "$run/UserPages/EN/"
    [ -e "$run/UserPages/$name" ] || cp "$file" "$run/UserPages/"
done
# The web UI folder with its Web.config (UIStarterModule writes WebServer.config beside it) and
# the template the agent settings .adm file is made from, each laid only when absent.
mkdir -p "$run/WebUI" "$run/Agent"
for file in "$setup/WebUI"/* "$setup/Agent"/*; do
    name="$(basename "$(dirname "$file")")/$(basename "$file")"
    [ -e "$run/$name" ] || cp "$file" "$run/$name"
done
# The folder the vendor servers' stand-in (stubs/VendorServer) serves: the update files
# (vendor/updates), the latest builds list (vendor/Buildscheck) and the telemetry it receives
# (vendor/telemetry); each shipped file is laid only when absent.
mkdir -p "$run/vendor"
cp -rn "$setup/vendor/." "$run/vendor/"
# The WebGrade update it serves (version 2, a full update, newer than the installed version 1 of
# Engines/WebGrade1): the engine's files of setup/packages/WebGrade with its program (the engine
# stand-in) and the assemblies that loads, zipped as the updater reads them, the MD5 of the
# engine's archive in the revision file.
if [ ! -e "$run/vendor/updates/wg/WebGrade_full.zip" ]; then
    python3 - "$setup/packages/WebGrade" "$bin/Engine.exe" "$run/vendor/updates/wg" "$bin/Thrift.dll" "$bin/BeldaTia.ExtensionsController.dll" <<'EOF'
import base64, hashlib, io, os, sys, zipfile
source, program, target = sys.argv[1:4]
libraries = sys.argv[4:]
def archive(files):
    data = io.BytesIO()
    with zipfile.ZipFile(data, "w") as z:
        for name, content in files:
            z.writestr(name, content)
    return data.getvalue()
files = [(os.path.relpath(os.path.join(d, f), source), open(os.path.join(d, f), "rb").read()) for d, _, names in os.walk(source) for f in names]
engine = archive(files + [("CategorizationController.exe", open(program, "rb").read())] + [(os.path.basename(l), open(l, "rb").read()) for l in libraries])
revision = "Version=2\nOldestpatch=0\nMd5=%s\n" % base64.b64encode(hashlib.md5(engine).digest()).decode()
os.makedirs(target, exist_ok=True)
open(os.path.join(target, "WebGrade_current_revision.txt"), "w").write(revision)
open(os.path.join(target, "WebGrade_full.zip"), "wb").write(archive([("WebGrade.zip", engine), ("WebGrade_current_revision.txt", revision)]))
EOF
fi

make_db() {
    if [ ! -e "$1" ]; then
        rm -f "$1.new"
        sqlite3 "$1.new" < "$2"
        mv "$1.new" "$1"
    fi
}
make_db "$run/Data/configuration.db" "$setup/configuration.sql"
make_db "$run/Data/quarantine.db" "$setup/quarantine.sql"

# The empty Firebird database the statistics database is made from (Data\emptywebmon.fdb), made by
# Embedded Firebird keeps its lock files per run, so runs and test runs never wait on each other.
export FIREBIRD_LOCK="$run/firebird"
mkdir -p "$FIREBIRD_LOCK"
# Firebird's isql in embedded mode.
if [ ! -e "$run/Data/emptywebmon.fdb" ]; then
    rm -f "$run/Data/emptywebmon.fdb.new"
    echo "CREATE DATABASE '$run/Data/emptywebmon.fdb.new' USER 'SYSDBA' PASSWORD 'masterkey' DEFAULT CHARACTER SET UTF8;" | isql-fb -q
    mv "$run/Data/emptywebmon.fdb.new" "$run/Data/emptywebmon.fdb"
fi

# The engines' instance folders, as 009's settings name them, each engine with two: the first
# holds the engine at version 1 (the engine stand-in stubs/Engine, bin/Engine.exe, linked under
# the engine's program name beside the assemblies it loads, which Mono looks for in the folder of
# the link, or the filter engines' data files) with its version file, the second is empty
# (version 0) until an update is deployed into it. Files are laid only when absent.
lay_engine() { # <folder> <program or data file>... ; the version file is given as VERSION
    mkdir -p "$run/Engines/${1}1" "$run/Engines/${1}2"
    local folder="$run/Engines/${1}1" file
    shift
    [ -e "$folder/current_revision.txt" ] || printf '%s\r\n' "$VERSION" > "$folder/current_revision.txt"
    for file in "$@"; do
        case "$file" in
        *.exe) ln -sfn "$bin/Engine.exe" "$folder/$file"
               ln -sf "$bin/Thrift.dll" "$bin/BeldaTia.ExtensionsController.dll" "$folder/" ;;
        *) [ -e "$folder/$file" ] || printf '%s\n' "${file%%.*}.example.test" > "$folder/$file" ;;
        esac
    done
}
VERSION=$'[versiononfo]\r\nc1version=1\r\nc2version=0\r\nc3version=0'
lay_engine BitDefender BitDefenderController.exe
lay_engine Kaspersky KasperskyController.exe
VERSION='version=1'
lay_engine Vipre VipreController.exe
lay_engine WebGrade CategorizationController.exe
lay_engine GaldeRel ttfilterrulesdomains.dat ttfilterrulesurls.dat
lay_engine AntiPhishing antiphishing.db

# The directory of users and groups (setup/ldap.sh; the start commands start its server).
bash "$setup/ldap.sh" ${reset:+--reset} "$run"
# The data queue of the message collector in the message broker (setup/rabbitmq.sh; the start
# commands start the broker first).
bash "$setup/rabbitmq.sh" ${reset:+--reset} "$run"

# The registry, in the files of Mono's file registry: a folder per key (names in lower case) with
# the key's values in values.xml.
key() {
    local folder
    folder="$run/registry/LocalMachine/$(printf '%s' "$1" | tr 'A-Z\\' 'a-z/')"
    mkdir -p "$folder"
    printf '%s' "$folder"
}
string() {
    local value
    value="$(printf '%s' "$2" | sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' -e 's/"/\&quot;/g')"
    printf '<value name="%s"\ntype="string">%s</value>\n' "$1" "$value"
}
dword() {
    printf '<value name="%s"\ntype="int">%s</value>\n' "$1" "$2"
}

hash="$(printf '%s' "$run" | md5sum | cut -c1-32)"
{
    echo '<values>'
    string Path "$run/"
    string DataPath "$run/Data"
    string WMonVer net
    string WMonVerExact net
    string ProductVersion 11
    string Build 20170802
    string ID "${hash:0:8}-${hash:8:4}-${hash:12:4}-${hash:16:4}-${hash:20:12}"
    string EcomRedirectorURL ''
    string logdir "$run/log"
    dword debug 1
    echo '</values>'
} > "$(key 'SOFTWARE\LANDETRO\WebMonitor')/values.xml"
{
    echo '<values>'
    string InstallPath "$bin"
    echo '</values>'
} > "$(key 'SOFTWARE\Microsoft\IISExpress\10.0')/values.xml"
key 'SYSTEM\CurrentControlSet\Control\Lsa\MSV1_0' >/dev/null
# Windows' own description of the processor, which the call-home telemetry reports.
{
    echo '<values>'
    string ProcessorNameString "$(grep -m1 'model name' /proc/cpuinfo | cut -d: -f2- | sed 's/^ //' || true)"
    echo '</values>'
} > "$(key 'HARDWARE\DESCRIPTION\System\CentralProcessor\0')/values.xml"
# The updates proxy: the vendor servers' stand-in (stubs/VendorServer), which also answers
# requests for the vendor's own addresses, such as the product status's latest builds list.
{
    echo '<values>'
    string UpdateProxyIP 127.0.0.1
    string UpdateProxyPORT 8095
    echo '</values>'
} > "$(key 'SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)')/values.xml"

{
    echo '# The environment of the run laid by setup/setup.sh; source it before starting a program.'
    echo 'export MONO_IOMAP=all'
    printf 'export FIREBIRD_LOCK=%q\n' "$run/firebird"
    printf 'export MONO_REGISTRY_PATH=%q\n' "$run/registry"
    printf 'export LD_LIBRARY_PATH=%q"${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"\n' "$bin"
    printf 'export PATH=%q:"$PATH"\n' "$repo/stubs/netsh"
    # Mono's System.Messaging through the provider that asks the broker which queues exist.
    echo 'export MONO_MESSAGING_PROVIDER="MessagingProvider.BrokerMessagingProvider, MessagingProvider"'
} > "$run/env.sh"
