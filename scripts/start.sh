#!/usr/bin/env bash
# The start command: installs what is missing, starts the database, builds, then runs the host in the foreground.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
bash "$ROOT/scripts/setup.sh"
bash "$ROOT/db/start.sh"
dotnet build "$ROOT/SOLRANEX.csproj" -c Release -o "$ROOT/.run/host"
exec mono "$ROOT/.run/host/SOLRANEX.exe"
