#!/usr/bin/env bash
# Builds and runs the tests under Mono and Xvfb, with HOME (Mono's registry) and XDG_DATA_HOME
# (the user settings) in a new temporary folder.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/QuickJump.Tests
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
HOME="$(mktemp -d)"
export HOME XDG_DATA_HOME="$HOME/.local/share"
timeout 1200 xvfb-run -a dotnet test tests/QuickJump.Tests --no-build "$@"
