#!/usr/bin/env bash
# Builds, starts the site on its own ports with a new database, runs the tests over HTTP, and
# stops what it started. Ports are settings as in start.sh (defaults differ from start.sh's).
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
export SITE_PORT=${SITE_PORT:-18080} FCGI_PORT=${FCGI_PORT:-19081} TDS_PORT=${TDS_PORT:-24330} PG_PORT=${PG_PORT:-54331}
export RUN_DIR=${RUN_DIR:-$(mktemp -d /tmp/n25school-test.XXXXXX)}
trap '"$ROOT/start.sh" stop; rm -rf "$RUN_DIR"' EXIT
"$ROOT/start.sh"
N25_URL="http://127.0.0.1:$SITE_PORT/" N25_COOKIE_KEY=$(cat "$RUN_DIR/cookie.key") dotnet test "$ROOT/tests/N25School.Tests.csproj" --logger "console;verbosity=normal"
