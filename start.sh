#!/usr/bin/env bash
# Builds the program and starts it on this machine's stand-ins (see README).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/MailMigration.csproj -v q -nologo
stubs/start-directory.sh
stubs/start-mail.sh
export PATH="$PWD/stubs/bin:$PATH" MONO_IOMAP=all MONO_HELP_VIEWER="${MONO_HELP_VIEWER:-xchm}"
export DOMINO_DATA="${DOMINO_DATA:-$PWD/data/domino}" EXCHANGE_DATA="${EXCHANGE_DATA:-$PWD/data/exchange}"
mkdir -p "$DOMINO_DATA/Domino01/mail" "$EXCHANGE_DATA"
[ -e "$DOMINO_DATA/Domino01/mail/jdoe.nsf" ] || cp stubs/Domino/samples/mail.nsf "$DOMINO_DATA/Domino01/mail/jdoe.nsf"
if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a mono src/bin/MailMigration.exe; fi
exec mono src/bin/MailMigration.exe
