#!/bin/bash
# Starts the private MariaDB of EPDB on 127.0.0.1:3307 (data in <root>/.db), if it isn't running,
# and loads schema.sql and seed.sql into an empty database.
#   db.sh          start (and load when empty)
#   db.sh reset    drop the database and load it again
#   db.sh stop
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
DATA="$ROOT/.db"
PORT=3307
SQL="mariadb --socket=$DATA/mysqld.sock -uroot"

if [ "$1" = stop ]; then
    mariadb-admin --socket="$DATA/mysqld.sock" -uroot shutdown 2>/dev/null || true
    exit 0
fi

if ! mariadb-admin --socket="$DATA/mysqld.sock" -uroot ping >/dev/null 2>&1; then
    if [ ! -d "$DATA/data/mysql" ]; then
        mkdir -p "$DATA"
        mariadb-install-db --user="$(id -un)" --datadir="$DATA/data" --auth-root-authentication-method=socket >/dev/null
    fi
    mariadbd --user="$(id -un)" --datadir="$DATA/data" --socket="$DATA/mysqld.sock" --pid-file="$DATA/mysqld.pid" \
        --bind-address=127.0.0.1 --port=$PORT --sql-mode=NO_ENGINE_SUBSTITUTION --character-set-server=utf8mb4 \
        --log-error="$DATA/error.log" >/dev/null 2>&1 &
    for i in $(seq 60); do
        mariadb-admin --socket="$DATA/mysqld.sock" -uroot ping >/dev/null 2>&1 && break
        sleep 0.5
    done
fi

if [ "$1" = reset ]; then
    $SQL -e "DROP DATABASE IF EXISTS DVPELEC"
fi
if ! $SQL -e "USE DVPELEC" 2>/dev/null; then
    $SQL -e "CREATE DATABASE DVPELEC CHARACTER SET utf8mb4;
             CREATE USER IF NOT EXISTS 'DVPELECADMIN'@'127.0.0.1' IDENTIFIED BY 'epdb-local';
             CREATE USER IF NOT EXISTS 'DVPELECADMIN'@'localhost' IDENTIFIED BY 'epdb-local';
             GRANT ALL ON DVPELEC.* TO 'DVPELECADMIN'@'127.0.0.1';
             GRANT ALL ON DVPELEC.* TO 'DVPELECADMIN'@'localhost';"
    $SQL DVPELEC < "$HERE/schema.sql"
    $SQL DVPELEC < "$HERE/seed.sql"
fi
