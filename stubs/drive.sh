#!/usr/bin/env bash
# Stand-in for the servo drive on this machine (not part of RWTools).
# Builds stubs/bin/ptyshim.so and stubs/bin/DriveStub/DriveStub.exe when missing, then (unless
# --build) makes a pseudo-terminal pair with socat and runs the drive stand-in on one end in the
# foreground; type HEXADDR=value lines (e.g. 210B=5) to change its registers. Ctrl-C stops both.
# Usage: bash stubs/drive.sh [--build] [station=N] [HEXADDR=value ...]
set -e
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/bin"
mkdir -p "$out"
[ -f "$out/ptyshim.so" ] || gcc -shared -fPIC -o "$out/ptyshim.so" "$here/ptyshim.c" -ldl
[ -f "$out/DriveStub/DriveStub.exe" ] || dotnet build "$here/DriveStub/DriveStub.csproj" -o "$out/DriveStub" >/dev/null
[ "$1" = "--build" ] && exit 0

dir="$(mktemp -d)"
socat pty,raw,echo=0,link="$dir/ttyDRIVE" pty,raw,echo=0,link="$dir/ttyRW" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null; rm -rf "$dir"' EXIT
for i in $(seq 50); do [ -e "$dir/ttyRW" ] && break; sleep 0.1; done
echo "Port for RWTools' connection bar: $dir/ttyRW"
echo "Start RWTools with: LD_PRELOAD=$out/ptyshim.so MONO_IOMAP=all mono bin/Debug/net48/RWTools.exe"
mono "$out/DriveStub/DriveStub.exe" "$dir/ttyDRIVE" "$@"
