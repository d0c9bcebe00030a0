#!/bin/bash
# Installs the Debian packages the site needs, when any is missing.
set -e
PKGS="mono-devel mono-fastcgi-server4 libgdiplus nginx-light libjs-jquery libjs-jquery-ui"
missing=""
for p in $PKGS; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
[ -z "$missing" ] && exit 0
echo "installing:$missing"
apt-get update -q
DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
