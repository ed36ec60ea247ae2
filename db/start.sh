#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1:3307 (data and socket under .run/), creates database Cube2 and its user on the
# first start, then (re)loads db/schema.sql and db/procedures/*.sql. A running server is left alone.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/.run"
DATA="$RUN/mysql"
SOCK="$RUN/mysqld.sock"
PORT=3307
client() { mariadb --socket="$SOCK" -uroot "$@"; }

mkdir -p "$RUN"
if ! mariadb-admin --socket="$SOCK" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$DATA/mysql" ]; then
    mkdir -p "$DATA"
    chown -R mysql:mysql "$DATA" 2>/dev/null || true
    mariadb-install-db --user=mysql --datadir="$DATA" --auth-root-authentication-method=socket >"$RUN/install.log" 2>&1
  fi
  chown mysql:mysql "$RUN" 2>/dev/null || true
  nohup mariadbd --user=mysql --datadir="$DATA" --socket="$SOCK" --port=$PORT --bind-address=127.0.0.1 \
    --pid-file="$RUN/mysqld.pid" --log-error="$RUN/mysqld.err" --skip-name-resolve \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci >/dev/null 2>&1 &
  for i in $(seq 1 60); do
    mariadb-admin --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
  mariadb-admin --socket="$SOCK" -uroot ping >/dev/null || { cat "$RUN/mysqld.err" >&2; exit 1; }
fi

# A changed schema.sql starts the database anew.
SUM="$(sha1sum "$ROOT/db/schema.sql" | cut -d' ' -f1)"
if [ "$(cat "$RUN/schema.sha1" 2>/dev/null)" != "$SUM" ]; then
  client -e "DROP DATABASE IF EXISTS Cube2;"
fi
client <<SQL
CREATE DATABASE IF NOT EXISTS Cube2 CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'solranex'@'127.0.0.1' IDENTIFIED BY 'solranex';
CREATE USER IF NOT EXISTS 'solranex'@'localhost' IDENTIFIED BY 'solranex';
GRANT ALL PRIVILEGES ON Cube2.* TO 'solranex'@'127.0.0.1';
GRANT ALL PRIVILEGES ON Cube2.* TO 'solranex'@'localhost';
GRANT SELECT ON mysql.proc TO 'solranex'@'127.0.0.1';
SQL
client Cube2 < "$ROOT/db/schema.sql"
for f in "$ROOT"/db/procedures/*.sql; do
  client Cube2 < "$f" || { echo "db/start.sh: failed to load $f" >&2; exit 1; }
done
echo "$SUM" > "$RUN/schema.sha1"
echo "MariaDB ready on 127.0.0.1:$PORT, database Cube2"
