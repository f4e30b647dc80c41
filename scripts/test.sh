#!/bin/bash
# Builds everything, starts what the tests need and runs the tests.
set -e
cd "$(dirname "$0")/.."
dotnet build Dorledex.sln -v q -clp:NoSummary
# the WinForms tests need a display: Xvfb
xvfb-run -a dotnet test tests/Tests.csproj --no-build
