#!/bin/bash
# Installs what the program needs on a clean Debian machine: Mono,
# MariaDB (behind the SQL Server stand-in) and Xvfb for the WinForms program.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete mariadb-server xvfb >/dev/null
