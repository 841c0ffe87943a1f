#!/usr/bin/env bash
# Builds the whole solution (net48 through the dotnet SDK) and, with "test", runs the xunit tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CFDI.slnx -c Debug -nologo -v:q -clp:NoSummary
if [ "${1:-}" = "test" ]; then
  runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
  # the tests' files (logs, extracted and exported CFDIs) go under a local application data folder of their own, and
  # Mono's settings (~/.mono: the file dialogs' last folder, which hangs a dialog once it no longer exists) under a home of their own
  HOME=$(mktemp -d) XDG_DATA_HOME=$(mktemp -d) mono "$runner" tests/bin/Debug/Tests.dll -parallel none
fi
