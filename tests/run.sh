#!/usr/bin/env bash
# Builds the solution, starts the sample domain controller (stubs/dc.sh) and an SMTP server (Debian's
# python3-aiosmtpd, which prints each mail it receives), runs the tests under Mono (with Xvfb when there is
# no display), stops what it started, and prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build ADAccountTracker.sln -nologo -v q || exit 1
bash stubs/dc.sh start || exit 1
export SMTP_PORT=2525 SMTP_LOG=$(mktemp)
/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:$SMTP_PORT > "$SMTP_LOG" 2>&1 &
smtp=$!
trap 'kill $smtp; bash stubs/dc.sh stop' EXIT
runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472 -name xunit.console.exe | head -n 1)
results=$(mktemp --suffix=.xml)
x=(); [ -n "${DISPLAY:-}" ] || x=(xvfb-run -a -s "-screen 0 1280x800x24")
"${x[@]}" mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -xml "$results"
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
passed, failed = int(a.get('passed')), int(a.get('failed')) + int(a.get('errors', 0))
print(f'{passed} passed, {failed} failed')
sys.exit(1 if failed or not passed else 0)
PY
