#!/bin/bash
# 以 start.sh 啟動網站（預設 127.0.0.1:8081），執行 tests/ 的 xunit 測試，結束時停止網站。
cd "$(dirname "$0")"
export PORT=${PORT:-8081} FASTCGI_PORT=${FASTCGI_PORT:-9001}
export BRIVEVAN_URL=http://127.0.0.1:$PORT/
setsid ./start.sh > start.log 2>&1 &
SITE=$!
trap 'kill -- -$SITE 2>/dev/null; wait' EXIT
for i in $(seq 120); do
    curl -sf -o /dev/null "$BRIVEVAN_URL" && break
    kill -0 $SITE 2>/dev/null || { cat start.log; exit 1; }
    sleep 1
done
dotnet test tests/BriveVan.Tests 2>&1 | tee test.log
status=${PIPESTATUS[0]}
# 結尾的統計行：N passed, N failed
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' test.log
exit $status
