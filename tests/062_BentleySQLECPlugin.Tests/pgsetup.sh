#!/usr/bin/env bash
# Prepares the PostgreSQL database the database tests use (role and database "ectest", password "ectest") on
# localhost:5432, starting Debian's cluster when nothing listens there. Needs postgresql, unixodbc, odbc-postgresql.
set -euo pipefail
if ! pg_isready -q -h localhost -p 5432; then
  pg_ctlcluster 15 main start
  for i in $(seq 20); do pg_isready -q -h localhost -p 5432 && break; sleep 0.5; done
fi
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
SELECT 'CREATE ROLE ectest LOGIN PASSWORD ''ectest''' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'ectest') \gexec
SELECT 'CREATE DATABASE ectest OWNER ectest' WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'ectest') \gexec
SQL
