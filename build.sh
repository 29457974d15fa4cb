#!/usr/bin/env bash
# Installs what a fresh machine lacks (Mono, Xvfb), then builds both libraries, their examples
# and the tests. The .NET SDK takes the net48 reference assemblies from NuGet.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth
fi
for project in 001_melravo/melravo.csproj 002_melravowinforms/melravowinforms.csproj \
               001_melravo/example/melravo.Example.csproj 002_melravowinforms/example/melravowinforms.Example.csproj \
               tests/melravo.Tests.csproj; do
  dotnet build "$project" -nologo -v q
done
