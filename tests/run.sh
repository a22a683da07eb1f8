#!/bin/sh
# Builds the program and the tests, then runs the tests under Xvfb.
set -e
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:quiet EncryptEasy.csproj
mkdir -p tests/bin
cp bin/EncryptEasy.exe tests/bin/
mcs -nologo -out:tests/bin/Tests.exe -r:tests/bin/EncryptEasy.exe -r:System.Drawing.dll -r:System.Windows.Forms.dll tests/Tests.cs
xvfb-run -a mono tests/bin/Tests.exe Show a b
