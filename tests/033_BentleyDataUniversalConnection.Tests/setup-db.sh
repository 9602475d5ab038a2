#!/usr/bin/env bash
# Prepares what the 033 tests reach through the Oracle stand-in: a running PostgreSQL, the role and database budbc
# (password budbc) with the views of budbc.sql, and the ODBC data source BUDBC pointing at them.
# Needs Debian's postgresql, unixodbc and odbc-postgresql; run as root.
set -e
cd "$(dirname "$0")"
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 30); do pg_isready -q && break; sleep 1; done
su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname = 'budbc'\"" | grep -q 1 \
    || su postgres -c "psql -qc \"create role budbc login password 'budbc'\""
su postgres -c "psql -qtAc \"select 1 from pg_database where datname = 'budbc'\"" | grep -q 1 \
    || su postgres -c "createdb -O budbc budbc"
PGPASSWORD=budbc psql -q -h localhost -U budbc -d budbc -f budbc.sql
grep -q '^\[BUDBC\]' /etc/odbc.ini 2>/dev/null || cat >> /etc/odbc.ini <<'INI'
[BUDBC]
Driver = PostgreSQL Unicode
Servername = localhost
Port = 5432
Database = budbc
INI
