#!/bin/bash
# Builds the site and serves src/ at http://127.0.0.1:$PORT/Default.aspx (port 8080 by default)
# through nginx and fastcgi-mono-server4. With a command, runs it once the site answers, then stops.
set -e
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
dotnet build src -nologo -v q
tmp=$(mktemp -d)
cat > $tmp/nginx.conf <<CONF
pid $tmp/nginx.pid;
events {}
http {
    server {
        listen 127.0.0.1:$PORT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
CONF
(cd src && exec setsid fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:$((PORT + 1))) &
fcgi=$!
setsid nginx -c $tmp/nginx.conf -g 'daemon off;' &
nginx=$!
# SIGTERM alone ends the FastCGI server without Application_End; a change to Web.config runs it.
trap 'touch src/Web.config; sleep 1; kill $fcgi $nginx; wait' EXIT
trap exit INT TERM
until curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:$PORT/Default.aspx | grep -qv '000\|502'; do sleep 1; done
echo "Serving http://127.0.0.1:$PORT/Default.aspx"
if [ $# -gt 0 ]; then "$@"; else wait; fi
