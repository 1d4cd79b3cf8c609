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
ip netns exec $ns env DISPLAY=$display MONO_IOMAP=all dotnet test gTools.slnx --no-build "$@"
