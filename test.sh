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
trap 'kill $xvfb ${stand_ins:-} 2>/dev/null || true; rm -f ${stand_in_files:-}' EXIT

# --- Serversoft stand-in (registration server) on 127.0.0.1:5800 in the namespace, with a fresh
# users file; RegistrationTests point Serversoft.dat at it.
serversoft_users=$(mktemp); stand_in_files="${stand_in_files:-} $serversoft_users"
ip netns exec $ns mono stubs/Serversoft/bin/Debug/net48/Serversoft.exe 5800 stubs/Serversoft/serversoft-data.txt $serversoft_users >/dev/null 2>&1 &
stand_ins="${stand_ins:-} $!"
for i in $(seq 50); do ip netns exec $ns bash -c 'echo >/dev/tcp/127.0.0.1/5800' 2>/dev/null && break; sleep 0.2; done
# --- end of Serversoft stand-in

# --- Relay stand-in on 127.0.0.1:6176 in the namespace, for the controllers of
# stubs/Controller/controllers.txt (on the test LAN SystemsTests make); SystemsTests point the relay at it.
ip netns exec $ns mono stubs/Relay/bin/Debug/net48/Relay.exe 6176 stubs/Controller/controllers.txt >/dev/null 2>&1 &
stand_ins="${stand_ins:-} $!"
# --- end of Relay stand-in

sleep 1
ip netns exec $ns env DISPLAY=$display MONO_IOMAP=all dotnet test gTools.slnx --no-build "$@"
