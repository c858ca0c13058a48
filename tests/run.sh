#!/usr/bin/env bash
# Builds the program and the tests, then runs every test from the test output folder
# (Application.StartupPath is the runner's folder, so the program's data\ lands there).
set -o pipefail
cd "$(dirname "$0")"
dotnet build Tests.csproj -nologo -v q || exit 1
cd bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll -parallel none -noshadow | tee /tmp/xunit-out.txt
rc=$?
# The plain closing line: passed and failed counts from the runner's summary.
awk '/Tests  Total:/ { gsub(",", ""); t=$3; e=$5; f=$7; s=$9; print (t-e-f-s) " passed, " (f+e) " failed, " s " skipped" }' /tmp/xunit-out.txt
exit $rc
