#!/bin/bash
# Starts MariaDB where it isn't running, then creates the database (default: dispenser), the
# program's user and the LinkWaitEntity table. Harmless to run again.
# Usage: bash src/Database/setup.sh [database]
set -e
database=${1:-dispenser}
as_root() { if [ "$(id -u)" = 0 ]; then "$@"; else sudo "$@"; fi; }
as_root mysqladmin ping >/dev/null 2>&1 || as_root service mariadb start
as_root mysql <<SQL
CREATE DATABASE IF NOT EXISTS \`$database\`;
CREATE USER IF NOT EXISTS 'dispenser'@'localhost' IDENTIFIED BY 'dispenser';
GRANT ALL PRIVILEGES ON \`$database\`.* TO 'dispenser'@'localhost';
SQL
as_root mysql "$database" < "$(dirname "$0")/LinkWaitEntity.sql"
