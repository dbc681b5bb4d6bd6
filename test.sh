#!/usr/bin/env bash
# Builds everything and runs all tests: the library's, then the web part and its pages against the started example host.
set -eu
cd "$(dirname "$0")"
bash stubs/host.sh install chromium
dotnet test tests
bash stubs/host.sh start
trap 'bash stubs/host.sh stop' EXIT
node --test tests/*.test.js
