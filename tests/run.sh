#!/usr/bin/env bash
# Builds GuessNumber and runs it in its output folder as a user would; exits non-zero on a failed check.
set -u
cd "$(dirname "$0")/.."
fail() { echo "FAIL: $1"; exit 1; }
dotnet build src || fail "build"
bin=src/bin/Debug/net10.0
out=$(cd "$bin" && pwd)/ann
rm -rf "$out" "$bin/nobody"
printf 'Console.WriteLine("[$$player$$] set [$$testSet$$]");\n' > "$bin/ann.txt"

dotnet run --project src --no-build -- ann || fail "first run"
dotnet run --project src --no-build -- ann || fail "second run for the same player"
code=$(cat src/CFFQuestion.txt "$bin/ann.txt")
want=${code//'[$$player$$]'/ann}
bat="cd /d $out"
for i in 1 2 3 4 5 6; do
  [ "$(cat "$out/ann-Test$i.cs")" = "${want//'[$$testSet$$]'/$i}" ] || fail "ann-Test$i.cs"
  bat+=$'\n'"MiniCSharpLab14 /batch /cs:ann-Test$i.cs /out:CFF-ann-$i.log /overwrite /timeout:10800"
done
[ "$(tr -d '\r' < "$out/RunTest-ann.bat")" = "$bat" ] || fail "RunTest-ann.bat"
cmp -s stubs/MiniCSharpLab14.exe "$out/MiniCSharpLab14.exe" || fail "runner copy"

[ "$(dotnet run --project src --no-build -- nobody)" = "Can't find nobody.txt!" ] || fail "missing player message"
[ ! -e "$bin/nobody" ] || fail "missing player wrote a folder"
[ "$(dotnet run --project src --no-build 2>&1)" = "Usage: GuessNumber <player>" ] || fail "usage message"
echo "all checks passed"
