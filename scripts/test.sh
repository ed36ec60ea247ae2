#!/usr/bin/env bash
# The test command: installs what is missing, starts the database, builds and runs the tests.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
bash "$ROOT/scripts/setup.sh"
bash "$ROOT/db/start.sh"
dotnet test "$ROOT/tests/SOLRANEX.Tests/SOLRANEX.Tests.csproj" "$@"
