#!/usr/bin/env bash
# Builds the program and the stand-ins in stubs/, starts the board stand-in on /dev/ttyUSB0 (its
# received image goes to received.bin), then the program with the serial-line library preloaded.
# The stand-in is stopped when the program exits.
set -e
cd "$(dirname "$0")"
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/libmodemlines.so stubs/modemlines.c -ldl
dotnet build src/ALTELIX
dotnet build stubs/Board
mono stubs/Board/bin/Debug/net48/Board.exe /dev/ttyUSB0 received.bin &
BOARD=$!
trap 'kill $BOARD' EXIT
sleep 2
LD_PRELOAD="$PWD/stubs/bin/libmodemlines.so" mono src/ALTELIX/bin/Debug/net48/ALTELIX.exe
