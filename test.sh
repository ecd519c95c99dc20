#!/bin/bash
# Installs what is missing, starts PostgreSQL and Xvfb, builds and runs all tests.
cd "$(dirname "$0")" && . ./setup.sh && dotnet test tests
