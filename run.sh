#!/usr/bin/env bash
# Запуск страницы: PostgreSQL, база program, сборка, fastcgi-mono-server4 за nginx на 127.0.0.1:8080
set -e
cd "$(dirname "$0")"

# PostgreSQL кластера Debian; psql - от пользователя postgres
pg_ctlcluster "$(ls /etc/postgresql | sort -n | tail -1)" main start 2>/dev/null || true
pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
[ -n "$(pg -c "SELECT 1 FROM pg_roles WHERE rolname = 'program'")" ] || pg -c "CREATE ROLE program LOGIN PASSWORD 'program'"
if [ -z "$(pg -c "SELECT 1 FROM pg_database WHERE datname = 'program'")" ]; then
    pg -c "CREATE DATABASE program OWNER program"
    PGPASSWORD=program psql -h localhost -U program -d program -v ON_ERROR_STOP=1 -q -f src/App_Data/schema.sql
fi

dotnet build src/Program.csproj -nologo -v q

mkdir -p .run
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/mono.log 2>&1 &
echo $! > .run/mono.pid
nginx -p "$PWD/" -c nginx.conf
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx && break
    sleep 1
done
echo "http://127.0.0.1:8080/Default.aspx?usverr=..."
