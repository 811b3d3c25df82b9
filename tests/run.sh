#!/usr/bin/env bash
# Builds the program and its tests and runs them under Mono inside xvfb-run, with the device
# stand-in's ioctl library preloaded (tests start the simulator themselves; the link in /dev needs root).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
gcc -shared -fPIC -o "$root/stubs/device/ptyioctl.so" "$root/stubs/device/ptyioctl.c" -ldl
dotnet build "$root/tests" -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cd "$root/tests/bin/Debug/net48"
# The tests keep their settings, activity logs and files in a home of their own.
export HOME=$(mktemp -d)
trap 'pkill -f "$root/stubs/device/simulator.py" || true' EXIT
xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$root/stubs/device/ptyioctl.so" \
    mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Belsator-Assistent2.Tests.dll "$@"
