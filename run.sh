#!/bin/bash
# Installs what is missing, starts PostgreSQL with the bookstore database, builds, then
# `run.sh test` runs the tests and `run.sh serve` serves the site at http://127.0.0.1:8080/ until stopped.
set -e
cd "$(dirname "$0")"
dpkg -s mono-complete mono-fastcgi-server4 nginx-light postgresql >/dev/null 2>&1 ||
  { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light postgresql; }
for i in $(seq 30); do # a server still going down or coming up may not answer yet
  pg_isready -q && break
  pg_ctlcluster 15 main start || true
  sleep 1
done
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'bookstore'\"" | grep -q 1; then
  su postgres -c "psql -c \"CREATE ROLE bookstore LOGIN PASSWORD 'bookstore'\" -c 'CREATE DATABASE bookstore OWNER bookstore'"
  PGPASSWORD=bookstore psql -h localhost -U bookstore -d bookstore -v ON_ERROR_STOP=1 -f src/Data/bookstore.sql
fi
case "$1" in
  test) dotnet test tests ;;
  serve)
    dotnet build src
    fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:9000 &
    trap 'kill $!' EXIT
    nginx -p "$PWD" -c "$PWD/nginx.conf" ;;
  *) echo "usage: $0 test|serve" >&2; exit 2 ;;
esac
