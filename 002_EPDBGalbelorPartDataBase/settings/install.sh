#!/bin/bash
# Lays the settings of EPDB for a run:  install.sh <EPDB.exe> <run folder>
# - EPDB_ini.json and StockIni.json under the names the program builds: "<exe folder>\EPDB_ini.json"
#   (a backslash join, so on Mono one file name holding a backslash, in the parent of the exe folder);
# - the run folder (the working directory of the program) with Parameters.JSON and the folders it names.
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
BIN="$(cd "$(dirname "$1")" && pwd)"
for f in EPDB_ini.json StockIni.json; do
    cp "$HERE/$f" "$BIN\\$f"
done
mkdir -p "$2"
cd "$2"
cp "$HERE/Parameters.JSON" .
mkdir -p library/images library/datasheets library/capture library/cases projects sm902 tmp \
    "docs/PCB tools" "docs/User guide" "docs/Bug report"
