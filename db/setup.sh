#!/usr/bin/env bash
# Starts the local PostgreSQL if needed, creates the role and database "rules" (password "rules")
# and loads db/schema.sql into it. Safe to run twice: an existing database is left as it is.
# RESET=1 drops the database first and loads the schema again.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)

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
    psql_admin "-c \"DROP DATABASE IF EXISTS rules\""
fi
if [ "$(psql_admin "-c \"SELECT 1 FROM pg_database WHERE datname='rules'\"")" != "1" ]; then
    psql_admin "-c \"CREATE DATABASE rules OWNER rules\""
    PGPASSWORD=rules psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U rules -d rules -f "$here/schema.sql"
fi
echo "database rules ready on 127.0.0.1"
