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
trap 'kill $xvfb ${stand_ins:-} 2>/dev/null || true; rm -rf ${stand_in_files:-}' EXIT

# --- Serversoft stand-in (registration server) on 127.0.0.1:5800 in the namespace, with a fresh
# users file; Serversoft.dat in the tests' working folder points every test at it.
serversoft_users=$(mktemp); stand_in_files="${stand_in_files:-} $serversoft_users"
ip netns exec $ns mono stubs/Serversoft/bin/Debug/net48/Serversoft.exe 5800 stubs/Serversoft/serversoft-data.txt $serversoft_users >/dev/null 2>&1 &
stand_ins="${stand_ins:-} $!"
for i in $(seq 50); do ip netns exec $ns bash -c 'echo >/dev/tcp/127.0.0.1/5800' 2>/dev/null && break; sleep 0.2; done
echo 127.0.0.1:5800 > tests/gTools.Tests/bin/Debug/net48/Serversoft.dat
# --- end of Serversoft stand-in

# --- Relay stand-in on 127.0.0.1:6176 in the namespace, for the controllers of
# stubs/Controller/controllers.txt (on the test LAN SystemsTests make); SystemsTests point the relay at it.
ip netns exec $ns mono stubs/Relay/bin/Debug/net48/Relay.exe 6176 stubs/Controller/controllers.txt >/dev/null 2>&1 &
stand_ins="${stand_ins:-} $!"
# --- end of Relay stand-in

sleep 1

# --- Serial device stand-in (stubs/serial-device, README "Serial port stand-in") ---
# COM7 in the test host's working folder is a pty whose other end is the stand-in device.
reg=$(mktemp -d)
serial=$(ip netns exec $ns bash stubs/serial-device/serial-setup.sh COM7 tests/gTools.Tests/bin/Debug/net48 "$reg" \
  python3 "$PWD/stubs/serial-device/device.py")
stand_ins="${stand_ins:-} $serial"; stand_in_files="${stand_in_files:-} $reg"
export MONO_REGISTRY_PATH=$reg LD_PRELOAD=$PWD/stubs/serial-device/bin/ptymodem.so
# --- end of serial device stand-in ---

# --- IR learner stand-in (stubs/irl2-learner, README "IR learner stand-in") ---
# COM8 in the same working folder and registry is a pty whose other end is the stand-in IRL2
# learner: it reports the code of GTOOLS_IRL2_PULSES (a copy of pulses.txt) and appends each code
# it sends to GTOOLS_IRL2_SENT.
export GTOOLS_IRL2_SENT=$(mktemp) GTOOLS_IRL2_PULSES=$(mktemp)
cp stubs/irl2-learner/pulses.txt $GTOOLS_IRL2_PULSES
learner=$(ip netns exec $ns bash stubs/serial-device/serial-setup.sh COM8 tests/gTools.Tests/bin/Debug/net48 "$reg" \
  python3 "$PWD/stubs/irl2-learner/learner.py" "$GTOOLS_IRL2_PULSES" "$GTOOLS_IRL2_SENT")
stand_ins="${stand_ins:-} $learner"; stand_in_files="${stand_in_files:-} $GTOOLS_IRL2_SENT $GTOOLS_IRL2_PULSES"
# --- end of IR learner stand-in ---

# Library server stand-ins (MariaDB, HTTP) and a private library folder whose gTools.ini points at
# them: see stubs/library-server/serve.sh (ports: GTOOLS_DB_PORT, GTOOLS_HTTP_PORT).
# A test that runs for 5 minutes is taken as hung: the test host is stopped and the run fails,
# naming that test.
ip netns exec $ns env DISPLAY=$display MONO_IOMAP=all GTOOLS_LIBRARY=private \
  bash stubs/library-server/serve.sh dotnet test gTools.slnx --no-build --blame-hang-timeout 5m --blame-hang-dump-type none "$@"
