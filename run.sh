#!/usr/bin/env bash
# bash run.sh test     installs what is missing (Debian), starts MariaDB and the migration-server stand-in, runs the tests
# bash run.sh example  the same, loads example/sample.sql and runs the example program
set -euo pipefail
cd "$(dirname "$0")"
what=${1:-test}

if ! dpkg -s mono-complete xvfb xauth mariadb-server >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth mariadb-server >/dev/null
fi

# MariaDB: the one that runs on 127.0.0.1:3306, else our own with its own data folder
data=${TMPDIR:-/tmp}/migrate_common-mariadb
sock=/run/mysqld/mysqld.sock
[ -S "$data/mysqld.sock" ] && sock=$data/mysqld.sock
if ! mariadb-admin --protocol=tcp -h 127.0.0.1 -P 3306 ping >/dev/null 2>&1; then
    [ -d "$data/mysql" ] || mariadb-install-db --user="$(id -un)" --datadir="$data" >/dev/null
    mariadbd --user="$(id -un)" --datadir="$data" --socket="$data/mysqld.sock" --bind-address=127.0.0.1 --port=3306 >"$data.log" 2>&1 &
    sock=$data/mysqld.sock
    for i in $(seq 60); do mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
fi
mariadb -uroot --socket="$sock" <<'SQL'
CREATE DATABASE IF NOT EXISTS migrate_test;
CREATE USER IF NOT EXISTS 'migrate'@'localhost' IDENTIFIED BY 'migrate';
CREATE USER IF NOT EXISTS 'migrate'@'127.0.0.1' IDENTIFIED BY 'migrate';
GRANT ALL ON migrate_test.* TO 'migrate'@'localhost', 'migrate'@'127.0.0.1';
GRANT ALL ON migrate_sample.* TO 'migrate'@'localhost', 'migrate'@'127.0.0.1';
SQL

# the migration-server stand-in, stopped when this script ends
dotnet build stubs/LogServer -nologo -v q -clp:NoSummary
mono stubs/LogServer/bin/Debug/net48/LogServer.exe 8909 &
server=$!
trap "kill $server" EXIT
for i in $(seq 50); do (echo >/dev/tcp/127.0.0.1/8909) 2>/dev/null && break; sleep 0.2; done

if [ "$what" = example ]; then
    mariadb -uroot --socket="$sock" <example/sample.sql
    dotnet build example -nologo -v q -clp:NoSummary
    xvfb-run -a mono example/bin/Debug/net48/example.exe
else
    xvfb-run -a dotnet test tests/migrate_common.Tests
fi
