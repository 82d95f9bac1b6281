#!/bin/bash
# The project's commands (see README.md):
#   ./run.sh test    builds everything and runs all tests
#   ./run.sh web     starts the job site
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

case "$1" in
test)
	dotnet build "$ROOT/tests/Hr.Tests/Hr.Tests.csproj" -nologo -v q
	trap 'stop sqlserver; stop fastcgi; stop nginx' EXIT
	pg_ctlcluster 15 main start 2>/dev/null || true
	for db in hrweb; do su postgres -c "dropdb --if-exists $db"; done
	start_db
	start_web
	curl -s -o /dev/null "$SITE"
	mono "$NUNIT" "$ROOT/tests/Hr.Tests/bin/Debug/net48/Hr.Tests.dll" --noresult --workers=1
	;;
web)
	trap 'stop sqlserver; stop fastcgi; stop nginx' EXIT
	start_db
	start_web
	echo "The job site: $SITE (Ctrl-C stops it)"
	wait
	;;
*)
	echo "usage: $0 test|web" >&2; exit 2
	;;
esac
