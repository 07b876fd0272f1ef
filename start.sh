#!/usr/bin/env bash
# Starts N25 School for a user: a private PostgreSQL 15 cluster, the SQL Server stand-in
# (stubs/TdsServer), Mono's fastcgi host and nginx, all on 127.0.0.1. Schema and first data are
# loaded on the first start. `./start.sh stop` ends what it started.
# Settings (environment): SITE_PORT, FCGI_PORT, TDS_PORT, PG_PORT, RUN_DIR.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE_PORT=${SITE_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9081}
TDS_PORT=${TDS_PORT:-14330}
PG_PORT=${PG_PORT:-54330}
RUN_DIR=${RUN_DIR:-/tmp/n25school-$SITE_PORT}
PG_BIN=/usr/lib/postgresql/15/bin
PG_DATA=$RUN_DIR/pg
as_postgres() { runuser -u postgres -- "$@"; }

stop() {
    [ -f "$RUN_DIR/nginx.pid" ] && nginx -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf" -s stop 2>/dev/null || true
    for name in fastcgi tds; do
        if [ -f "$RUN_DIR/$name.pid" ]; then
            kill "$(cat "$RUN_DIR/$name.pid")" 2>/dev/null || true
            rm -f "$RUN_DIR/$name.pid"
        fi
    done
    [ -f "$PG_DATA/postmaster.pid" ] && as_postgres "$PG_BIN/pg_ctl" -D "$PG_DATA" -m fast stop >/dev/null || true
}

if [ "${1:-}" = stop ]; then
    stop
    exit 0
fi

mkdir -p "$RUN_DIR"
chmod 755 "$RUN_DIR"
dotnet build "$ROOT/N25School.csproj" -c Release -v q -nologo >/dev/null
dotnet build "$ROOT/stubs/TdsServer/TdsServer.csproj" -c Release -v q -nologo >/dev/null

# PostgreSQL: a private cluster, run as postgres since the server refuses root.
if [ ! -f "$PG_DATA/PG_VERSION" ]; then
    mkdir -p "$PG_DATA"
    chown postgres "$PG_DATA"
    as_postgres "$PG_BIN/initdb" -D "$PG_DATA" -A trust -U postgres -E UTF8 >/dev/null
fi
as_postgres "$PG_BIN/pg_ctl" -D "$PG_DATA" -l "$PG_DATA/server.log" -w \
    -o "-p $PG_PORT -k \"\" -c listen_addresses=127.0.0.1" start >/dev/null
PG_CONN="Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=n25school"
TDS="dotnet $ROOT/stubs/TdsServer/bin/Release/net10.0/TdsServer.dll"
if ! as_postgres psql -h 127.0.0.1 -p "$PG_PORT" -lqt | cut -d'|' -f1 | grep -qw n25school; then
    as_postgres "$PG_BIN/createdb" -h 127.0.0.1 -p "$PG_PORT" n25school
    $TDS --pg "$PG_CONN" --schema "$ROOT/db/schema.sql" --load "$ROOT/db/schema.sql" --load "$ROOT/db/data.sql"
fi

# The SQL Server stand-in.
$TDS --port "$TDS_PORT" --pg "$PG_CONN" --schema "$ROOT/db/schema.sql" >"$RUN_DIR/tds.log" 2>&1 &
echo $! >"$RUN_DIR/tds.pid"

# The site's connection strings, pointed at the stand-in's port, and the key that signs the
# login cookies (Cyvinia.GetUser), made once per RUN_DIR.
CONN="Data Source=127.0.0.1,$TDS_PORT;Initial Catalog=N25School;User ID=n25;Password=n25"
[ -f "$RUN_DIR/cookie.key" ] || od -An -tx1 -N32 /dev/urandom | tr -d ' \n' >"$RUN_DIR/cookie.key"
cat >"$ROOT/site/connection.config" <<XML
<appSettings>
  <add key="connStr[N25175_School]" value="$CONN"/>
  <add key="connStr[SOLLAZO_School]" value="$CONN"/>
  <add key="CookieKey" value="$(cat "$RUN_DIR/cookie.key")"/>
</appSettings>
XML

# Mono's fastcgi host behind nginx.
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT/site" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    /logfile="$RUN_DIR/fastcgi.log" >"$RUN_DIR/fastcgi.out" 2>&1 &
echo $! >"$RUN_DIR/fastcgi.pid"
mkdir -p "$RUN_DIR/logs"
cat >"$RUN_DIR/nginx.conf" <<CONF
user $(id -un);
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/logs/error.log;
events { worker_connections 256; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $RUN_DIR/body;
    fastcgi_temp_path $RUN_DIR/fastcgi_temp;
    proxy_temp_path $RUN_DIR/proxy;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $ROOT/site;
        location /javascript/ { alias /usr/share/javascript/; }
        location /jalert/ { alias $ROOT/stubs/jalert/; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
nginx -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf"

# Wait until the site answers (Mono compiles the pages on first use).
for i in $(seq 1 120); do
    if curl -sf -o /dev/null "http://127.0.0.1:$SITE_PORT/index_login.aspx"; then
        echo "N25 School is running: http://127.0.0.1:$SITE_PORT/index_login.aspx"
        exit 0
    fi
    sleep 1
done
echo "the site did not answer; see $RUN_DIR" >&2
exit 1
