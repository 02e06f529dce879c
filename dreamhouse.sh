#!/bin/bash
# Dream House: ./dreamhouse.sh start | stop | test
set -e
cd "$(dirname "$0")"

install()
{
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-fastcgi-server4 nginx-light mono-devel libgdiplus sqlite3 python3
}

start()
{
    [ -f src/App_Data/dreamhouse.db ] || sqlite3 src/App_Data/dreamhouse.db < src/App_Data/dreamhouse.sql
    fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > fastcgi.log 2>&1 &
    echo $! > fastcgi.pid
    nginx -p "$PWD/" -c nginx.conf
    for i in $(seq 60)
    do
        python3 -c "import urllib.request; urllib.request.urlopen('http://127.0.0.1:8080/Visitor/DreamHouse.aspx')" 2>/dev/null && break
        sleep 2
    done
    echo "Dream House runs: open http://127.0.0.1:8080/Buyer/Default.aspx"
}

stop()
{
    nginx -p "$PWD/" -c nginx.conf -s stop || true
    kill "$(cat fastcgi.pid)" || true
}

case "$1" in
    start) install; start ;;
    stop) stop ;;
    test) install; rm -f src/App_Data/dreamhouse.db; start; trap stop EXIT; python3 tests/test_site.py ;;
    *) echo "usage: $0 start | stop | test"; exit 2 ;;
esac
