#!/usr/bin/env bash
# Part of the device stand-in (stubs/device): starts the simulated bus on a port (default
# /dev/ttyUSB0) with two modules, one of 4 and one of 8 channels, runs the program under Mono with
# the ioctl library preloaded, and stops the simulator when the program ends. Needs root for the
# link in /dev. Without a display it runs inside xvfb-run.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
port=${PORT:-/dev/ttyUSB0}

if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" "$0" "$@"
fi

gcc -shared -fPIC -o "$here/ptyioctl.so" "$here/ptyioctl.c" -ldl
dotnet build "$root/src" -nologo -v q -clp:ErrorsOnly
python3 "$here/simulator.py" "$port" 1:4 2:8 &
sim=$!
trap 'kill $sim 2>/dev/null || true' EXIT
while [ ! -e "$port" ]; do sleep 0.1; done

LD_PRELOAD="$here/ptyioctl.so" mono "$root/src/bin/Debug/net48/Belsator-Assistent2.exe" "$@"
