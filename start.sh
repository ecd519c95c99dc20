#!/bin/bash
# Starts GCCUI with the stand-ins on a copy of the sample state (stubs/sample-state.json).
cd "$(dirname "$0")" && . ./setup.sh && dotnet build src
export GCC_STATE=$(mktemp --suffix=.json)
cp stubs/sample-state.json "$GCC_STATE"
exec mono src/bin/Debug/net48/GCCUI.exe
