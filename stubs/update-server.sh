#!/usr/bin/env bash
# Stand-in for the update server (www.updates.example and download.updates.example): points both names at
# this machine in /etc/hosts (as root, once) and serves stubs/update-server/ on 127.0.0.1:80 with Python's
# http.server and on port 21 with stubs/ftp-server.py. With a command it serves while the command runs, then
# stops the servers it started, and exits with the command's code; without one it serves until stopped. A
# server already on port 80 or 21 is used as it is.
set -u
here=$(cd "$(dirname "$0")" && pwd)
hosts='127.0.0.1 www.updates.example download.updates.example'
grep -qxF "$hosts" /etc/hosts || echo "$hosts" >> /etc/hosts
up() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
pids=
if ! up 80; then
  python3 -m http.server 80 --bind 127.0.0.1 --directory "$here/update-server" > /dev/null 2>&1 &
  pids=$!
fi
if ! up 21; then
  /usr/bin/python3 "$here/ftp-server.py" "$here/update-server" > /dev/null 2>&1 &
  pids="$pids $!"
fi
for _ in $(seq 50); do up 80 && up 21 && break; sleep 0.2; done
[ $# -gt 0 ] || { [ -z "$pids" ] || wait $pids; exit; }
"$@"
rc=$?
[ -z "$pids" ] || kill $pids
exit $rc
