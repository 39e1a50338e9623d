#!/usr/bin/env bash
# Builds the program, the board stand-in and the serial-line library in stubs/, and runs all
# tests under Mono in a virtual X display, with the library preloaded.
set -e
cd "$(dirname "$0")"
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/libmodemlines.so stubs/modemlines.c -ldl
dotnet build stubs/Board
LD_PRELOAD="$PWD/stubs/bin/libmodemlines.so" xvfb-run -a dotnet test tests/ALTELIX.Tests
