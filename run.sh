#!/usr/bin/env bash
# Starts the game server stand-in, then the player against it; quitting the player (or Ctrl+C) stops both.
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -nologo -v q -clp:ErrorsOnly
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --resources 006_UI/Resources "$@" < <(sleep infinity) &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (echo > /dev/tcp/127.0.0.1/18080) 2>/dev/null; do sleep 0.5; done
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll
