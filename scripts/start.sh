#!/bin/bash
# Starts the portal on this machine: MariaDB and the SQL Server stand-in (scripts/services.sh), then
# the web server (stubs/WebServer, standing in for xsp4) serving web/ on http://127.0.0.1:8080 in the background (pid in run/web.pid, log in run/web.log).
# Build first (dotnet build Dorledex.sln); stop with scripts/stop.sh.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/run"
[ -f "$ROOT/web/bin/Dorledex.dll" ] || { echo "web/bin/Dorledex.dll is missing: run dotnet build Dorledex.sln first" >&2; exit 1; }
bash "$ROOT/scripts/services.sh" start
if [ -f "$RUN/web.pid" ] && kill -0 "$(cat "$RUN/web.pid")" 2>/dev/null; then
    echo "the web server already runs (pid $(cat "$RUN/web.pid"))"; exit 0
fi
# the server runs in web/, so the relative paths of web.config (WebFolder, IISLogAbsPath) point into it.
cd "$ROOT/web"
nohup mono "$ROOT/stubs/WebServer/bin/WebServer.exe" --address 127.0.0.1 --port 8080 --root "$ROOT/web" > "$RUN/web.log" 2>&1 &
echo $! > "$RUN/web.pid"
for i in $(seq 1 150); do
    (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null && { echo "portal on http://127.0.0.1:8080/ (sign in as admin)"; exit 0; }
    sleep 0.2
done
echo "the web server did not start, see $RUN/web.log" >&2
exit 1
