#!/bin/sh
# Starts InstallationFinalizer.exe as its user does, here under Mono (run ./build.sh first):
#   ./start-finalizer.sh [arguments for ngen]
# It runs from the Tools/InstallationFinalizer folder of the stand-in installation in
# $LANTERA_WORKDIR (default /tmp/lantera-wizard, the folder that start-wizard.sh uses), which is
# laid out when missing; the freshly built InstallationFinalizer.exe is copied there first.
set -e
repo=$(cd "$(dirname "$0")" && pwd)
install="${LANTERA_WORKDIR:-/tmp/lantera-wizard}/LanteRa 6.1"
tool="$install/Tools/InstallationFinalizer"

[ -d "$install" ] || "$repo/stubs/lantera/make-installation.sh" "$install"
cp "$repo/002_InstallationFinalizer/src/bin/Debug/net48/InstallationFinalizer.exe" "$tool/"

cd "$tool"
exec mono InstallationFinalizer.exe "$@"
