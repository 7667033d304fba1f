#!/bin/bash
# Starts the stand-in SQL Server, the FastCGI host and nginx on http://127.0.0.1:8080/; Ctrl-C stops them.
cd "$(dirname "$0")"
mono stubs/bin/SqlServer.exe 14330 src/App_Data/rallevia.db src/App_Data/schema.sql &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf &
trap 'kill $(jobs -p)' EXIT
trap exit INT TERM
wait
