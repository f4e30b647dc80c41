#!/bin/bash
# Builds everything, starts what the tests need (MariaDB and the SQL Server stand-in) and runs the tests.
set -e
cd "$(dirname "$0")/.."
dotnet build Dorledex.sln -v q -clp:NoSummary
bash scripts/services.sh start
trap 'bash scripts/services.sh stop' EXIT
# the WinForms tests need a display: Xvfb
xvfb-run -a dotnet test tests/Tests.csproj --no-build
