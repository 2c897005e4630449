#!/bin/bash
# Builds the program if needed and starts it from its build output folder: bash start.sh
set -e
cd "$(dirname "$0")"
. ./setup.sh
[ -f bin/Debug/net48/kawagarasu.exe ] || dotnet build kawagarasu.csproj -nologo -v q
cd bin/Debug/net48
with_display mono kawagarasu.exe
