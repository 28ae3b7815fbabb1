#!/usr/bin/env bash
# Starts the add-in as Outlook does, on sample data: builds when needed, starts the SQL Server stand-in on
# 127.0.0.1 over the sample data, and runs the Outlook host stand-in on the current DISPLAY.
# run/ (databases, workstation, documents, the add-in's own settings) is made from the samples when it is
# missing and kept from one start to the next; delete it to begin afresh.
set -euo pipefail
cd "$(dirname "$0")"
ROOT="$PWD/run"
PORT="${PORT:-1433}"

dotnet build VellaVan.sln -nologo -v q

if [ ! -d "$ROOT" ]; then
    mkdir -p "$ROOT/config"
    cp -r stubs/Host/Sample/. "$ROOT/"
fi
for INI in Workstation/Control.ini Server/Control.ini; do
    sed "s#{ROOT}#$ROOT#g; s#{PORT}#$PORT#g" "stubs/Host/Sample/$INI" > "$ROOT/$INI"
done

export MONO_IOMAP=all
export XDG_CONFIG_HOME="$ROOT/config"

mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe --port "$PORT" --data "$ROOT/data" --login jsmith:secret --login sa:sa &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for i in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break
    sleep 0.2
done

mono stubs/Host/bin/Debug/net48/Host.exe --workstation "$ROOT/Workstation" "$ROOT/Mailbox.xml"
