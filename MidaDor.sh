#!/bin/bash
# Builds MidaDor if needed and starts it under Mono: ./MidaDor.sh [RunTest] [AutoStart] [ResetCfg]
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
OUT="$ROOT/bin/Debug/net48"

if [ ! -f "$OUT/MidaDor.exe" ] || [ -n "$(find "$ROOT/LansaFen" "$ROOT/GaldaRo" "$ROOT/MidaDor" "$ROOT/stubs" "$ROOT/MidaDor.csproj" -newer "$OUT/MidaDor.exe" -print -quit)" ]; then
    dotnet build "$ROOT/MidaDor.csproj" -nologo -v q >&2
fi
# Run through a copy of the runtime named MidaDor, so that the program sees a second copy of itself
if [ ! -x "$OUT/MidaDor" ]; then
    cp "$(readlink -f "$(command -v mono)")" "$OUT/MidaDor"
fi

export CEBAL_STUB_BOARDS="${CEBAL_STUB_BOARDS:-$ROOT/stubs/boards.txt}"
export PATH="$ROOT/stubs:$PATH"
exec "$OUT/MidaDor" "$OUT/MidaDor.exe" "$@"
