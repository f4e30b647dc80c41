#!/bin/bash
# Installs what the program needs on a clean Debian machine: Mono,
# MariaDB (behind the SQL Server stand-in), Xvfb for the WinForms program, xdg-utils for its log viewer (xdg-open) and an SMTP sink (aiosmtpd) for the portal's mails.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete mariadb-server xvfb xdg-utils python3-aiosmtpd >/dev/null
