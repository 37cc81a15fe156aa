#!/usr/bin/env bash
# Serves the example site on http://127.0.0.1:8080/Default.aspx: builds the library, copies its
# DLLs into example/bin, then starts fastcgi-mono-server4 behind nginx, both in the background.
# "bash example/run.sh stop" stops them.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
run="$here/.run"
port=8080
fastcgi_port=9000

if [ "${1:-}" = "stop" ]; then
	[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop || true
	[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
	rm -f "$run/fastcgi.pid"
	exit 0
fi

need=()
for pkg in mono-devel libmono-system-web4.0-cil libmono-system-design4.0-cil libmono-system-windows-forms4.0-cil nginx mono-fastcgi-server4; do
	dpkg -s "$pkg" >/dev/null 2>&1 || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

dotnet build "$here/../src/WebEditControls.csproj" -c Release -nologo -v q
mkdir -p "$here/bin" "$run"
cp "$here"/../src/bin/Release/net48/*.dll "$here/bin/"

sed -e "s|@SITE@|$here|g" -e "s|@RUN@|$run|g" -e "s|@PORT@|$port|g" -e "s|@FASTCGI_PORT@|$fastcgi_port|g" \
	"$here/nginx.conf" > "$run/nginx.conf"
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$here" /socket=tcp:127.0.0.1:$fastcgi_port \
	> "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
echo "Serving http://127.0.0.1:$port/Default.aspx (stop: bash example/run.sh stop)"
