#!/usr/bin/env bash
# Starts the game server stand-in, then the player against it; quitting the player (or Ctrl+C) stops both.
# The server reads its operator's commands (e.g. `notice <text>`) from the FIFO /tmp/gameserver.in.
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -nologo -v q -clp:ErrorsOnly
fifo=/tmp/gameserver.in
rm -f "$fifo"
mkfifo "$fifo"
# Opened read-write: it does not block, and a writer closing it is no end of input for the server.
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --resources UI/Resources "$@" <> "$fifo" &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$fifo"' EXIT
until (echo > /dev/tcp/127.0.0.1/18080) 2>/dev/null; do sleep 0.5; done
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll
