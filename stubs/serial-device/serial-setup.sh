#!/usr/bin/env bash
# Puts a stand-in serial device on a COM port of g!Tools under Mono (README, "Serial port
# stand-in"). Run it inside the network namespace the program or the tests run in:
#   serial-setup.sh COMn FOLDER REGISTRY DEVICE-COMMAND...
# - builds bin/ptymodem.so here when missing; start the program with LD_PRELOAD=<that file>
# - starts socat: a pseudo-terminal linked as FOLDER/COMn (the program's working folder, where
#   Mono opens "COMn"), whose other end is DEVICE-COMMAND's stdin and stdout; prints socat's pid
# - lists COMn under HKLM\HARDWARE\DEVICEMAP\SERIALCOMM in the Mono registry folder REGISTRY
#   (Mono's own is /etc/mono/registry; another one needs MONO_REGISTRY_PATH=REGISTRY)
set -euo pipefail
com=$1 folder=$2 registry=$3
shift 3
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$here/bin"
[ "$here/bin/ptymodem.so" -nt "$here/ptymodem.c" ] ||
  gcc -shared -fPIC -O2 -o "$here/bin/ptymodem.so" "$here/ptymodem.c" -ldl

key="$registry/LocalMachine/hardware/devicemap/serialcomm"
mkdir -p "$key"
[ -f "$key/values.xml" ] || printf '<values>\n</values>\n' > "$key/values.xml"
if ! grep -q ">$com</value>" "$key/values.xml"; then
  { grep -v '</values>' "$key/values.xml"
    printf '<value name="\\Device\\Serial_%s" type="string">%s</value>\n</values>\n' "$com" "$com"
  } > "$key/values.new"
  mv "$key/values.new" "$key/values.xml"
fi

rm -f "$folder/$com"
socat pty,raw,echo=0,link="$folder/$com" EXEC:"$*" >/dev/null 2>&1 &
for _ in $(seq 50); do [ -e "$folder/$com" ] && break; sleep 0.1; done
echo $!
