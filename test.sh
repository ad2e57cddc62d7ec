#!/usr/bin/env bash
# Builds Security.sln and runs every test runner; the last line sums them: "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"

passed=0
failed=0

add_counts() { # $1: runner output
    local p f
    p=$(grep -oE 'Passed: +[0-9]+' <<<"$1" | awk '{s+=$2} END {print s+0}')
    f=$(grep -oE 'Failed: +[0-9]+' <<<"$1" | awk '{s+=$2} END {print s+0}')
    passed=$((passed + ${p:-0}))
    failed=$((failed + ${f:-0}))
}

# Debian libraries the tests load: libgdiplus (System.Drawing on Linux, for 019's DaHua camera part)
# and GTK 3 (needed by OpenCvSharp's native library, for 014's inference).
missing=()
for pkg in libgdiplus libgtk-3-0; do
    dpkg -s "$pkg" >/dev/null 2>&1 || missing+=("$pkg")
done
if [ ${#missing[@]} -gt 0 ]; then
    if ! { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"; } >/dev/null; then
        echo "0 passed, 1 failed"
        exit 1
    fi
fi

# Native stand-ins: each stubs/<Name>/<Name>.c is built with the machine's C compiler into
# stubs/<Name>/lib<Name>.so, which Security.csproj copies next to the program and the tests.
for src in stubs/*/*.c; do
    [ -e "$src" ] || continue
    name=$(basename "$src" .c)
    if ! gcc -shared -fPIC -O2 -Wall -o "$(dirname "$src")/lib$name.so" "$src" -lm; then
        echo "0 passed, 1 failed"
        exit 1
    fi
done

if ! dotnet build Security.sln -nologo -v q; then
    echo "0 passed, 1 failed"
    exit 1
fi

out=$(dotnet test Security.sln --no-build -nologo 2>&1)
status=$?
echo "$out"
add_counts "$out"
if [ $status -ne 0 ] && [ $failed -eq 0 ]; then failed=1; fi

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
