#!/usr/bin/env bash
# Starts the stand-in server and the MideRel service (built beforehand, see README) inside a private
# network namespace; the service reads appsettings.StandIn.json from this folder, which points it at
# the stand-ins. Without saved settings it first saves ones for the stand-in office, with stubs/run/disk
# as the content disk. Ctrl-C or SIGTERM stops both.
set -euo pipefail
cd "$(dirname "$0")"
settings=/usr/share/Talriren/MideRel/settings.json
if [ ! -f "$settings" ]; then
  mkdir -p "$(dirname "$settings")" run/disk
  printf '{"content_disk":"%s","client_disk_letter":"E:","server":"http://127.0.0.1:5080/","api_key":"office-key-5","images":[]}\n' "$PWD/run/disk" > "$settings"
fi
exec unshare -n bash -c '
  ip link set lo up; ip link set lo multicast on; ip route add 224.0.0.0/4 dev lo src 127.0.0.1
  dotnet StandInServer/bin/Debug/net10.0/StandInServer.dll --Urls http://127.0.0.1:5080 --WingetRoot run/winget & stand_in=$!
  DOTNET_ENVIRONMENT=StandIn dotnet ../004_MideRel/bin/Debug/net10.0/MideRel.dll & service=$!
  trap "kill -TERM $service" TERM INT
  wait $service || wait $service
  kill $stand_in'
