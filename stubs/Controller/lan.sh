#!/usr/bin/env bash
# A test LAN that exists only between network namespaces made here, never on this machine's own
# interfaces. Namespace NS (the program's side) gets a bridge "lanbr" with $GTOOLS_LAN_ADDR
# (default 10.77.0.1/24) and a route for 255.255.255.255; each controller of DATAFILE gets its own
# namespace NS-c1, NS-c2 ..., joined to the bridge by a veth with the controller's MAC and address,
# running controller.py on a copy of DATAFILE in $TMPDIR/NS.lan, and the controller's TCP side
# (stubs/ControllerTcp, when it is built). /etc/netns/NS/hosts names the controllers for programs
# started later with `ip netns exec NS`.
#
#   lan.sh up NS [DATAFILE] | down NS | stop NS NAME | start NS NAME
# NS "here" means the named namespace this script runs in (it refuses to run outside of one).
set -eu
dir=$(dirname "$0")
cmd=$1 ns=$2
[ "$ns" = here ] && ns=$(ip netns identify)
[ -n "$ns" ] || { echo "lan.sh: not inside a named network namespace" >&2; exit 3; }
run=${TMPDIR:-/tmp}/$ns.lan
tcp=$dir/../ControllerTcp/bin/Debug/net48/ControllerTcp.exe
nx() { local n=$1; shift; ip netns exec "$n" "$@"; }
records() { grep -v '^#' "$run/controllers.txt" | awk 'NF { print ++n, $1, $2, $3, $6 }'; }

start() {
  records | while read -r i name addr mask mac; do
    [ "$name" = "$1" ] || continue
    ip netns exec "$ns-c$i" python3 "$dir/controller.py" "$run/controllers.txt" "$name" --iface eth0 </dev/null >>"$run/$name.log" 2>&1 &
    echo $! >"$run/$name.pid"
    [ -f "$tcp" ] || continue
    ip netns exec "$ns-c$i" mono "$tcp" "$run/controllers.txt" "$name" </dev/null >>"$run/$name.log" 2>&1 &
    echo $! >>"$run/$name.pid"
  done
}

stop() { [ -f "$run/$1.pid" ] && kill $(cat "$run/$1.pid") 2>/dev/null; rm -f "$run/$1.pid"; }

case $cmd in
up)
  bash "$0" down "$ns" 2>/dev/null || true
  mkdir -p "$run" "/etc/netns/$ns"
  cp "${3:-$dir/controllers.txt}" "$run/controllers.txt"
  ip netns add "$ns" 2>/dev/null || true
  nx "$ns" ip link set lo up
  nx "$ns" ip link add lanbr type bridge
  nx "$ns" ip addr add "${GTOOLS_LAN_ADDR:-10.77.0.1/24}" dev lanbr
  nx "$ns" ip link set lanbr up
  nx "$ns" ip route add 255.255.255.255/32 dev lanbr
  cp /etc/hosts "/etc/netns/$ns/hosts"
  records | while read -r i name addr mask mac; do
    c=$ns-c$i
    ip netns add "$c"
    nx "$ns" ip link add "lan$i" type veth peer name eth0 netns "$c"
    nx "$ns" ip link set "lan$i" master lanbr up
    bits=$(python3 -c "import sys; print(sum(bin(int(x)).count('1') for x in sys.argv[1].split('.')))" "$mask")
    nx "$c" sh -c "ip link set lo up && ip link set eth0 address $mac up && ip addr add $addr/$bits dev eth0"
    echo "$addr $(echo "$name" | tr A-Z a-z)" >>"/etc/netns/$ns/hosts"
    start "$name"
  done
  sleep 1 ;;
stop) stop "$3" ;;
start) start "$3"; sleep 1 ;;
down)
  for f in "$run"/*.pid; do [ -f "$f" ] && stop "$(basename "$f" .pid)"; done
  for c in $(ip netns list | awk '{ print $1 }' | grep -x -- "$ns-c[0-9]*"); do ip netns del "$c"; done
  nx "$ns" ip link del lanbr 2>/dev/null || true
  rm -rf "$run" "/etc/netns/$ns/hosts"; rmdir "/etc/netns/$ns" 2>/dev/null || true ;;
esac
