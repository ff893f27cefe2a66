#!/usr/bin/env bash
# Builds everything and runs all tests under Mono; the last line reads "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/OblaLio.Tests.csproj -nologo -v q -clp:ErrorsOnly
dotnet build Start/Start.csproj -nologo -v q -clp:ErrorsOnly
X=$(dotnet msbuild tests/OblaLio.Tests.csproj -getProperty:XunitConsole48Path)
rm -f tests/out.xml
status=0
MONO_ENV_OPTIONS=--debug xvfb-run -a mono "$X" tests/bin/Debug/net48/OblaLio.Tests.dll -nologo -noColor -noappdomain -xml tests/out.xml || status=$?
[ -f tests/out.xml ] || { echo "0 passed, 1 failed"; exit 1; }
passed=$(grep -o 'passed="[0-9]*"' tests/out.xml | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' tests/out.xml | head -1 | grep -o '[0-9]*')
echo "$passed passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
