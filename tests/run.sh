#!/usr/bin/env bash
# Installs what is missing, builds the program, the board stand-in and the tests, and runs the
# tests under mono inside Xvfb with stubs/ptymodem.so preloaded.
set -eu
cd "$(dirname "$0")/.."
missing=
for package in mono-complete xvfb xauth socat gcc; do
  dpkg -s $package > /dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
  sudo=; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y $missing
fi
dotnet build drareria.sln
cc -shared -fPIC -o stubs/ptymodem.so stubs/ptymodem.c -ldl
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
cd tests/bin/Debug/net48
xvfb-run -a env LD_PRELOAD="$OLDPWD/stubs/ptymodem.so" mono "$runner" drareria.Tests.dll
