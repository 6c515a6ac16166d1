#!/usr/bin/env bash
# Builds everything and runs all the tests under Xvfb, on the phone's 240x320 screen.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$top/Flix.sln" -nologo -v q
cd "$top/Tests/bin/Debug"
MONO_IOMAP=all xvfb-run -a -s "-screen 0 240x320x24" \
  mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" Tests.dll --noresult
