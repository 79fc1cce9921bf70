#!/usr/bin/env bash
# Builds Patroller2 and starts it under Mono as the handheld ran it (see README):
# on $DISPLAY when there is one, else under xvfb-run.
set -u
cd "$(dirname "$0")"
dotnet build src -v q -nologo || exit 1

work=${TMPDIR:-/tmp}/patroller2
mkdir -p "$work"
ln -sfn / "$work/file:"
mkdir -p "/My Documents/Patroller AutoImport"
export MONO_IOMAP=all
exe=$PWD/src/bin/Debug/net48/Patroller2.exe
cd "$work"
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$exe"
fi
exec xvfb-run -a -s "-screen 0 240x320x24" mono "$exe"
