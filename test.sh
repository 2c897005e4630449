#!/bin/bash
# Installs what is missing (Debian packages), builds the program and its tests, and runs all tests
# under Xvfb when there is no display. Run from anywhere: bash test.sh
set -e -o pipefail
cd "$(dirname "$0")"
. ./setup.sh
dotnet build tests/Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export HOME="$(mktemp -d)"
cd tests/bin/Debug/net48
with_display mono "$runner" Tests.exe -noshadow | tee "$HOME/xunit.log"
# The closing line in the plain form: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/echo "$((\1-\2-\3-\4)) passed, $((\2+\3)) failed, \4 skipped"/p' "$HOME/xunit.log" | tail -1 | bash
