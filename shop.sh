#!/usr/bin/env bash
# The project's commands: prepare | test | desktop [FOLDER] | web   (see README.md)
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
XSP=$ROOT/build/xsp4
PORT=${SHOP_PORT:-8080}

db() {  # starts MariaDB with the setting MySql.Data 6.9 needs, then makes the database, its user and tables
  printf '[mariadbd]\nold_mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS\n' > /etc/mysql/mariadb.conf.d/99-onlineshop.cnf
  if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start || { mkdir -p /run/mysqld; chown mysql /run/mysqld; (mysqld_safe --user=mysql >/dev/null 2>&1 &); }
    for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
  fi
  mysql -e "SET GLOBAL old_mode='UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS'; CREATE DATABASE IF NOT EXISTS storedata;
    CREATE USER IF NOT EXISTS 'shop'@'localhost' IDENTIFIED BY 'shop';
    CREATE USER IF NOT EXISTS 'shop'@'127.0.0.1' IDENTIFIED BY 'shop';
    GRANT ALL ON storedata.* TO 'shop'@'localhost', 'shop'@'127.0.0.1';"
  mysql storedata < "$ROOT/src/onlineShop/schema.sql"
}

xsp() {  # a copy of Debian's xsp4 that starts on Mono 6 (stubs/xsp4)
  mkdir -p "$XSP"
  mcs -target:library -out:"$XSP/Mono.Security.Protocol.Tls.dll" "$ROOT/stubs/xsp4/Mono.Security.Protocol.Tls.cs"
  mcs -r:/usr/lib/mono/gac/Mono.Cecil/0.11.0.0__0738eb9f132ed756/Mono.Cecil.dll -out:"$XSP/PatchXsp.exe" "$ROOT/stubs/xsp4/PatchXsp.cs"
  mono "$XSP/PatchXsp.exe" /usr/lib/mono/4.5/xsp4.exe "$XSP/Mono.Security.Protocol.Tls.dll" "$XSP/xsp4.exe"
}

web() {
  db
  dotnet build "$ROOT/src/onlineShop/ONLINESHOP.csproj"
  xsp
  cd "$ROOT/src/onlineShop"
  MONO_IOMAP=all MONO_PATH="$XSP" exec mono "$XSP/xsp4.exe" --address 127.0.0.1 --port "$PORT" --root . --nonstop
}

case "${1:-}" in
  prepare)
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-xsp4 xvfb mariadb-server curl fonts-symbola
    db ;;
  web) web ;;
  desktop)
    dotnet build "$ROOT/src/onlineShop.Desktop"
    cd "${2:-.}" && exec mono "$ROOT/src/onlineShop.Desktop/bin/Debug/net48/onlineShop.exe" ;;
  test)
    dotnet build "$ROOT/tests/onlineShop.Tests"
    dotnet build "$ROOT/src/onlineShop/ONLINESHOP.csproj"
    mkdir -p "$ROOT/build"
    ("$0" web > "$ROOT/build/web.log" 2>&1 &)
    for _ in $(seq 120); do curl -sf -m 120 -o /dev/null "http://127.0.0.1:$PORT/" && break; sleep 1; done
    status=0
    # A fresh HOME: Mono's file dialog would start in the folder it remembers from an earlier run.
    HOME=$(mktemp -d) SHOP_URL="http://127.0.0.1:$PORT" xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
      "$ROOT/tests/onlineShop.Tests/bin/Debug/net48/onlineShop.Tests.dll" -parallel none || status=$?
    pkill -f "$XSP/xsp4.exe" || true
    exit $status ;;
  *) echo "usage: $0 prepare | test | desktop [FOLDER] | web" >&2; exit 2 ;;
esac
