#!/usr/bin/env bash
# Starts the program: builds it, starts the sample domain controller (stubs/dc.sh) unless one answers on
# localhost, and runs the main window under Mono, with Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# The mail content editor looks for the out-of-office notifier's files under the local application data folder.
export LOCALAPPDATA="${LOCALAPPDATA:-$HOME/.local/share}"
dotnet build ADAccountTracker/ADAccountTracker.csproj -nologo -v q
ldapsearch -x -H ldap://localhost -b '' -s base dn > /dev/null 2>&1 || bash stubs/dc.sh start
x=(); [ -n "${DISPLAY:-}" ] || x=(xvfb-run -a -s "-screen 0 1280x800x24")
exec "${x[@]}" mono ADAccountTracker/bin/Debug/net48/ADAccountTracker.exe
