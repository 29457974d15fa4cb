#!/usr/bin/env bash
# Builds everything (build.sh), runs the xunit tests under Mono inside Xvfb and ends with
# one line: 'N passed, N failed'.
set -uo pipefail
cd "$(dirname "$0")"
./build.sh || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
log=$(mktemp)
xvfb-run -a -s "-screen 0 1024x768x24" \
  mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/bin/Debug/net48/melravo.Tests.dll -noshadow 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
total=$(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' "$log" | tail -1)
rm -f "$log"
read -r all errors failed <<< "${total:-0 1 0}"
echo "$((all - failed)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ -n "$total" ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
