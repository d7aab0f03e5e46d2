#!/bin/bash
# Builds the whole solution and runs every test under Mono inside a virtual X display.
# Ends with the line "Tests: N passed, N failed"; exits non-zero on any failure.
set -u
root="$(cd "$(dirname "$0")/.." && pwd)"
cd "$root"
export MONO_IOMAP=all
dotnet build Sellania.sln -c Release -nologo -v q || exit 1
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mkdir -p tests/TestResults
rm -f tests/TestResults/results.xml
xvfb-run -a mono "$runner" tests/bin/Release/Sellania.Tests.dll -noshadow -xml tests/TestResults/results.xml "$@"
status=$?
if [ -f tests/TestResults/results.xml ]; then
    passed=$(grep -o '<assembly [^>]*' tests/TestResults/results.xml | sed -n 's/.* passed="\([0-9]*\)".*/\1/p' | paste -sd+ | bc)
    failed=$(grep -o '<assembly [^>]*' tests/TestResults/results.xml | sed -n 's/.* failed="\([0-9]*\)".*/\1/p' | paste -sd+ | bc)
else
    passed=0
    failed=1
fi
echo "Tests: ${passed:-0} passed, ${failed:-0} failed"
[ "$status" -eq 0 ] && [ "${failed:-1}" -eq 0 ]
