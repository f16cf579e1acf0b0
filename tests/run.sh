#!/bin/bash
# Builds the library, the program and the tests, then runs the tests under mono inside xvfb-run,
# from the tests' build folder with what the start gives the program (stubs/build.sh, C:\Windows,
# ComSpec). The help test runs inside stubs/helphost.sh (the .chm file association), the rest outside
# it. The mail servers must be running (bash stubs/mailservers.sh start). Extra arguments go to xunit.
set -e
cd "$(dirname "$0")/.."
ROOT=$PWD
BIN=$ROOT/tests/bin/Debug/net48
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
bash stubs/build.sh "$BIN"
mkdir -p "$BIN/C:\\Windows"
touch "$BIN/C:\\Windows/win.ini"
export ComSpec=$BIN/cmd MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit LANG=C.UTF-8
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
cd "$BIN"
# the test processes get a HOME of their own, made fresh on each run: nothing an earlier run left in the
# user's settings (Mono's remembered dialog folder in ~/.mono/mwf_config, the program's data) is read
rm -rf "$BIN/home" && mkdir "$BIN/home"
export HOME=$BIN/home
set +e
rm -f /tmp/vallerex-tests*.xml
if [ $# -gt 0 ]; then
	xvfb-run -a mono "$runner" vallerex.Tests.dll -noshadow -parallel none -xml /tmp/vallerex-tests1.xml "$@"
else
	xvfb-run -a mono "$runner" vallerex.Tests.dll -noshadow -parallel none -notrait Host=help -xml /tmp/vallerex-tests1.xml
	xvfb-run -a "$ROOT/stubs/helphost.sh" mono "$runner" vallerex.Tests.dll -noshadow -parallel none -trait Host=help -xml /tmp/vallerex-tests2.xml
fi
python3 - <<'PY'
import glob, sys, xml.etree.ElementTree as E
p = f = 0
for x in sorted(glob.glob('/tmp/vallerex-tests*.xml')):
    for a in E.parse(x).getroot().iter('assembly'):
        p += int(a.get('passed') or 0); f += int(a.get('failed') or 0) + int(a.get('errors') or 0)
if p + f == 0: f = 1
print(f"{p} passed, {f} failed")
sys.exit(1 if f else 0)
PY
