#!/usr/bin/env bash
# Starts Flix with its stand-ins from stubs/: builds, puts the map stand-in where LoadGMM looks,
# runs the listing/geocoder stand-in on a loopback port (FLIX_PORT, default 18080) with http_proxy
# pointing at it, runs the program, and stops the server when the program ends.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
port=${FLIX_PORT:-18080}
dotnet build "$top/Flix.sln" -nologo -v q > /dev/null
mkdir -p "/Program Files/GoogleMaps"
cp "$top/stubs/GoogleMaps/bin/Debug/GoogleMaps.exe" "/Program Files/GoogleMaps/GoogleMaps.exe"
python3 "$top/stubs/listings/server.py" "$port" &
server=$!
trap 'kill $server' EXIT
cd "$top/Flix/bin/Debug"
http_proxy=http://127.0.0.1:$port MONO_IOMAP=all mono Flix.exe
