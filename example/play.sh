#!/usr/bin/env bash
# Starts the server stand-in, then the example with a data folder (default ./play) whose info.json
# points HQRequest at the stand-in. Commands come from standard input.
set -e
data=$(realpath -m "${1:-play}")
cd "$(dirname "$0")/.."
dotnet build HQ.slnx -v q -nologo > /dev/null
mkdir -p "$data"
[ -f "$data/info.json" ] || printf '{"AccountName":"%s","ServerUrl":"http://127.0.0.1:5080/api","Volume":1.0,"ShakeOff":false}' "$(cat /proc/sys/kernel/random/uuid)" > "$data/info.json"
dotnet stubs/HQServer/bin/Debug/net10.0/HQServer.dll > /dev/null &
trap 'kill $!' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll "$data"
