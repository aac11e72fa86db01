#!/bin/bash
# The message broker of a run, standing in for MSMQ's queue manager: RabbitMQ (Debian
# rabbitmq-server) on localhost:5672, which Mono's System.Messaging reaches through its RabbitMQ
# provider, with its data and log in <run-folder>/rabbitmq.
#   setup/rabbitmq.sh <run-folder> start|stop   starts or stops the run's broker (start leaves
#                                               it to another run's broker that holds the port)
#   setup/rabbitmq.sh [--reset] <run-folder>    makes the service's data queue in the broker, as
#                                               the installer does (setup.sh calls it); --reset
#                                               empties it
set -euo pipefail

port=5672
queue='private$\GFIWMonMidQueue@data'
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

if [ ! -x /usr/lib/rabbitmq/bin/rabbitmq-server ] || [ ! -e /usr/lib/mono/4.5/Mono.Messaging.RabbitMQ.dll ]; then
    if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq rabbitmq-server libmono-messaging-rabbitmq4.0-cil >/dev/null
fi

mkdir -p "$run"
dir="$(cd "$run" && pwd)/rabbitmq"
export HOME="$dir" RABBITMQ_NODENAME=rabbit@localhost RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 RABBITMQ_NODE_PORT=$port \
    RABBITMQ_MNESIA_BASE="$dir/mnesia" RABBITMQ_LOG_BASE="$dir/log" RABBITMQ_PID_FILE="$dir/rabbitmq.pid" \
    RABBITMQ_ENABLED_PLUGINS_FILE="$dir/enabled_plugins" RABBITMQ_CONFIG_FILES="$dir/conf.d"

answers() {
    (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null
}

case "$command" in
start)
    answers && exit 0
    mkdir -p "$dir"
    /usr/lib/rabbitmq/bin/rabbitmq-server >> "$dir/broker.log" 2>&1 &
    /usr/lib/rabbitmq/bin/rabbitmqctl wait "$dir/rabbitmq.pid" --timeout 60 >/dev/null
    exit 0
    ;;
stop)
    pid="$(cat "$dir/rabbitmq.pid" 2>/dev/null)" || exit 0
    kill "$pid" 2>/dev/null || true
    while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    rm -f "$dir/rabbitmq.pid"
    # Erlang's port mapper, started with the broker, goes when no other node needs it.
    epmd -names 2>/dev/null | grep -q '^name ' || epmd -kill >/dev/null 2>&1 || true
    exit 0
    ;;
esac

# The data queue (not durable, as Mono's provider declares it); without a broker there is none yet.
if ! answers; then
    echo "no message broker on localhost:$port: the data queue is made when one runs (setup/rabbitmq.sh <run> start, then setup.sh)" >&2
    exit 0
fi
timeout 60 csharp -r:RabbitMQ.Client -e "var factory = new RabbitMQ.Client.ConnectionFactory(); factory.Address = \"localhost\";
var connection = factory.CreateConnection(); var model = connection.CreateModel();
model.QueueDeclare(@\"$queue\", false); if (${reset:-0} == 1) model.QueuePurge(@\"$queue\", false);
connection.Close(); System.Environment.Exit(0);"
