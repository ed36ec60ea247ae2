#!/usr/bin/env bash
# Installs the Debian packages the build, the host and the tests need, when missing.
set -e
need=()
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
command -v mariadbd >/dev/null 2>&1 || need+=(mariadb-server)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
if [ ${#need[@]} -gt 0 ]; then
  SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends "${need[@]}"
fi
