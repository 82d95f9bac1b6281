#!/bin/bash
# The project's commands.  ./run.sh test   builds everything and runs all tests.
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
NUNIT=~/.nuget/packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe

build() {
	dotnet build "$ROOT/tests/Hr.Tests/Hr.Tests.csproj" -nologo -v q
}

case "$1" in
test)
	build
	mono "$NUNIT" "$ROOT/tests/Hr.Tests/bin/Debug/net48/Hr.Tests.dll" --noresult --workers=1
	;;
*)
	echo "usage: $0 test" >&2; exit 2
	;;
esac
