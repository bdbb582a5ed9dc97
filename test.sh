#!/bin/bash
# Builds MidaDor and its tests, runs every test and prints "N passed, N failed".
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
cd "$ROOT"

dotnet build tests/MidaDor.Tests/MidaDor.Tests.csproj -nologo -v q -clp:ErrorsOnly
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
OUT="$ROOT/tests/MidaDor.Tests/bin/Debug/net48"
RESULTS="$OUT/results.xml"
rm -f "$RESULTS"

export PATH="$ROOT/stubs:$PATH"
set +e
(cd "$OUT" && xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" MidaDor.Tests.dll -noshadow -xml "$RESULTS")
rc=$?
set -e

if [ ! -f "$RESULTS" ]; then
    echo "0 passed, 1 failed"
    exit 1
fi
python3 - "$RESULTS" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
failed = int(a.get('failed')) + int(a.get('errors', '0'))
print('%d passed, %d failed' % (int(a.get('passed')), failed))
sys.exit(1 if failed else 0)
PY
exit $rc
