#!/bin/sh
# Starts UpdatePackage.exe as its user does, here under Mono (run ./build.sh first):
#   ./start-wizard.sh [working folder]
# The working folder (default /tmp/lantera-wizard) gets the stand-in installation as "LanteRa 6.1"
# unless it has one, so that the wizard preselects it as the default installation folder. The
# Windows API stand-in (stubs/winapi) is preloaded, and as root the PDF printer is set up
# (start-printer.sh). Without DISPLAY, the wizard gets an Xvfb of
# its own on :99.
set -e
repo=$(cd "$(dirname "$0")" && pwd)
work=${1:-/tmp/lantera-wizard}
winapi="$repo/stubs/winapi/build"

# The printer for Print... on the start page.
[ "$(id -u)" != 0 ] || "$repo/start-printer.sh"

[ -d "$work/LanteRa 6.1" ] || "$repo/stubs/lantera/make-installation.sh" "$work/LanteRa 6.1"

if [ -z "$DISPLAY" ]; then
  Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
  export DISPLAY=:99
  echo "The wizard runs on display :99."
fi

cd "$work"
MONO_IOMAP=all LD_PRELOAD="$winapi/libwinapi.so" LD_LIBRARY_PATH="$winapi" \
  mono "$repo/001_UpdatePackage/src/bin/Debug/net48/UpdatePackage.exe"
