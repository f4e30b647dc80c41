#!/bin/bash
# Stops what scripts/start.sh started: the web server, then the SQL Server stand-in and MariaDB.
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
PIDFILE="$ROOT/run/web.pid"
if [ -f "$PIDFILE" ]; then
    pid=$(cat "$PIDFILE")
    if kill -0 "$pid" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 1 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
    fi
    rm -f "$PIDFILE"
fi
bash "$ROOT/scripts/services.sh" stop
