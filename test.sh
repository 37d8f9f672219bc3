#!/usr/bin/env bash
# Тесты: свежая база из схемы и tests/seed.sql, сайт как в run.sh, dotnet test tests; затем останавливает то, что запустил
set -e
cd "$(dirname "$0")"

ver=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$ver" main status > /dev/null 2>&1 && pg_up=1 || pg_up=
stop() {
    if [ -f .run/nginx.pid ]; then nginx -p "$PWD/" -c nginx.conf -s quit; fi
    if [ -f .run/mono.pid ]; then kill "$(cat .run/mono.pid)" 2>/dev/null || true; rm -f .run/mono.pid; fi
}
cleanup() {
    stop
    if [ -z "$pg_up" ]; then pg_ctlcluster "$ver" main stop; fi
}
stop
trap cleanup EXIT

pg_ctlcluster "$ver" main start 2>/dev/null || true
runuser -u postgres -- psql -q -c "DROP DATABASE IF EXISTS program WITH (FORCE)"
./run.sh
PGPASSWORD=program psql -h localhost -U program -d program -v ON_ERROR_STOP=1 -q -f tests/seed.sql
dotnet test tests
