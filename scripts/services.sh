#!/bin/bash
# Starts and stops the services the program needs on this machine: MariaDB (127.0.0.1:3307, data
# in run/mariadb, database crm loaded fresh from db/*.sql) and the SQL Server stand-in
# (stubs/SqlServer/bin/SqlServer.exe, TDS on 127.0.0.1:14330), the map-report server stand-in (stubs/MapReport on
# 127.0.0.1:8009) and the SMTP sink (aiosmtpd on 127.0.0.1:25, the
# port the portal's System.Web.Mail uses; each mail a file in run/mail/new), the company register stand-in
# (127.0.0.1:8095) and the help desk stand-in (stubs/HelpDesk on 127.0.0.1:8096; each report appended to
# run/helpdesk.txt). Usage: scripts/services.sh start|stop
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/run"
DATA="$RUN/mariadb"
SOCK="$RUN/mariadb.sock"
DBPORT=3307
TDSPORT=14330
MAPPORT=8009
SMTPHOST=127.0.0.1
REGPORT=8095
HELPPORT=8096

wait_port() { # port seconds [host]
    for i in $(seq 1 $(( $2 * 5 ))); do
        (exec 3<>/dev/tcp/${3:-127.0.0.1}/$1) 2>/dev/null && return 0
        sleep 0.2
    done
    return 1
}

stop_pid() { # pidfile
    [ -f "$1" ] || return 0
    local pid; pid=$(cat "$1")
    if kill -0 "$pid" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 1 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
    fi
    rm -f "$1"
}

start() {
    mkdir -p "$RUN"
    stop_pid "$RUN/sqlserver.pid"
    if ! [ -f "$RUN/mariadb.pid" ] || ! kill -0 "$(cat "$RUN/mariadb.pid")" 2>/dev/null; then
        if [ ! -d "$DATA/mysql" ]; then
            rm -rf "$DATA"
            mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DATA" --lower-case-table-names=1 \
                --auth-root-authentication-method=normal --skip-test-db > "$RUN/mariadb-install.log" 2>&1
        fi
        mariadbd --no-defaults --user="$(id -un)" --datadir="$DATA" --bind-address=127.0.0.1 \
            --port=$DBPORT --socket="$SOCK" --pid-file="$RUN/mariadb.pid" --skip-name-resolve \
            --log-error="$RUN/mariadb.log" --character-set-server=utf8mb4 \
            --collation-server=utf8mb4_unicode_ci --lower-case-table-names=1 > /dev/null 2>&1 &
        for i in $(seq 1 150); do
            mariadb --no-defaults --default-character-set=utf8mb4 -S "$SOCK" -uroot -e 'SELECT 1' >/dev/null 2>&1 && break
            sleep 0.2
        done
        mariadb --no-defaults --default-character-set=utf8mb4 -S "$SOCK" -uroot -e 'SELECT 1' >/dev/null || { echo "MariaDB did not start, see $RUN/mariadb.log" >&2; exit 1; }
    fi
    mariadb --no-defaults --default-character-set=utf8mb4 -S "$SOCK" -uroot -e 'DROP DATABASE IF EXISTS crm; CREATE DATABASE crm CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;'
    for f in "$ROOT"/db/*.sql; do
        [ -e "$f" ] || continue
        mariadb --no-defaults --default-character-set=utf8mb4 -S "$SOCK" -uroot crm < "$f" || { echo "loading $f failed" >&2; exit 1; }
    done
    # the register plugin stand-in (stubs/Registers), stored where the portal loads it from (db/15-registers.sql)
    REG="$ROOT/stubs/Registers/bin/Debug/net48"
    if [ -f "$REG/Registers.dll" ] && [ -f "$REG/Registers.pdb" ]; then
        mariadb --no-defaults -S "$SOCK" -uroot crm -e "INSERT INTO REG_Assembly (AssemblyId, Content) VALUES ('Registers.dll', 0x$(od -An -v -tx1 "$REG/Registers.dll" | tr -d ' \n')), ('Registers.pdb', 0x$(od -An -v -tx1 "$REG/Registers.pdb" | tr -d ' \n'))"
    fi
    EXE="$ROOT/stubs/SqlServer/bin/SqlServer.exe"
    [ -f "$EXE" ] || { echo "$EXE is missing: build stubs/SqlServer/SqlServer.csproj first" >&2; exit 1; }
    nohup mono "$EXE" > "$RUN/sqlserver.log" 2>&1 &
    echo $! > "$RUN/sqlserver.pid"
    wait_port $TDSPORT 30 || { echo "the SQL Server stand-in did not start, see $RUN/sqlserver.log" >&2; exit 1; }
    # the map-report server stand-in (stubs/MapReport), where MapReportServiceUrl of web/web.config points
    stop_pid "$RUN/mapreport.pid"
    nohup mono "$ROOT/stubs/WebServer/bin/WebServer.exe" --address 127.0.0.1 --port $MAPPORT --root "$ROOT/stubs/MapReport" > "$RUN/mapreport.log" 2>&1 &
    echo $! > "$RUN/mapreport.pid"
    wait_port $MAPPORT 30 || { echo "the map-report stand-in did not start, see $RUN/mapreport.log" >&2; exit 1; }
    stop_pid "$RUN/smtp.pid"
    mkdir -p "$RUN/mail/tmp" "$RUN/mail/new" "$RUN/mail/cur"
    # aiosmtpd, taking the body lines that end in a bare LF (as System.Web.Mail sends them) as the servers of the time did
    nohup /usr/bin/python3 -c 'import sys; from aiosmtpd import smtp, main; smtp.SMTP.line_length_limit = 1 << 20; main.main(sys.argv[1:])' \
        -n -l $SMTPHOST:25 -c aiosmtpd.handlers.Mailbox "$RUN/mail" > "$RUN/smtp.log" 2>&1 &
    echo $! > "$RUN/smtp.pid"
    wait_port 25 30 $SMTPHOST || { echo "the SMTP sink did not start, see $RUN/smtp.log" >&2; exit 1; }
    stop_pid "$RUN/register.pid"
    nohup /usr/bin/python3 "$ROOT/stubs/CompanyRegister/register.py" 127.0.0.1 $REGPORT > "$RUN/register.log" 2>&1 &
    echo $! > "$RUN/register.pid"
    wait_port $REGPORT 30 || { echo "the company register stand-in did not start, see $RUN/register.log" >&2; exit 1; }
    # the help desk stand-in, where HelpDeskErrorReportingURL of web/web.config points
    stop_pid "$RUN/helpdesk.pid"
    nohup /usr/bin/python3 "$ROOT/stubs/HelpDesk/helpdesk.py" 127.0.0.1 $HELPPORT "$RUN/helpdesk.txt" > "$RUN/helpdesk.log" 2>&1 &
    echo $! > "$RUN/helpdesk.pid"
    wait_port $HELPPORT 30 || { echo "the help desk stand-in did not start, see $RUN/helpdesk.log" >&2; exit 1; }
    echo "MariaDB on 127.0.0.1:$DBPORT, SQL Server stand-in on 127.0.0.1:$TDSPORT, map-report stand-in on 127.0.0.1:$MAPPORT, SMTP sink on $SMTPHOST:25, company register on 127.0.0.1:$REGPORT, help desk on 127.0.0.1:$HELPPORT"
}

stop() {
    stop_pid "$RUN/helpdesk.pid"
    stop_pid "$RUN/register.pid"
    stop_pid "$RUN/smtp.pid"
    stop_pid "$RUN/mapreport.pid"
    stop_pid "$RUN/sqlserver.pid"
    stop_pid "$RUN/mariadb.pid"
}

case "$1" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
