#!/bin/bash
# Starts the program: readies the database, builds, then opens the standby log, or with START END
# the hourly wait chart of that span. Without a DISPLAY it runs inside Xvfb.
# Usage: bash start.sh ["2026-12-10 08:00" "2026-12-11 08:00"]
set -e
cd "$(dirname "$0")"
bash src/Database/setup.sh
dotnet build src/Garretor.Dispenser.csproj
program=src/bin/Debug/net48/Garretor.Dispenser.exe
if [ -n "$DISPLAY" ]; then exec mono "$program" "$@"; fi
exec xvfb-run -a mono "$program" "$@"
