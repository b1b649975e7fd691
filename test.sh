#!/usr/bin/env bash
# Builds everything and runs the tests under Mono; ends with the line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build Prjmsp.sln -v q -nologo || exit 1
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/Prjmsp.Tests/bin/Debug/net48/Prjmsp.Tests.dll -noappdomain | tee /tmp/prjmsp-tests.log
rc=$?
awk -F'[:,]' '/Total:/ { t=$2+0; e=$4+0; f=$6+0; s=$8+0 } END { print t-e-f-s " passed, " e+f " failed" }' /tmp/prjmsp-tests.log
exit $rc
