#!/bin/bash
# Builds everything, starts what the tests need (MariaDB, the SQL Server stand-in, the SMTP sink) and runs the tests.
set -e
cd "$(dirname "$0")/.."
dotnet build Dorledex.sln -v q -clp:NoSummary
bash scripts/services.sh start
trap 'bash scripts/services.sh stop' EXIT
# the WinForms tests need a display: Xvfb. A run that Mono's test host aborts (it crashes now and
# then under load) is made once more, on a fresh database; failing tests are not.
for try in 1 2; do
    set +e
    xvfb-run -a dotnet test tests/Tests.csproj --no-build 2>&1 | tee run/test.log
    rc=${PIPESTATUS[0]}
    set -e
    grep -qiE "test run (was )?aborted" run/test.log && [ $try = 1 ] || exit $rc
    echo "the test host was aborted: once more" >&2
    bash scripts/services.sh start
done
