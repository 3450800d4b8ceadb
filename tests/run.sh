#!/usr/bin/env bash
# Tests the built SDRB_UPDATE as its users run it, as a separate process.
# A copy of /bin/sh named HPDiagnosticCoreUI stands in for the diagnostics UI.
t=$(mktemp -d) p=0 f=0
trap 'kill $ui 2>/dev/null; rm -rf "$t"' EXIT
dotnet build src/IXVEVO-Project/SDRBUpdateProcManager/SDRB_UPDATE -o "$t/bin" >/dev/null || exit 1
run() { "$t/bin/SDRB_UPDATE" "$@" >"$t/printed" 2>&1; }
seen() { for i in 1 2 3 4 5; do [ "$(cat "$1" 2>/dev/null)" = "$2" ] && return; sleep 1; done; false; }
waits_for_ui_then_starts_installer() {
  cp /bin/sh "$t/HPDiagnosticCoreUI"
  "$t/HPDiagnosticCoreUI" -c "sleep 2; touch $t/closed" & ui=$!
  run /bin/sh "-c \"test -e $t/closed && echo started > $t/out\"" && seen "$t/out" started
}
installer_alone_starts_with_no_arguments() {
  printf '#!/bin/sh\necho $# > %s/n\n' "$t" >"$t/inst" && chmod +x "$t/inst"
  run "$t/inst" && seen "$t/n" 0
}
missing_installer_exits_0_silently() { run "$t/none" && [ ! -s "$t/printed" ]; }
for c in waits_for_ui_then_starts_installer installer_alone_starts_with_no_arguments missing_installer_exits_0_silently; do
  if $c; then p=$((p+1)); else f=$((f+1)); echo "FAIL: $c"; fi
done
echo "$p passed, $f failed"
[ $f = 0 ]
