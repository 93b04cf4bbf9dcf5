#!/usr/bin/env bash
# Starts the program under Mono against the device stand-in: builds it, compiles the shims
# (ptyserial.c, winpath.c) and the serial event host outside git's view, starts stubs/device.py
# on a pseudo-terminal, runs the program from its output folder through the host, and stops the
# stand-in when the window closes. Needs a display (a desktop, or Xvfb).
#
#     bash stubs/start.sh [PORT]     (PORT defaults to /tmp/ttyDEVICE: type it into 串口)
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${1:-/tmp/ttyDEVICE}
out="$root/src/bin/Debug/net48"

dotnet build "$root/src" -nologo -v q
gcc -shared -fPIC -o "$out/stubs.so" "$root/stubs/ptyserial.c" "$root/stubs/winpath.c" -ldl
mcs -nologo -out:"$out/SerialEventHost.exe" -r:System.Windows.Forms -r:System.Configuration "$root/stubs/SerialEventHost.cs"

python3 "$root/stubs/device.py" "$port" &
device=$!
trap 'kill $device 2>/dev/null || true' EXIT
while [ ! -e "$port" ]; do sleep 0.1; done

cd "$out"
MONO_IOMAP=all MONO_PATH="$out" LD_PRELOAD="$out/stubs.so" mono SerialEventHost.exe DranoLor.exe
