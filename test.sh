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

# PostgreSQL for the storage tests (015, 004): a private cluster under /tmp that listens on
# 127.0.0.1:$PG_PORT only, run by the postgres user (the server refuses root). Debian's postgresql
# is installed when missing; a server already running there is reused.
PG_PORT=55432
PG_DATA=/tmp/security-pg
PG_DB=security
# Schema files loaded into $PG_DB in this order, each written to run again harmlessly.
PG_SCHEMA_FILES=(src/AI/Enterprise/Configuration/Schema/settings.sql)
export SECURITY_TEST_POSTGRES="Host=127.0.0.1;Port=$PG_PORT;Database=$PG_DB;Username=security;Password=security"

as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
pg_sql() { as_pg psql -X -q -v ON_ERROR_STOP=1 -h "$PG_DATA" -p "$PG_PORT" -U postgres "$@"; }

start_postgres() {
    local bin
    bin=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -1)
    if [ -z "$bin" ]; then
        { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql; } >/dev/null || return 1
        bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
    fi
    if ! "$bin/pg_isready" -q -h 127.0.0.1 -p "$PG_PORT"; then
        if [ ! -s "$PG_DATA/PG_VERSION" ]; then
            rm -rf "$PG_DATA" && mkdir -p "$PG_DATA" && chmod 700 "$PG_DATA" || return 1
            [ "$(id -u)" = 0 ] && chown postgres: "$PG_DATA"
            as_pg "$bin/initdb" -D "$PG_DATA" -U postgres -A trust --auth-host=scram-sha-256 >/dev/null || return 1
        fi
        as_pg "$bin/pg_ctl" -D "$PG_DATA" -l "$PG_DATA/server.log" -w -o \
            "-c listen_addresses=127.0.0.1 -p $PG_PORT -k $PG_DATA" start >/dev/null 9>&- || return 1
    fi
    pg_sql -d postgres -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'security'" | grep -q 1 ||
        pg_sql -d postgres -c "CREATE ROLE security LOGIN PASSWORD 'security'" || return 1
    pg_sql -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$PG_DB'" | grep -q 1 ||
        pg_sql -d postgres -c "CREATE DATABASE $PG_DB OWNER security" || return 1
    local file
    for file in "${PG_SCHEMA_FILES[@]}"; do
        as_pg psql -X -q -v ON_ERROR_STOP=1 -h "$PG_DATA" -p "$PG_PORT" -U security -d "$PG_DB" -f - <"$file" || return 1
    done
}

if ! ( flock 9 && start_postgres ) 9>/tmp/security-pg.lock; then
    echo "PostgreSQL could not be started on 127.0.0.1:$PG_PORT: the storage tests will fail" >&2
fi

# OpenLDAP for the LDAP sign-in tests (023): a private slapd under /tmp that listens on 127.0.0.1
# only, plain on $LDAP_PORT and over SSL on $LDAPS_PORT (a self-signed certificate for 127.0.0.1,
# in $SECURITY_TEST_LDAP_CERT), holding the directory of $LDAP_LDIF (users, and groups that the
# memberof overlay lists on their members).
# Debian's slapd, ldap-utils and libldap (which System.DirectoryServices.Protocols loads) are
# installed when missing; a server already running there is reused, and made anew when the LDIF
# or the certificate's names have changed.
LDAP_PORT=55389
LDAPS_PORT=55636
LDAP_DIR=/tmp/security-ldap
LDAP_LDIF=tests/Security.Tests/Security/directory.ldif
LDAP_SUFFIX=dc=security,dc=test
LDAP_CERT_SUBJECT=(-subj /CN=localhost -addext subjectAltName=IP:127.0.0.1)
export SECURITY_TEST_LDAP="127.0.0.1:$LDAP_PORT:$LDAPS_PORT"
export SECURITY_TEST_LDAP_CERT="$LDAP_DIR/cert.pem"

start_slapd() {
    local pkg missing=() sum
    for pkg in slapd ldap-utils libldap-2.5-0 openssl; do
        dpkg -s "$pkg" >/dev/null 2>&1 || missing+=("$pkg")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        # no system-wide directory: only the private one below is configured and started
        echo "slapd slapd/no_configuration boolean true" | debconf-set-selections
        { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}"; } >/dev/null || return 1
    fi
    sum=$( { cat "$LDAP_LDIF"; echo "${LDAP_CERT_SUBJECT[*]}"; } | sha1sum)
    if [ "$(cat "$LDAP_DIR/loaded" 2>/dev/null)" != "$sum" ]; then
        if [ -s "$LDAP_DIR/slapd.pid" ] && kill "$(cat "$LDAP_DIR/slapd.pid")" 2>/dev/null; then
            for _ in $(seq 50); do [ -e "$LDAP_DIR/slapd.pid" ] || break; sleep 0.2; done  # slapd removes it on exit
        fi
        rm -rf "$LDAP_DIR" && mkdir -p "$LDAP_DIR/data" || return 1
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 "${LDAP_CERT_SUBJECT[@]}" \
            -keyout "$LDAP_DIR/key.pem" -out "$LDAP_DIR/cert.pem" 2>/dev/null || return 1
        cat >"$LDAP_DIR/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
pidfile $LDAP_DIR/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
moduleload memberof
TLSCertificateFile $LDAP_DIR/cert.pem
TLSCertificateKeyFile $LDAP_DIR/key.pem
database mdb
suffix "$LDAP_SUFFIX"
rootdn "cn=admin,$LDAP_SUFFIX"
rootpw admin
directory $LDAP_DIR/data
overlay memberof
access to attrs=userPassword by anonymous auth by * none
access to * by users read by * none
CONF
    fi
    if ! { [ -s "$LDAP_DIR/slapd.pid" ] && kill -0 "$(cat "$LDAP_DIR/slapd.pid")" 2>/dev/null; }; then
        /usr/sbin/slapd -f "$LDAP_DIR/slapd.conf" -h "ldap://127.0.0.1:$LDAP_PORT/ ldaps://127.0.0.1:$LDAPS_PORT/" 9>&- || return 1
    fi
    if [ "$(cat "$LDAP_DIR/loaded" 2>/dev/null)" != "$sum" ]; then
        ldapadd -x -H "ldap://127.0.0.1:$LDAP_PORT" -D "cn=admin,$LDAP_SUFFIX" -w admin -f "$LDAP_LDIF" >/dev/null || return 1
        echo "$sum" >"$LDAP_DIR/loaded"
    fi
}

if ! ( flock 9 && start_slapd ) 9>/tmp/security-ldap.lock; then
    echo "slapd could not be started on 127.0.0.1:$LDAP_PORT: the LDAP tests will fail" >&2
fi

if ! dotnet build Security.sln -nologo -v q; then
    echo "0 passed, 1 failed"
    exit 1
fi

out=$(dotnet test Security.sln --no-build -nologo 2>&1)
status=$?
echo "$out"
add_counts "$out"
if [ $status -ne 0 ] && [ $failed -eq 0 ]; then failed=1; fi

# The WinForms ListView (src/Meldemex/Control/Meldemex.Control.csproj) runs under Debian's Mono with an X display.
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
