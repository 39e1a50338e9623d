#!/usr/bin/env bash
# Builds the program and its tests and runs them under Mono in a virtual X display.
set -e
cd "$(dirname "$0")"
xvfb-run -a dotnet test tests/ALTELIX.Tests
