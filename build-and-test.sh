#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono (forms under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build TorbeRo.sln -nologo -v:q
export MONO_IOMAP=all
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
# Each test class runs in a runner of its own, so that one class's windows, servers and process-wide
# state cannot touch another's, and a class that hangs is stopped after ten minutes.
classes=$(python3 - <<'EOF'
import glob, re
for path in sorted(glob.glob("tests/**/*.cs", recursive=True)):
    if "/bin/" in path or "/obj/" in path:
        continue
    text = open(path, encoding="utf-8-sig").read()
    namespace = re.search(r"^namespace\s+([\w.]+)", text, re.M)
    # Only the classes at the file's outermost level: a nested class's [Fact]s belong to the class that holds it.
    starts = list(re.finditer(r"^([ \t]*)(?:[\w ]*\s)?class\s+(\w+)", text, re.M))
    outer = min((len(m.group(1)) for m in starts), default=0)
    starts = [m for m in starts if len(m.group(1)) == outer]
    for i, m in enumerate(starts):
        end = starts[i + 1].start() if i + 1 < len(starts) else len(text)
        if re.search(r"\[(Fact|Theory)\b", text[m.end():end]):
            print(namespace.group(1) + "." + m.group(2))
EOF
)
: > /tmp/torbero-tests.log
rc=0
set +e
for class in $classes; do
  # The runner's own status counts: xvfb-run's clean-up exits 1, printing nothing, when its X server
  # has already gone or its authority file stays locked, though every test passed.
  # -noreset: libgdiplus opens and closes the first X connection, and a server that resets when its last
  # client goes would drop Windows Forms' own connection if it came during that reset (the machine busy).
  rm -f /tmp/torbero-runner.rc
  timeout 600 xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" sh -c 'mono "$@"; echo $? > /tmp/torbero-runner.rc' sh "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none -class "$class" 2>&1 | tee -a /tmp/torbero-tests.log
  [ "$(cat /tmp/torbero-runner.rc 2>/dev/null)" = 0 ] || { rc=1; echo "FAILED CLASS: $class" | tee -a /tmp/torbero-tests.log; }
done
set -e
# Plain closing line: "N passed, N failed".
awk '/Total:/ { gsub(",", ""); for (i = 1; i <= NF; i++) { if ($i == "Total:") t += $(i+1); if ($i == "Errors:") e += $(i+1); if ($i == "Failed:") f += $(i+1); if ($i == "Skipped:") s += $(i+1) } }
     /^FAILED CLASS:/ { c++ }
     END { printf "%d passed, %d failed, %d skipped, %d classes failed\n", t - e - f - s, e + f, s, c }' /tmp/torbero-tests.log
exit "$rc"
