#!/bin/bash
# Starts EPDB: the private MariaDB (loaded with the schema and seed when empty), then the program with Mono
# on the current display, or under Xvfb when there is none. The program runs in .run/work.
set -e
cd "$(dirname "$0")"
ROOT="$PWD"
bash 002_EPDBGalbelorPartDataBase/database/db.sh
dotnet build EPDB.slnx -v q -nologo >/dev/null
EXE="$ROOT/002_EPDBGalbelorPartDataBase/bin/Debug/net48/EPDB.exe"
bash 002_EPDBGalbelorPartDataBase/settings/install.sh "$EXE" .run/work
cd .run/work
export PATH="$ROOT/stubs/bin:$PATH"   # stand-ins of the Windows programs the code starts by name
mkdir -p "$HOME/Desktop"   # Mono's file dialogs with no folder of their own open there
mkdir -p "$ROOT/.run" && gcc -shared -fPIC -o "$ROOT/.run/ptysignals.so" "$ROOT/stubs/sm902/ptysignals.c" -ldl
export LD_PRELOAD="$ROOT/.run/ptysignals.so"   # lets Mono open the SM902 stand-in's pseudo-terminal (stubs/sm902)
if [ -n "$DISPLAY" ]; then
    exec mono "$EXE"
else
    exec xvfb-run -a -s "-screen 0 1600x1200x24" mono "$EXE"
fi
