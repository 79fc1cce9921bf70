#!/usr/bin/env bash
# Builds Patroller2, its stand-ins and its tests, then runs every test under Mono as the
# handheld ran the program (see README): prints "N passed, N failed" last.
set -u
cd "$(dirname "$0")/.."
dotnet build tests/Patroller2.Tests -v q -nologo || exit 1

work=$(mktemp -d)
bin=$PWD/tests/Patroller2.Tests/bin/Debug/net48
ln -sfn / "$bin/file:"    # the runner works from $bin
mkdir -p "/My Documents/Patroller AutoImport"
export MONO_IOMAP=all MONO_REGISTRY_PATH="$work/registry"
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
display=(xvfb-run -a -s "-screen 0 1024x768x24")
[ -n "${DISPLAY:-}" ] && display=()

(cd "$bin" && "${display[@]}" mono "$runner" "$bin/Patroller2.Tests.dll" -noshadow -parallel none -verbose -xml "$work/results.xml")
rc=$?
passed=$(grep -o 'passed="[0-9]*"' "$work/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$work/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
[ $rc -eq 0 ] && [ -n "$passed" ] && [ "${failed:-1}" -eq 0 ]
