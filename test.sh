#!/usr/bin/env bash
# Builds every project, then runs all the tests under Mono (on Xvfb with the jwm window manager,
# which the window's minimize and maximize need, where no display is set).
set -e
cd "$(dirname "$0")"
dotnet build RTE.sln -nologo -v q
runner="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" sh -c 'jwm 2>/dev/null & sleep 1; exec mono "$@"' sh "$runner" tests/bin/Debug/net48/RTE.Tests.dll "$@"
fi
exec mono "$runner" tests/bin/Debug/net48/RTE.Tests.dll "$@"
