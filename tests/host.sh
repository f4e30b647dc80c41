#!/bin/bash
# The test host: a copy of web/ in DIR whose web.config adds the tests-only
# TestLicenceModule (tests/TestLicence) and the customization ZakazkyBO, served by the web server stand-in (stubs/WebServer) on 127.0.0.1:PORT in the foreground.
# Usage: tests/host.sh [PORT [DIR]]   (defaults 8081 and a new folder under /tmp; MariaDB and the
# stand-in must run: scripts/services.sh start). The web tests start it the same way.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
PORT="${1:-8081}"
DIR="${2:-$(mktemp -d /tmp/crm-site.XXXXXX)}"
MODULE="$ROOT/tests/TestLicence/bin/TestLicence.dll"
[ -f "$MODULE" ] || { echo "$MODULE is missing: run dotnet build Dorledex.sln first" >&2; exit 1; }
mkdir -p "$DIR"
cp -r "$ROOT/web/." "$DIR/"
rm -rf "$DIR/obj" "$DIR"/IISLogs/*.log
cp "$MODULE" "$DIR/bin/"
sed -i 's|\(<add name="SignIn" [^>]*/>\)|\1\n      <add name="TestLicence" type="Tests.TestLicenceModule, TestLicence" />|' "$DIR/web.config"
grep -q TestLicenceModule "$DIR/web.config"
# the customization that shows a business opportunity's contract fields (its "Zakázka" tab)
sed -i 's|<add key="CustomizationLevel2" value="" />|<add key="CustomizationLevel2" value="ZakazkyBO" />|' "$DIR/web.config"
grep -q '"ZakazkyBO"' "$DIR/web.config"
echo "test host: $DIR on http://127.0.0.1:$PORT/" >&2
cd "$DIR"
exec mono "$ROOT/stubs/WebServer/bin/WebServer.exe" --address 127.0.0.1 --port "$PORT" --root "$DIR"
