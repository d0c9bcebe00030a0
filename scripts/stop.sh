#!/bin/bash
# Stops the site started by start.sh on the given port (default 8080).
DIR="/tmp/valbeto-site-${1:-8080}"
for f in nginx.pid mono.pid; do
  [ -f "$DIR/$f" ] || continue
  pid=$(cat "$DIR/$f")
  rm -f "$DIR/$f"
  [ -n "$pid" ] && kill "$pid" 2>/dev/null || continue
  for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
done
exit 0
