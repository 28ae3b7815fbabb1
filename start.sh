#!/usr/bin/env bash
# Starts the add-in as Outlook does, on sample data: builds when needed, starts the SQL Server stand-in on
# 127.0.0.1 over a fresh copy of the sample data, and runs the Outlook host stand-in on the current DISPLAY.
# Each start begins afresh: run/ (data, workstation, documents, the add-in's settings) is made anew.
set -euo pipefail
cd "$(dirname "$0")"
ROOT="$PWD/run"
PORT="${PORT:-1433}"

dotnet build VellaVan.sln -nologo -v q

rm -rf "$ROOT"
mkdir -p "$ROOT/config"
cp -r stubs/Host/Sample/. "$ROOT/"
sed -i "s#{ROOT}#$ROOT#g; s#{PORT}#$PORT#g" "$ROOT/Workstation/Control.ini" "$ROOT/Server/Control.ini"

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
