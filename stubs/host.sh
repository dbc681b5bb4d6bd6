#!/usr/bin/env bash
# The example host, playing SharePoint's part: lays out the deployment as SharePoint does (bin/, TEMPLATE/, the
# _layouts and _CONTROLTEMPLATES folders) in out/ and serves it on 127.0.0.1:$PORT (default 8080) with
# mono-fastcgi-server4 behind nginx.   bash stubs/host.sh start | stop | install [extra Debian packages]
set -eu
cd "$(dirname "$0")/.."
PORT=${PORT:-8080}
OUT=$PWD/out

install() {
    local packages="mono-devel mono-fastcgi-server4 nginx-light curl $*"
    dpkg -s $packages >/dev/null 2>&1 || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $packages; }
    [ -d node_modules/jquery.cookie ] || npm ci
}

deploy() {
    local t=$OUT/TEMPLATE
    rm -rf "$OUT" && mkdir -p $t/CONTROLTEMPLATES/ICD10/ICD10 $t/FEATURES/ICD10_ICD10/ICD10Content
    dotnet build ICD10 -o "$OUT/bin"
    cp -r ICD10/Layouts $t/LAYOUTS && find $t -name '*.cs' -delete
    cp ICD10/ICD10/*.ascx $t/CONTROLTEMPLATES/ICD10/ICD10/
    cp ICD10/ICD10Content/ICD_10.ZIP $t/FEATURES/ICD10_ICD10/ICD10Content/
    cp node_modules/jquery/jquery.min.js $t/LAYOUTS/ICD10/Scripts/jquery-1.7.2.min.js
    cp node_modules/jquery-json/dist/jquery.json.min.js $t/LAYOUTS/ICD10/Scripts/jquery.json-2.4.min.js
    cp node_modules/jquery.cookie/jquery.cookie.js $t/LAYOUTS/ICD10/Scripts/
    cp stubs/*.aspx "$OUT/"
    ln -s TEMPLATE/LAYOUTS "$OUT/_layouts" && ln -s TEMPLATE/CONTROLTEMPLATES "$OUT/_CONTROLTEMPLATES"
}

stop() {
    [ -f "$OUT/nginx.pid" ] && nginx -c "$OUT/nginx.conf" -s stop || true
    [ -f "$OUT/mono.pid" ] && kill "$(cat "$OUT/mono.pid")" || true
}

start() {
    install && stop && deploy
    sed "s#@ROOT@#$OUT#g; s#@PORT@#$PORT#g; s#@FASTCGI@#$((PORT + 1))#g" stubs/nginx.conf > "$OUT/nginx.conf"
    setsid fastcgi-mono-server4 /applications=/:"$OUT" /socket=tcp:127.0.0.1:$((PORT + 1)) > "$OUT/mono.log" 2>&1 < /dev/null &
    echo $! > "$OUT/mono.pid"
    nginx -c "$OUT/nginx.conf"
    curl -sf --retry 30 --retry-delay 1 --retry-all-errors -o /dev/null "http://127.0.0.1:$PORT/Part.aspx"
    echo "Serving http://127.0.0.1:$PORT/Default.aspx (also Part.aspx, Pair.aspx, ToolPane.aspx, _layouts/InstallICD10Termset.aspx); stop: bash stubs/host.sh stop"
}

"$@"
