#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:8080/ : the SQL Server stand-in (stubs/SqlServer, port 14330),
# fastcgi-mono-server4 serving PRIRONOR.Web/src with its built bin/ (port 9000), nginx in front, and the mail
# server the site sends to (aiosmtpd on port 2525, keeping each mail in the Maildir run/mail).
#   bash start.sh          build, then start on the database in run/PRIRONOR.db (made from db/schema.sql when missing)
#   bash start.sh fresh    the same on a new, empty database
#   bash start.sh stop     stop them all
set -eu
cd "$(dirname "$0")"
root=$(pwd)
run=$root/run
site=$root/PRIRONOR.Web/src

stop() {
  [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
  for p in fastcgi sqlserver smtp; do
    [ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null || true
    rm -f "$run/$p.pid"
  done
  # fastcgi-mono-server4 is a shell wrapper: end the mono process it started as well
  pkill -f "fastcgi-mono-server4.exe.*$site" 2>/dev/null || true
}

wait_port() {
  for _ in $(seq 1 120); do
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    sleep 0.5
  done
  echo "start.sh: nothing listens on port $1; see $run/*.log" >&2
  return 1
}

case "${1:-start}" in
  stop) stop; exit 0 ;;
  fresh) stop; rm -f "$run/PRIRONOR.db" ;;
  start) stop ;;
  *) echo "usage: bash start.sh [start|fresh|stop]" >&2; exit 2 ;;
esac

# the backups, the uploaded pictures, the generated Js/TradeClass.js and the CSS styles of the admin pages
mkdir -p "$run/nginx-tmp" "$site/App_Data" "$site/UpFile/propic" "$site/ArtUploadPic" "$site/AdPic" "$site/Js" "$site/Skins/Css"
dotnet build PRIRONOR.slnx -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q

nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 "$run/PRIRONOR.db" db/schema.sql > "$run/sqlserver.log" 2>&1 &
echo $! > "$run/sqlserver.pid"
wait_port 14330

nohup aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$run/mail" > "$run/smtp.log" 2>&1 &
echo $! > "$run/smtp.pid"
wait_port 2525

export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 /printlog=true > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
wait_port 9000

cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log $run/nginx-access.log;
  client_body_temp_path $run/nginx-tmp;
  fastcgi_temp_path $run/nginx-tmp;
  proxy_temp_path $run/nginx-tmp;
  uwsgi_temp_path $run/nginx-tmp;
  scgi_temp_path $run/nginx-tmp;
  client_max_body_size 10m;
  server {
    listen 127.0.0.1:8080;
    root $site;
    index index.aspx;
    location / {
      fastcgi_index index.aspx;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
wait_port 8080
echo "The site runs at http://127.0.0.1:8080/ (stop it with: bash start.sh stop)"
