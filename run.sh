#!/bin/bash
# The SMS programs: ./run.sh build | start | smsform | stop | test
#   start  builds, starts PostgreSQL (data in .run/pg, port 5433; db/*.sql loaded into a new database),
#          the SQL Server stand-in (stubs/SqlServer, port 1433), the SMS web services stand-in
#          (stubs/SmsServices, port 8091), the CTI server and SMS gateway stand-ins and the web
#          programs on http://127.0.0.1:8080/ (nginx + fastcgi-mono-server4)
#   smsform  builds and starts the SMS form (Windows Forms, under Xvfb when there is no display)
#          with its stand-ins (as start does): the CTI server (stubs/CtiServer, port 9100) and the
#          SMS gateway (stubs/SmsGateway, port 8092)
#   stop   stops what start started
#   test   builds, starts, and runs the tests (xunit console runner under Mono)
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PORT=8080
mkdir -p "$RUN"

FORM=src/BrasaTecWinUi.CarTel
PGBIN=/usr/lib/postgresql/15/bin
PG="Host=127.0.0.1;Port=5433;Username=postgres"

# daemon NAME COMMAND...: runs COMMAND in the background unless NAME runs; its output goes to .run/NAME.log
daemon() {
  local name=$1; shift
  if [ -f "$RUN/$name.pid" ] && kill -0 "$(cat "$RUN/$name.pid")" 2>/dev/null; then return; fi
  "$@" >> "$RUN/$name.log" 2>&1 &
  echo $! > "$RUN/$name.pid"
}

# PostgreSQL refuses to run as root: run it as the postgres user then.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

build() {
  dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o "$RUN/sqlserver"
  dotnet build stubs/SmsServices/SmsServices.csproj -nologo -v q -o "$RUN/smsservices"
  dotnet build stubs/CtiServer/CtiServer.csproj -nologo -v q -o "$RUN/ctiserver"
  dotnet build stubs/SmsGateway/SmsGateway.csproj -nologo -v q -o "$RUN/smsgateway"
  dotnet build $FORM/BrasaTecWinUi.CarTel.csproj -nologo -v q
  dotnet build src/SMS.Web.csproj -nologo -v q
  mkdir -p web/messaging/bin
  cp web/bin/*.dll web/messaging/bin/
}

start_db() {
  if [ ! -f "$RUN/pg/PG_VERSION" ]; then
    mkdir -p "$RUN/pg"
    [ "$(id -u)" = 0 ] && chown postgres "$RUN/pg"
    as_pg $PGBIN/initdb -D "$RUN/pg" -A trust -U postgres >/dev/null
  fi
  if ! as_pg $PGBIN/pg_ctl -D "$RUN/pg" status >/dev/null; then
    as_pg $PGBIN/pg_ctl -D "$RUN/pg" -l "$RUN/pg/log" -w \
      -o "-p 5433 -k $RUN/pg -c listen_addresses=127.0.0.1" start >/dev/null
  fi
  for db in school student course messaging; do
    if [ -z "$(psql -h 127.0.0.1 -p 5433 -U postgres -tAc "select 1 from pg_database where datname='$db'")" ]; then
      psql -h 127.0.0.1 -p 5433 -U postgres -qc "create database $db" >/dev/null
      psql -h 127.0.0.1 -p 5433 -U postgres -d $db -q -v ON_ERROR_STOP=1 -f db/$db.sql >/dev/null
    fi
  done
  daemon sqlserver dotnet "$RUN/sqlserver/SqlServer.dll" 1433 "$PG"
}

start_services() {
  daemon smsservices dotnet "$RUN/smsservices/SmsServices.dll" http://127.0.0.1:8091/
  daemon ctiserver dotnet "$RUN/ctiserver/CtiServer.dll" 9100 stubs/CtiServer/ContactBook.xml "$RUN/cti049.log"
  daemon smsgateway dotnet "$RUN/smsgateway/SmsGateway.dll" http://127.0.0.1:8092/ YOUR_SMS_USER YOUR_SMS_PASSWORD_MD5
}

start_web() {
  if [ -f "$RUN/fastcgi.pid" ] && kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null; then return; fi
  mkdir -p "$RUN/nginx"
  cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 256; }
http {
  access_log $RUN/nginx/access.log;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/web;
    location / {
      fastcgi_pass 127.0.0.1:9001;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
  nginx -c "$RUN/nginx.conf"
  (cd "$RUN" && exec fastcgi-mono-server4 /applications=/:$ROOT/web/,/messaging/:$ROOT/web/messaging/ \
    /socket=tcp:127.0.0.1:9001 > "$RUN/fastcgi.log" 2>&1) &
  echo $! > "$RUN/fastcgi.pid"
  for i in $(seq 1 60); do
    curl -sf -o /dev/null -m 60 "http://127.0.0.1:$PORT/Login/UserLogin" && break
    sleep 1
  done
}

stop() {
  [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
  [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
  for d in sqlserver smsservices ctiserver smsgateway; do
    [ -f "$RUN/$d.pid" ] && kill "$(cat "$RUN/$d.pid")" 2>/dev/null || true
  done
  rm -f "$RUN"/*.pid
  [ -f "$RUN/pg/PG_VERSION" ] && as_pg $PGBIN/pg_ctl -D "$RUN/pg" -m fast stop >/dev/null 2>&1 || true
}

start() {
  build
  start_db
  start_services
  start_web
  echo "School management (MVC):  http://127.0.0.1:$PORT/Login/UserLogin"
  echo "Course management:        http://127.0.0.1:$PORT/course/Default.aspx"
  echo "SMS messaging:            http://127.0.0.1:$PORT/messaging/Default.aspx?smsuserid=admin"
}

smsform() {
  build
  start_services
  cd "$FORM/bin/Debug/net48"
  if [ -n "$DISPLAY" ]; then mono SmsForm.exe "$@"; else xvfb-run -a mono SmsForm.exe "$@"; fi
}

tests() {
  start
  dotnet build tests/SMS.Tests.csproj -nologo -v q
  xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/SMS.Tests.dll -noshadow -xml "$RUN/tests.xml"
}

case "$1" in
  build) build ;;
  start) start ;;
  stop) stop ;;
  smsform) shift; smsform "$@" ;;
  test) tests ;;
  *) echo "usage: $0 build|start|smsform|stop|test"; exit 2 ;;
esac
