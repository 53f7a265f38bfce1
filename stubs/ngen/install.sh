#!/bin/sh
# Builds the ngen.exe stand-in (ngen.cs) and installs it into Mono's runtime folder, where both
# programs look for ngen.exe (RuntimeEnvironment.GetRuntimeDirectory()).
set -e
here=$(cd "$(dirname "$0")" && pwd)
runtime=$(dirname "$(readlink -f "$(command -v mono)")")/../lib/mono/4.5
mcs -nologo -out:"$runtime/ngen.exe" "$here/ngen.cs"
echo "ngen.exe stand-in installed in $(cd "$runtime" && pwd)"
