#!/bin/bash
# The one start command: builds vallerex.exe (dotnet build does only what is needed), starts the
# mail servers, puts the stand-ins beside the program and runs it from its build folder
# under mono, with what the Windows host would give it.
cd "$(dirname "$0")" || exit 1
ROOT=$PWD
BIN=$ROOT/vallerex/bin/Debug/net48
dotnet build vallerex/vallerex.csproj -nologo -v q || exit 1
# Mail servers (POP3/IMAP/SMTP on localhost): stubs/mailservers.sh
[ -f stubs/mailservers.sh ] && { bash stubs/mailservers.sh start || echo "start.sh: mail servers did not start" >&2; }
# Stand-ins beside the program: browser engine mono-webkit.dll, command shell, xdoc2txt.exe, help viewer
[ -f stubs/build.sh ] && { bash stubs/build.sh "$BIN" || exit 1; }
# The splash lists the Windows folder: a folder literally named C:\Windows in the program's folder
mkdir -p "$BIN/C:\\Windows"
touch "$BIN/C:\\Windows/win.ini" "$BIN/C:\\Windows/system.ini"
# The command shell that Form2 runs xdoc2txt through (%ComSpec%)
export ComSpec=${ComSpec:-$BIN/cmd}
export MONO_IOMAP=all
export MONO_BROWSER_ENGINE=webkit
# Help (Process.Start("vallerex.chm")) opens through the stand-in for the .chm file association
HELPHOST=
[ -f stubs/helphost.sh ] && HELPHOST="sh $ROOT/stubs/helphost.sh"
cd "$BIN" || exit 1
if [ -z "$DISPLAY" ]; then
	exec $HELPHOST xvfb-run -a mono vallerex.exe "$@"
fi
exec $HELPHOST mono vallerex.exe "$@"
