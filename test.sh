#!/usr/bin/env bash
# Builds, then runs every test inside a network namespace that has only loopback (so no test
# reaches a host the code names), with a virtual display for the windows.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build gTools.slnx
ns=${GTOOLS_NS:-gtools-test}
ip netns add $ns 2>/dev/null || true
ip netns exec $ns ip link set lo up
display=:${GTOOLS_DISPLAY:-77}
Xvfb $display -ac -screen 0 1280x900x24 >/dev/null 2>&1 &
xvfb=$!
trap 'kill $xvfb 2>/dev/null || true' EXIT
sleep 1

# --- Serial device stand-in (stubs/serial-device, README "Serial port stand-in") ---
# COM7 in the test host's working folder is a pty whose other end is the stand-in device.
reg=$(mktemp -d)
serial=$(ip netns exec $ns bash stubs/serial-device/serial-setup.sh COM7 tests/gTools.Tests/bin/Debug/net48 "$reg" \
  python3 "$PWD/stubs/serial-device/device.py")
trap 'kill $xvfb $serial 2>/dev/null || true; rm -rf "$reg"' EXIT
export MONO_REGISTRY_PATH=$reg LD_PRELOAD=$PWD/stubs/serial-device/bin/ptymodem.so
# --- end of serial device stand-in ---

ip netns exec $ns env DISPLAY=$display MONO_IOMAP=all dotnet test gTools.slnx --no-build "$@"
