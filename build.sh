#!/bin/sh
# Builds both programs and the stand-ins, then runs the tests under Xvfb.
# Run as root on a fresh Debian machine, it first installs what the build and the tests need.
set -e
cd "$(dirname "$0")"

if [ "$(id -u)" = 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y \
    mono-devel xvfb xauth make gcc libc6-dev procps cups printer-driver-cups-pdf
fi

make -C stubs/winapi
stubs/ngen/install.sh
dotnet build tests/UpdatePackage.Tests/UpdatePackage.Tests.csproj

# Printing needs a printer: the PDF printer of CUPS.
./start-printer.sh

W="$PWD/stubs/winapi/build"
MONO_IOMAP=all LD_PRELOAD="$W/libwinapi.so" LD_LIBRARY_PATH="$W" \
  xvfb-run -a dotnet test --no-build tests/UpdatePackage.Tests/UpdatePackage.Tests.csproj
