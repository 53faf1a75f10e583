#!/usr/bin/env bash
# Starts the board stand-in (Board.cs) on a pseudo-terminal pair made with socat, building what is
# missing first. The program's end is $BOARD_LINK (default /dev/ttyUSB0, a name that Mono's
# SerialPort.GetPortNames lists); the board's end is /tmp/drareria-board-<that name>. Options go
# to the board: --velocity <m/s> --temperature <degrees C> --length <m> --streaming raw|ufo|calc.
# Stopping it (Ctrl-C, kill) and starting it again breaks the board's power.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
link=${BOARD_LINK:-/dev/ttyUSB0}
end=/tmp/drareria-board-$(basename "$link")
[ -f "$here/ptymodem.so" ] || cc -shared -fPIC -o "$here/ptymodem.so" "$here/ptymodem.c" -ldl
[ -f "$here/bin/Debug/net48/Board.exe" ] || dotnet build "$here/Board.csproj" > /dev/null
socat_pid= board_pid=
trap 'kill $board_pid $socat_pid 2> /dev/null || true' EXIT
trap 'exit 143' TERM INT
socat pty,raw,echo=0,link="$link" pty,raw,echo=0,link="$end" &
socat_pid=$!
for i in $(seq 50); do [ -e "$link" ] && [ -e "$end" ] && break; sleep 0.1; done
LD_PRELOAD="$here/ptymodem.so" mono "$here/bin/Debug/net48/Board.exe" --port "$end" "$@" &
board_pid=$!
wait $board_pid
