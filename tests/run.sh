#!/usr/bin/env bash
# Runs the tests: starts a throwaway MariaDB with db/schema.sql loaded, an ODBC DSN for it and
# Xvfb, hands their settings to the tests, then stops both.
set -euo pipefail
cd "$(dirname "$0")/.."
tmp=$(mktemp -d)
port=${RENMENEX_PORT:-33071}
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true; wait; rm -rf "$tmp"' EXIT

mariadb-install-db --no-defaults --user=root --datadir="$tmp/data" > "$tmp/install.log"
mariadbd --no-defaults --user=root --datadir="$tmp/data" --socket="$tmp/sock" --pid-file="$tmp/pid" \
  --bind-address=127.0.0.1 --port="$port" --lower-case-table-names=1 --skip-name-resolve > "$tmp/mariadb.log" 2>&1 &
pids+=($!)
for i in $(seq 60); do mariadb-admin --socket="$tmp/sock" ping > /dev/null 2>&1 && break; sleep 1; done
mariadb --socket="$tmp/sock" -e "CREATE DATABASE renmenex;
  CREATE USER 'renmenex'@'%' IDENTIFIED BY 'renmenex';
  GRANT ALL ON renmenex.* TO 'renmenex'@'%';"
mariadb --socket="$tmp/sock" renmenex < db/schema.sql

cat > "$tmp/odbc.ini" <<INI
[renmenex]
Driver=MariaDB Unicode
Server=127.0.0.1
Port=$port
Database=renmenex
User=renmenex
Password=renmenex
INI
export ODBCINI="$tmp/odbc.ini"
export RENMENEX_DSN="DSN=renmenex"
export RENMENEX_DAT="Database=renmenex;Server=127.0.0.1;Port=$port;Uid=renmenex;Pwd=renmenex;SslMode=Disabled"

Xvfb -displayfd 5 -screen 0 1024x768x24 5> "$tmp/display" 2> "$tmp/xvfb.log" &
pids+=($!)
for i in $(seq 30); do [ -s "$tmp/display" ] && break; sleep 1; done
export DISPLAY=":$(cat "$tmp/display")"

dotnet test tests/RenmeNex.Tests.csproj "$@"
