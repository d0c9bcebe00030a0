#!/bin/bash
# Starts the site: fastcgi-mono-server4 on port+1000 and nginx on port, both on loopback.
# Usage: bash scripts/start.sh [webroot] [port]   (defaults: src/Web, 8080)
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
WEB="$(cd "${1:-$ROOT/src/Web}" && pwd)"
PORT="${2:-8080}"
FCGI=$((PORT + 1000))
DIR="/tmp/valbeto-site-$PORT"

bash "$ROOT/scripts/stop.sh" "$PORT"
mkdir -p "$DIR"
cat > "$DIR/nginx.conf" <<CONF
worker_processes 1;
pid $DIR/nginx.pid;
error_log $DIR/error.log;
events { worker_connections 256; }
http {
  access_log off;
  include /etc/nginx/mime.types;
  client_body_temp_path $DIR/body;
  fastcgi_temp_path $DIR/fastcgi;
  proxy_temp_path $DIR/proxy;
  scgi_temp_path $DIR/scgi;
  uwsgi_temp_path $DIR/uwsgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$PORT;
    root $WEB;
    index default.aspx;
    if (-d \$request_filename) { rewrite [^/]\$ \$uri/ permanent; }
    # as ASP.NET does, the data and the binaries are never served
    location ~ ^/(App_Data|bin)(/|\$) { return 404; }
    # Debian's jQuery and jQuery UI, and the stand-in of Valbeto.Glow's client script
    location /javascript/ { alias /usr/share/javascript/; }
    location = /glow/glow.js { alias $ROOT/stubs/Valbeto.Glow/glow.js; }
    location / {
      try_files \${uri}default.aspx \$uri @mono;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
    location @mono {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
CONF

export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/:"$WEB"/ /socket=tcp:127.0.0.1:$FCGI \
  > "$DIR/mono.log" 2>&1 < /dev/null &
echo $! > "$DIR/mono.pid"
nginx -p "$DIR" -c "$DIR/nginx.conf" -e "$DIR/error.log"

URL="http://127.0.0.1:$PORT/"
for i in $(seq 60); do
  code=$(curl -s -o /dev/null -m 60 -w '%{http_code}' "$URL" || true)
  case "$code" in 000|502|504) sleep 1 ;; *) echo "$URL"; exit 0 ;; esac
done
echo "site did not answer at $URL (see $DIR/mono.log, $DIR/error.log)" >&2
exit 1
