#!/bin/bash
# Builds EPDB and runs its tests against the private MariaDB (reset to the schema and seed first),
# on the current X display or under Xvfb when there is none.
set -e
cd "$(dirname "$0")"
bash 002_EPDBGalbelorPartDataBase/database/db.sh reset
export PATH="$PWD/stubs/bin:$PATH"   # stand-ins of the Windows programs the code starts by name
mkdir -p "$HOME/Desktop"   # Mono's file dialogs with no folder of their own open there
mkdir -p "$PWD/.run" && gcc -shared -fPIC -o "$PWD/.run/ptysignals.so" "$PWD/stubs/sm902/ptysignals.c" -ldl
export LD_PRELOAD="$PWD/.run/ptysignals.so"   # lets Mono open the SM902 stand-in's pseudo-terminal (stubs/sm902)
dotnet build EPDB.slnx -v q -nologo
if [ -n "$DISPLAY" ]; then
    dotnet test EPDB.slnx --no-build -nologo "$@"
else
    xvfb-run -a -s "-screen 0 1600x1200x24" dotnet test EPDB.slnx --no-build -nologo "$@"
fi
