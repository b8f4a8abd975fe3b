#!/usr/bin/env bash
# Installs what is missing (Mono, dnsmasq, openssl from Debian), builds every part and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
export PATH="$PATH:/usr/sbin:/sbin"

missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v dnsmasq >/dev/null || missing+=(dnsmasq-base)
command -v openssl >/dev/null || missing+=(openssl)
command -v gcc >/dev/null || missing+=(gcc)
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi

# kernel32's GetVolumeInformation for Mono, preloaded into the test run.
mkdir -p stubs/kernel32/bin
gcc -shared -fPIC -o stubs/kernel32/bin/libkernel32.so stubs/kernel32/volume.c

dotnet build GarmeRia.slnx -nologo -v quiet
# The VPN stand-ins (rasdial, powershell) come first on the path.
PATH="$PWD/stubs/vpn:$PATH" LD_PRELOAD="$PWD/stubs/kernel32/bin/libkernel32.so" \
  dotnet test tests/GarmeRia.Tests/GarmeRia.Tests.csproj --no-build -nologo
