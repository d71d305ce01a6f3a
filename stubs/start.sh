#!/usr/bin/env bash
# Starts the stand-in servers and the stand-in phone with the app, the app pointed at the servers;
# the servers stop when the phone ends. Port: GALLAZA_SERVERS_PORT (default 5080).
set -e
cd "$(dirname "$0")/.."
export GALLAZA_SERVERS_PORT="${GALLAZA_SERVERS_PORT:-5080}"
dotnet build stubs/Servers -v q -nologo >/dev/null
dotnet build stubs/Device -v q -nologo >/dev/null
dotnet stubs/Servers/bin/Debug/net10.0/Servers.dll &
servers=$!
trap 'kill $servers 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/"$GALLAZA_SERVERS_PORT") 2>/dev/null; do sleep 0.2; done
export GALLAZA_MAPS_API="http://127.0.0.1:$GALLAZA_SERVERS_PORT"
export GALLAZA_CALC_SERVER="http://127.0.0.1:$GALLAZA_SERVERS_PORT"
dotnet stubs/Device/bin/Debug/net10.0/Device.dll
