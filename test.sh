#!/usr/bin/env bash
# Builds every part, starts the SQL Server stand-in and the site on a fresh database (start.sh),
# runs the tests under Mono, then stops what it started. Run from the repository root: bash test.sh
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
bash start.sh fresh
out=$(mktemp)
trap 'bash start.sh stop; rm -f "$out"' EXIT
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
run_tests() { timeout -k 10 300 mono "$runner" tests/PRIRONOR.Tests/bin/Debug/net48/PRIRONOR.Tests.dll | tee "$out"; status=${PIPESTATUS[0]}; }
set +e
run_tests
# Mono now and then hangs after the last test, while it unloads the tests' AppDomain (a Timer thread
# aborted in the middle of a sort); such a run is cut off and repeated, up to twice, on a fresh database.
for retry in 1 2; do
  if [ "$status" -ge 124 ] && ! grep -q "Total:" "$out"; then bash start.sh fresh; run_tests; fi
done
set -e
# The closing line CI reads: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
  awk '{ t += $1; f += $2 + $3; s += $4 } END { printf "%d passed, %d failed, %d skipped\n", t - f - s, f, s }'
exit "$status"
