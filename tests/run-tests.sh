#!/bin/bash
# Builds every project (through the tests project) and runs the tests under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/WrenchENT.Tests.csproj -c Release -nologo -v q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The runner runs from the tests' folder: the start tests need Application.StartupPath to be the program's folder.
cp "$(dirname "$RUNNER")"/xunit.console.exe* "$(dirname "$RUNNER")"/xunit.runner.*.dll tests/bin/Release/ && RUNNER=tests/bin/Release/xunit.console.exe
export MONO_IOMAP=all
LOG=$(mktemp)
rc=0
timeout 1500 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" tests/bin/Release/WrenchENT.Tests.dll -parallel none -noshadow 2>&1 | tee "$LOG" || rc=$?
# The plain closing line: "tests: N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$LOG" | tail -1 |
  { read -r t e f s && echo "tests: $((t - f - s)) passed, $((f + e)) failed, $s skipped"; }
rm -f "$LOG"
exit $rc
