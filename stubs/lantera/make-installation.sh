#!/bin/sh
# Lays out a stand-in LanteRa 6.1 installation, for runs and tests of the update package: it is
# no part of the product.
#
#   make-installation.sh <installation folder> [version] [all-users application data folder]
#
# The installation folder gets DorroLin.exe and LanteRa61.exe (StandIn.cs, product and file
# version <version>, 6.1.5 by default), a library, a few files in subfolders and
# Tools/InstallationFinalizer/InstallationFinalizer.exe from the build. The all-users folder
# (Mono's CommonApplicationData, /usr/share, by default) gets NC6.1/Config with two *.CFGX files.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=$1
version=${2:-6.1.5}
appdata=${3:-/usr/share}
finalizer="$here/../../002_InstallationFinalizer/src/bin/Debug/net48/InstallationFinalizer.exe"

if [ -z "$dir" ]; then
  echo "usage: $0 <installation folder> [version] [all-users application data folder]" >&2
  exit 2
fi

mkdir -p "$dir/Help" "$dir/Samples/Demo" "$dir/Tools/InstallationFinalizer" "$appdata/NC6.1/Config"
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
cat > "$tmp/Version.cs" <<CS
[assembly: System.Reflection.AssemblyVersion("$version")]
[assembly: System.Reflection.AssemblyFileVersion("$version")]
[assembly: System.Reflection.AssemblyInformationalVersion("$version")]
[assembly: System.Reflection.AssemblyProduct("LanteRa 6.1 stand-in")]
CS
for exe in DorroLin LanteRa61; do
  mcs -nologo -out:"$dir/$exe.exe" "$here/StandIn.cs" "$tmp/Version.cs"
done
mcs -nologo -target:library -out:"$dir/LanteRa.Common.dll" "$here/StandIn.cs" "$tmp/Version.cs"
cp "$finalizer" "$dir/Tools/InstallationFinalizer/InstallationFinalizer.exe"

echo "LanteRa $version help (stand-in)" > "$dir/Help/LanteRa.txt"
echo "Demo project (stand-in)" > "$dir/Samples/Demo/Demo.txt"
for cfg in Default Station1; do
  echo "<configuration name=\"$cfg\" />" > "$appdata/NC6.1/Config/$cfg.CFGX"
done
