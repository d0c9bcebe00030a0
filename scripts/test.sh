#!/bin/bash
# Builds the site, starts a copy of src/Web on port 8090 (TEST_PORT), runs the tests against it, stops it.
cd "$(dirname "$0")/.." || exit 1
PORT="${TEST_PORT:-8090}"
dotnet build src/Valbeto.Evolution.csproj || exit 1
WEB="$(mktemp -d)"
cp -r src/Web/. "$WEB/"
trap 'bash scripts/stop.sh $PORT; rm -rf "$WEB"' EXIT
bash scripts/start.sh "$WEB" "$PORT" || exit 1
SITE_URL=http://127.0.0.1:$PORT/ SITE_ROOT="$WEB" dotnet test tests/Valbeto.Evolution.Tests.csproj
