#!/usr/bin/env bash
# Makes the local PostgreSQL that appsettings.json names ready: installs Debian's postgresql
# where it is missing, starts its cluster where none is running and gives the user postgres
# the password "postgres". The API applies its migrations (and creates its database) at start.
set -euo pipefail

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi

if [ -z "$(pg_lsclusters -h)" ]; then
  pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -n 1)" main
fi

read -r version cluster port status _ <<<"$(pg_lsclusters -h | head -n 1)"
if [ "$status" != "online" ]; then
  # A down cluster holds no socket: a lock file left by a stopped machine is stale, and its
  # PID may now be another process's, which would refuse the start.
  rm -f "/var/run/postgresql/.s.PGSQL.$port.lock"
  pg_ctlcluster "$version" "$cluster" start
fi

runuser -u postgres -- psql -p "$port" -qc "ALTER USER postgres PASSWORD 'postgres'"
