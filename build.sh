#!/usr/bin/env bash
# Builds the whole solution (parts, stand-ins, tests), then runs every test assembly under Mono with the xunit
# console runner, in a virtual display when there is none. Ends with the line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Native stand-ins: each stubs/native/NAME.c becomes bin/libNAME.so, which Mono finds through LD_LIBRARY_PATH.
mkdir -p bin
for c in stubs/native/*.c; do
  gcc -shared -fPIC -O1 -o "bin/lib$(basename "${c%.c}").so" "$c" -lm || exit 1
done
export LD_LIBRARY_PATH="$PWD/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
# Databases the tests reach (PostgreSQL through ODBC) and the report tests' printer (CUPS): each test folder's setup
# script prepares its own.
for s in tests/*/setup-db.sh tests/*/pgsetup.sh tests/*/setup-printer.sh; do
  [ -f "$s" ] && { bash "$s" || exit 1; }
done
dotnet build Project.sln -nologo -clp:ErrorsOnly -m || exit 1
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
display=()
[ -n "${DISPLAY:-}" ] || display=(xvfb-run -a)
# Each test assembly runs in its own runner process: the parts keep process-wide state (the host session, native
# stand-ins, GL contexts), and one runner for all of them trips Mono's type loader. Its HOME is a new, empty folder,
# as on a machine where nothing ran before: no test reads what an earlier run left there.
failed=()
rm -rf tests/results && mkdir -p tests/results
for dll in tests/*/bin/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  home=$(mktemp -d)
  HOME="$home" timeout 900 "${display[@]}" mono "$runner" "$dll" -noshadow -xml "tests/results/$name.xml" || failed+=("$name (exit $?)")
  rm -rf "$home"
done
count () { cat tests/results/*.xml 2>/dev/null | grep -o '<assembly [^>]*' | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*' | awk '{ n += $1 } END { print n + 0 }'; }
# Each run that did not pass is named with its exit code: a failed test, a crash, or 124 when its time ran out (the
# tests of a run that wrote no results are not counted below).
[ ${#failed[@]} -eq 0 ] || echo "Runs that did not pass: ${failed[*]}"
echo "$(count passed) passed, $(count failed) failed"
[ ${#failed[@]} -eq 0 ]
