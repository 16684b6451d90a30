#!/usr/bin/env bash
# Builds and runs the tests (./run.sh test) or the example (./run.sh example COMMAND [ARGUMENT ...])
# under Mono, installing Mono when it is missing.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel >/dev/null
fi
export MONO_IOMAP=all PATH="$PWD/stubs/bin:$PATH" PATHEXT="${PATHEXT:-.sh;.exe}"
case "${1:-}" in
    test)
        dotnet build tests -c Release -nologo -v q
        packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
        mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Release/net48/Tests.dll -noshadow
        ;;
    example)
        shift
        dotnet build example -c Release -nologo -v q >&2
        exec mono example/bin/Release/net48/Example.exe "$@"
        ;;
    *)
        echo "usage: ./run.sh test | ./run.sh example COMMAND [ARGUMENT ...]" >&2
        exit 2
        ;;
esac
