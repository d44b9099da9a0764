#!/usr/bin/env bash
# Builds the solution and runs every test assembly with the xunit console runner under mono,
# on a virtual display when there is none. The display is large, so that its pointer, which starts at
# the centre, lies over none of the forms that the tests show near the top left corner.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build All.slnx -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
assemblies=(tests/*/bin/Release/net48/*.Tests.dll)
run=(mono "$runner" "${assemblies[@]}" -noshadow -parallel none)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 2560x2048x24" "${run[@]}")
log=$(mktemp)
status=0
"${run[@]}" | tee "$log" || status=$?
# The runner's grand total, as a plain closing line: total, errors, failed, skipped.
awk '/GRAND TOTAL:/ { print "tests: " ($3 - $5 - $6) " passed, " ($4 + $5) " failed, " $6 " skipped" }' "$log"
rm -f "$log"
exit $status
