#!/usr/bin/env bash
# Stand-in for the update server (www.updates.example and download.updates.example): points both names at
# this machine in /etc/hosts (as root, once) and serves stubs/update-server/ on 127.0.0.1:80 with Python's
# http.server. With a command it serves while the command runs, then stops the server it started, and exits
# with the command's code; without one it serves until stopped. A server already on port 80 is used as it is.
set -u
here=$(cd "$(dirname "$0")" && pwd)
hosts='127.0.0.1 www.updates.example download.updates.example'
grep -qxF "$hosts" /etc/hosts || echo "$hosts" >> /etc/hosts
up() { (exec 3<>/dev/tcp/127.0.0.1/80) 2>/dev/null; }
pid=
if ! up; then
  python3 -m http.server 80 --bind 127.0.0.1 --directory "$here/update-server" > /dev/null 2>&1 &
  pid=$!
  for _ in $(seq 50); do up && break; sleep 0.2; done
fi
[ $# -gt 0 ] || { [ -z "$pid" ] || wait "$pid"; exit; }
"$@"
rc=$?
[ -z "$pid" ] || kill "$pid"
exit $rc
