#!/bin/bash
# 建置網站，並以 nginx 與 fastcgi-mono-server4 在 127.0.0.1:$PORT 提供 src/；Ctrl-C 兩者皆停。
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SITE=$PWD/src
dotnet build src/BriveVan.csproj -nologo -v q
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN; fastcgi_temp_path $RUN; proxy_temp_path $RUN; uwsgi_temp_path $RUN; scgi_temp_path $RUN;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index Default.aspx;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_index Default.aspx;
        }
    }
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:$SITE/ /socket=tcp:127.0.0.1:$FASTCGI_PORT &
MONO=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $MONO $NGINX 2>/dev/null; wait; rm -rf "$RUN"' EXIT INT TERM
echo "BriveVan: http://127.0.0.1:$PORT/"
wait -n
