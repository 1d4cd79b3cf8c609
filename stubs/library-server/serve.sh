#!/usr/bin/env bash
# Stand-in for the vendor's library servers: a MariaDB database mydomains_docs (from
# 004_gTools/db/create.sql and schema.sql, then any SQL files named in GTOOLS_DB_SQL, e.g.
# stubs/library-server/sample.sql), a static HTTP server over stubs/library-server/files/ and the
# upload (FTP) server, all on 127.0.0.1. It runs the given command while they serve, then stops
# them and drops the data. Run it inside a network namespace of your own: the servers bind that
# namespace's loopback. Ports: GTOOLS_DB_PORT (3306), GTOOLS_HTTP_PORT (8080), GTOOLS_FTP_PORT
# (2121). With GTOOLS_LIBRARY=private the program's library folder (/usr/share/Brivelor Home
# Systems) is a fresh tmpfs that only the command sees, and its gTools/gTools.ini points the
# program at these servers.
set -euo pipefail
if [ "${GTOOLS_LIBRARY:-}" = private ] && [ -z "${GTOOLS_UNSHARED:-}" ]; then
  GTOOLS_UNSHARED=1 exec unshare --mount --propagation private bash "$0" "$@"
fi
here=$(cd "$(dirname "$0")" && pwd)
db_port=${GTOOLS_DB_PORT:-3306}
http_port=${GTOOLS_HTTP_PORT:-8080}
ftp_port=${GTOOLS_FTP_PORT:-2121}
tmp=$(mktemp -d /tmp/gtools-server.XXXXXX)
db=; http=; ftp=
cleanup() { kill $db $http $ftp 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$tmp"; }
trap cleanup EXIT
trap 'exit 143' TERM INT HUP

mariadb-install-db --no-defaults --user=root --datadir="$tmp/db" >"$tmp/install.log" 2>&1
mariadbd --no-defaults --user=root --datadir="$tmp/db" --bind-address=127.0.0.1 --port="$db_port" \
  --socket="$tmp/sock" --pid-file="$tmp/pid" --log-error="$tmp/error.log" >"$tmp/db.log" 2>&1 &
db=$!
python3 -m http.server "$http_port" --bind 127.0.0.1 --directory "$here/files" >"$tmp/http.log" 2>&1 &
http=$!
# The upload server (files.example in the code): Debian's pyftpdlib, run by Debian's own python3, over
# a fresh folder that the command finds as GTOOLS_FTP_ROOT, with the user and password the code sends.
export GTOOLS_FTP_ROOT=$tmp/ftp; mkdir "$GTOOLS_FTP_ROOT"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$ftp_port" -w -d "$GTOOLS_FTP_ROOT" \
  -u FTP_USER_PLACEHOLDER -P FTP_PASSWORD_PLACEHOLDER >"$tmp/ftp.log" 2>&1 &
ftp=$!
sql() { mariadb --no-defaults --socket="$tmp/sock" -uroot "$@"; }
for i in $(seq 150); do sql -e 'select 1' >/dev/null 2>&1 && break; sleep 0.1; done
sql < "$here/../../004_gTools/db/create.sql"
for f in "$here/../../004_gTools/db/schema.sql" ${GTOOLS_DB_SQL:-}; do sql mydomains_docs < "$f"; done

if [ "${GTOOLS_LIBRARY:-}" = private ]; then
  lib="/usr/share/Brivelor Home Systems"
  mkdir -p "$lib"
  mount -t tmpfs tmpfs "$lib"
  mkdir -p "$lib/gToolsLibrary/gTools"
  url=http://127.0.0.1:$http_port
  printf '%s\n' DB_Host=127.0.0.1 DB_Port=$db_port URL_IR_Lib_Server=$url/IRLibrary/ URL_Serial_Lib_Server=$url/SerialLibrary/ \
    URL_Catalog_Lib_Server=$url/Catalog/ URL_Icon_Lib_Server=$url/IconLibrary/ URL_Firmware_Lib_Server=$url/Firmware/ \
    URL_Help_Lib_Server=$url/HelpLibrary/ URL_Language_Lib_Server=$url/Language_Library/ \
    FTP_Location=//127.0.0.1:$ftp_port/supportdocs/ > "$lib/gToolsLibrary/gTools/gTools.ini"
  cp "$here/../../004_gTools/gTools/Categories.dat" "$lib/gToolsLibrary/gTools/"
fi
"$@"
