#!/bin/sh
# Builds the stand-ins for what the Windows host gives the program into OUTDIR (the program's or the tests'
# bin folder): mono-webkit.dll (HTML engine), cmd (command shell, %ComSpec%), xdoc2txt.exe (document text).
# Usage: stubs/build.sh OUTDIR
set -e
d=$(dirname "$0")
mkdir -p "$1"
mcs -nologo -target:library -r:/usr/lib/mono/4.5/Mono.WebBrowser.dll -out:"$1/mono-webkit.dll" "$d"/mono-webkit/*.cs
mcs -nologo -r:System.IO.Compression.dll -r:System.IO.Compression.FileSystem.dll -out:"$1/xdoc2txt.exe" "$d/xdoc2txt.cs"
cp "$d/cmd" "$1/cmd"
chmod +x "$1/cmd" "$1/xdoc2txt.exe"
