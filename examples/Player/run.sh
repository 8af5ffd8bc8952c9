#!/usr/bin/env bash
# Builds the Player, serves the game manager stand-in (stubs/GameManager) on 127.0.0.1:8765,
# runs the game (optional frame limit as first argument) and stops the server when it ends.
set -eu
cd "$(dirname "$0")/../.."
dotnet build examples/Player -nologo -v q
python3 -m http.server 8765 --bind 127.0.0.1 --directory stubs/GameManager >/dev/null 2>&1 &
server=$!
trap 'kill $server' EXIT
sleep 1
mono examples/Player/bin/Debug/net48/Player.exe "$@"
