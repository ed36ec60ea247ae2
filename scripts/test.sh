#!/usr/bin/env bash
# The test command: installs what is missing, starts the database, builds and runs the tests.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
bash "$ROOT/scripts/setup.sh"
bash "$ROOT/db/start.sh"
# A test that hangs for ten minutes ends the run, which then names it, instead of holding it until CI gives up.
dotnet test "$ROOT/tests/SOLRANEX.Tests/SOLRANEX.Tests.csproj" --blame-hang --blame-hang-timeout 10m --blame-hang-dump-type none "$@"
