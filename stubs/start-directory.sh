#!/bin/bash
# Starts the stand-in for Active Directory (OpenLDAP slapd, domain corp.local, stubs/ad/) on
# ldap://127.0.0.1:389/ unless something already listens there, and maps the host names that
# Mono takes from the program's LDAP paths to 127.0.0.1. Usage: start-directory.sh [data folder]
AD=$(cd "$(dirname "$0")/ad" && pwd)
DATA=$(mkdir -p "${1:-/tmp/mailmigration-ad}" && cd "${1:-/tmp/mailmigration-ad}" && pwd) || exit 1
# LDAP://rootDSE, LDAP://DC=corp,DC=local, LDAP://corp.local/... (domain), LDAP://dc01 (AD server)
for h in rootDSE DC=corp,DC=local corp.local dc01; do
  awk -v h="$h" '$1=="127.0.0.1"{for(i=2;i<=NF;i++)if(tolower($i)==tolower(h))f=1}END{exit !f}' /etc/hosts ||
    echo "127.0.0.1 $h" >> /etc/hosts || echo "add '127.0.0.1 $h' to /etc/hosts" >&2
done
up() { (exec 3<>/dev/tcp/127.0.0.1/389) 2>/dev/null; }
if up; then echo "directory already listening on ldap://127.0.0.1:389/"; exit 0; fi
sed -e "s|@AD@|$AD|g" -e "s|@DATA@|$DATA|g" "$AD/slapd.conf" > "$DATA/slapd.conf"
[ -f "$DATA/data.mdb" ] || slapadd -q -f "$DATA/slapd.conf" -l "$AD/seed.ldif" || exit 1
/usr/sbin/slapd -f "$DATA/slapd.conf" -h ldap://127.0.0.1:389/ || exit 1
for i in $(seq 20); do up && break; sleep 0.25; done
echo "directory started on ldap://127.0.0.1:389/ (pid $(cat "$DATA/slapd.pid") in $DATA/slapd.pid)"
