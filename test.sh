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

# The WinForms ListView (001_AI/Meldemex.Control.csproj) runs under Debian's Mono with an X display.
mono_pkgs="mono-runtime libmono-system-windows-forms4.0-cil libmono-system-drawing4.0-cil libmono-system-design4.0-cil libgdiplus fonts-dejavu-core xvfb xauth"
missing=$(for p in $mono_pkgs; do dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q 'ok installed' || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $missing >/dev/null
fi
out=$(timeout 600 xvfb-run -a mono tests/Meldemex.Control.Tests/bin/Debug/net48/Meldemex.Control.Tests.exe 2>&1)
status=$?
echo "$out"
before=$failed
add_counts "$out"
if [ $status -ne 0 ] && [ $failed -eq $before ]; then failed=$((failed + 1)); fi

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
