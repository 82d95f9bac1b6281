#!/bin/bash
# The project's commands (see README.md):
#   ./run.sh test    builds everything and runs all tests
#   ./run.sh web     starts the job site
#   ./run.sh SomeSchedules | CardResults | SomeSalaries   opens that HR screen
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
NUNIT=~/.nuget/packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe
SQLSERVER=$ROOT/stubs/SqlServer
mkdir -p "$RUN"

setting() { grep -o "\"$2\": *[0-9]*" "$1" | grep -o '[0-9]*$'; }

wait_port() {
	for i in $(seq 100); do
		(exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
		sleep 0.3
	done
	echo "nothing listens on port $1" >&2; return 1
}

stop() {
	[ -f "$RUN/$1.pid" ] && kill "$(cat "$RUN/$1.pid")" 2>/dev/null || true
	rm -f "$RUN/$1.pid"
}

# PostgreSQL and the SQL Server stand-in, which creates its catalogs' databases when missing.
start_db() {
	pg_ctlcluster 15 main start 2>/dev/null || true
	su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='hr'\"" | grep -q 1 ||
		su postgres -c "psql -qc \"create role hr login createdb password 'hr'\""
	dotnet build "$SQLSERVER/SqlServer.csproj" -nologo -v q
	stop sqlserver
	dotnet "$SQLSERVER/bin/Debug/net10.0/SqlServer.dll" "$SQLSERVER/settings.json" > "$RUN/sqlserver.log" 2>&1 &
	echo $! > "$RUN/sqlserver.pid"
	wait_port "$(setting "$SQLSERVER/settings.json" Port)"
}

# The job site: fastcgi-mono-server4 behind nginx (ports in conf/nginx.conf), at /asp.
start_web() {
	dotnet build "$ROOT/src/Hr/Hr.csproj" -nologo -v q
	stop fastcgi; stop nginx
	sed "s|@RUN@|$RUN|g; s|@SITE@|$ROOT/src/Hr|g" "$ROOT/conf/nginx.conf" > "$RUN/nginx.conf"
	FASTCGI=$(grep -o 'fastcgi_pass 127.0.0.1:[0-9]*' "$RUN/nginx.conf" | grep -o '[0-9]*$')
	fastcgi-mono-server4 /applications=/asp:"$ROOT/src/Hr" /socket=tcp:127.0.0.1:$FASTCGI > "$RUN/fastcgi.log" 2>&1 &
	echo $! > "$RUN/fastcgi.pid"
	nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
	echo $! > "$RUN/nginx.pid"
	WEB=$(grep -o 'listen 127.0.0.1:[0-9]*' "$RUN/nginx.conf" | grep -o '[0-9]*$')
	wait_port "$FASTCGI"
	wait_port "$WEB"
	SITE=http://127.0.0.1:$WEB/asp/Login.aspx
}

# An X display for the HR screens: the user's, else Xvfb :99.
start_x() {
	[ -n "$DISPLAY" ] && return 0
	export DISPLAY=:99
	if [ ! -e /tmp/.X11-unix/X99 ]; then
		Xvfb :99 -screen 0 1024x768x24 > "$RUN/xvfb.log" 2>&1 &
		echo $! > "$RUN/xvfb.pid"
		sleep 1
	fi
}

case "$1" in
test)
	dotnet build "$ROOT/tests/Hr.Tests/Hr.Tests.csproj" -nologo -v q
	trap 'stop sqlserver; stop fastcgi; stop nginx; stop xvfb' EXIT
	pg_ctlcluster 15 main start 2>/dev/null || true
	stop sqlserver
	for db in hrweb hrdesk; do su postgres -c "dropdb --if-exists $db"; done
	start_db
	start_web
	curl -s -o /dev/null "$SITE"
	start_x
	mono "$NUNIT" "$ROOT/tests/Hr.Tests/bin/Debug/net48/Hr.Tests.dll" --noresult --workers=1
	;;
web)
	trap 'stop sqlserver; stop fastcgi; stop nginx' EXIT
	start_db
	start_web
	echo "The job site: $SITE (Ctrl-C stops it)"
	wait
	;;
SomeSchedules|CardResults|SomeSalaries)
	trap 'stop sqlserver; stop xvfb' EXIT
	dotnet build "$ROOT/src/Desktop/HR.Desktop.csproj" -nologo -v q
	start_db
	start_x
	mono "$ROOT/src/Desktop/bin/Debug/net48/HR.Desktop.exe" "$1"
	;;
*)
	echo "usage: $0 test|web|SomeSchedules|CardResults|SomeSalaries" >&2; exit 2
	;;
esac
