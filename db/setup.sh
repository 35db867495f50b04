#!/usr/bin/env bash
# Starts the local PostgreSQL if needed, creates the role "rules" (password "rules") and the
# database (the first argument, "rules" when none is given) and loads db/schema.sql into it.
# Safe to run twice: an existing database is left as it is. RESET=1 drops the database first and
# loads the schema again.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
db=${1:-rules}

version=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_lsclusters -h | grep -q "^$version main"; then
    pg_createcluster "$version" main
fi
if ! pg_lsclusters -h | grep -q "^$version main .* online"; then
    pg_ctlcluster "$version" main start
fi

psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }

if [ "$(psql_admin "-c \"SELECT 1 FROM pg_roles WHERE rolname='rules'\"")" != "1" ]; then
    psql_admin "-c \"CREATE ROLE rules LOGIN PASSWORD 'rules'\""
fi
if [ "${RESET:-0}" = "1" ]; then
    psql_admin "-c \"DROP DATABASE IF EXISTS $db\""
fi
if [ "$(psql_admin "-c \"SELECT 1 FROM pg_database WHERE datname='$db'\"")" != "1" ]; then
    psql_admin "-c \"CREATE DATABASE $db OWNER rules\""
    PGPASSWORD=rules psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U rules -d "$db" -f "$here/schema.sql"
fi
echo "database $db ready on 127.0.0.1"
