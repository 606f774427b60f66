#!/usr/bin/env bash
# Builds the updater, starts the update server stand-in and runs the exe in fresh LSPlayer folders.
set -u
cd "$(dirname "$0")/.."
tmp=$(mktemp -d)
dotnet build -c Release -v q --nologo -o "$tmp/bin" src/LSPLayerUpdater || exit 1
port=${PORT:-8765}
mkdir -p "$tmp/server/xmltv/update" "$tmp/zip/data"
(cd "$tmp/server" && exec python3 "$OLDPWD/stubs/update_server.py" "$port") 2>/dev/null &
trap 'kill $!; rm -rf "$tmp"' EXIT
echo new > "$tmp/zip/data/channels.xml"
(cd "$tmp/zip" && python3 -m zipfile -c "$tmp/server/xmltv/update/update.zip" data)
for i in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
passed=0 failed=0
check() { if (cd "$dir" && eval "$2"); then passed=$((passed + 1)); else echo "FAIL: $1"; failed=$((failed + 1)); fi; }

# runs the updater in a new folder whose LSPlayer.exe (the build's own exe) has file version 1.0.0.0
update() {
    dir=$(mktemp -d -p "$tmp")
    cp "$tmp/bin/"* "$dir" && cp "$tmp/bin/LSPLayerUpdater.exe" "$dir/LSPlayer.exe"
    mkdir "$dir/data" && echo old > "$dir/data/channels.xml"
    printf "$1" > "$tmp/server/xmltv/update/version.txt"
    (cd "$dir" && http_proxy=http://127.0.0.1:$port mono LSPLayerUpdater.exe)
}

update '1.0.0.0\n'
check "same version installs nothing" '[ "$(cat data/channels.xml)" = old ] && [ ! -e update/update.zip ]'
update '1.0.0.0\n1.1.0.0\n'
check "newer last line installs the update" '[ "$(cat data/channels.xml)" = new ]'
check "update.zip and version.txt are deleted" '[ ! -e update/update.zip ] && [ ! -e version.txt ]'
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
