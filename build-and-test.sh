#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono (forms under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build TorbeRo.sln -nologo -v:q
export MONO_IOMAP=all
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
set +e
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none | tee /tmp/torbero-tests.log
rc=${PIPESTATUS[0]}
set -e
# Plain closing line: "N passed, N failed".
awk '/Total:/ { gsub(",", ""); for (i = 1; i <= NF; i++) { if ($i == "Total:") t = $(i+1); if ($i == "Errors:") e = $(i+1); if ($i == "Failed:") f = $(i+1); if ($i == "Skipped:") s = $(i+1) } }
     END { printf "%d passed, %d failed, %d skipped\n", t - e - f - s, e + f, s }' /tmp/torbero-tests.log
exit "$rc"
