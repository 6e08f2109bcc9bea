#!/bin/sh
# Stand-in for IIS: serves an ASP.NET site folder on 127.0.0.1 with Mono's fastcgi-mono-server4
# behind nginx (Debian 12's xsp4 does not start under its Mono: its TLS types are gone from
# Mono.Security). Needs `apt-get install mono-fastcgi-server4 nginx-light`.
# Usage: stubs/aspnet-host.sh start <site folder> <port>    stubs/aspnet-host.sh stop <port>
set -e
if [ "$1" = stop ]; then
    kill $(cat /tmp/aspnet-host-$2/pids) 2>/dev/null || true
    exit 0
fi
root=$(cd "$2" && pwd) port=$3 run=/tmp/aspnet-host-$3
mkdir -p $run
cat > $run/nginx.conf <<CONF
daemon off;
pid $run/nginx.pid;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((port + 1000));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:$root /socket=tcp:127.0.0.1:$((port + 1000)) > $run/fastcgi.log 2>&1 &
echo $! > $run/pids
nginx -p $run -e $run/error.log -c $run/nginx.conf &
echo $! >> $run/pids
for i in $(seq 50); do
    code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:$port/ || true)
    [ "$code" != 000 ] && [ "$code" != 502 ] && exit 0
    sleep 0.2
done
echo "the host did not answer on port $port" >&2
exit 1
