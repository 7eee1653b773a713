#!/bin/bash
# Builds every project (through the tests project) and runs the tests under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/WrenchENT.Tests.csproj -c Release -nologo -v q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" tests/bin/Release/WrenchENT.Tests.dll -parallel none -noshadow
