#!/bin/bash
# The SMS programs: ./run.sh build | start | stop | test
#   start  builds, then serves the web programs on http://127.0.0.1:8080/ (nginx + fastcgi-mono-server4)
#   stop   stops what start started
#   test   builds, starts, and runs the tests (xunit console runner under Mono)
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PORT=8080
mkdir -p "$RUN"

build() {
  dotnet build src/SMS.Web.csproj -nologo -v q
  mkdir -p web/messaging/bin
  cp web/bin/*.dll web/messaging/bin/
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
  fastcgi-mono-server4 /applications=/:$ROOT/web/,/messaging/:$ROOT/web/messaging/ \
    /socket=tcp:127.0.0.1:9001 > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  for i in $(seq 1 60); do
    curl -s -o /dev/null -m 60 "http://127.0.0.1:$PORT/Login/UserLogin" && break
    sleep 1
  done
}

stop() {
  [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
  [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
  rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid"
}

start() {
  build
  start_web
  echo "School management (MVC):  http://127.0.0.1:$PORT/Login/UserLogin"
}

tests() {
  start
  dotnet build tests/SMS.Tests.csproj -nologo -v q
  mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/SMS.Tests.dll -noshadow -xml "$RUN/tests.xml"
}

case "$1" in
  build) build ;;
  start) start ;;
  stop) stop ;;
  test) tests ;;
  *) echo "usage: $0 build|start|stop|test"; exit 2 ;;
esac
