#!/bin/sh
# Builds, starts the site on a fresh database, runs the tests and stops the site.
set -e
cd "$(dirname "$0")"
./build.sh
rm -f src/App_Data/rallevia.db
./run.sh &
trap "kill $!" EXIT
i=0
until curl -sf -o /dev/null http://127.0.0.1:8080/mainrunpage.aspx; do
  i=$((i + 1)); [ $i -lt 180 ] || exit 1; sleep 1
done
dotnet test tests
