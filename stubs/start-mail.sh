#!/bin/bash
# Starts the stand-in for the mail server of the completion notice (stubs/smtp/smtp_server.py) on
# 127.0.0.1:587 unless something already listens there, with a certificate for the host name that sendMail
# uses, made here and trusted on this machine (system and Mono stores), and maps that name to 127.0.0.1.
# Mails land in <data folder>/mail as .eml files. Usage: start-mail.sh [data folder]
SMTP=$(cd "$(dirname "$0")/smtp" && pwd)
DATA=$(mkdir -p "${1:-/tmp/mailmigration-mail}" && cd "${1:-/tmp/mailmigration-mail}" && pwd) || exit 1
HOST=smtp.gmail.com
awk -v h="$HOST" '$1=="127.0.0.1"{for(i=2;i<=NF;i++)if(tolower($i)==tolower(h))f=1}END{exit !f}' /etc/hosts ||
  echo "127.0.0.1 $HOST" >> /etc/hosts || echo "add '127.0.0.1 $HOST' to /etc/hosts" >&2
up() { (exec 3<>/dev/tcp/127.0.0.1/587) 2>/dev/null; }
if up; then echo "mail server already listening on 127.0.0.1:587"; exit 0; fi
if [ ! -f "$DATA/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=$HOST" -addext "subjectAltName=DNS:$HOST" \
    -keyout "$DATA/key.pem" -out "$DATA/cert.pem" 2>/dev/null || exit 1
  cp "$DATA/cert.pem" /usr/local/share/ca-certificates/mailmigration-smtp.crt && update-ca-certificates >/dev/null &&
    cert-sync --quiet /etc/ssl/certs/ca-certificates.crt || echo "trust $DATA/cert.pem on this machine" >&2
fi
nohup /usr/bin/python3 "$SMTP/smtp_server.py" "$DATA/mail" "$DATA/cert.pem" "$DATA/key.pem" > "$DATA/smtp.log" 2>&1 &
echo $! > "$DATA/smtp.pid"
for i in $(seq 20); do up && break; sleep 0.25; done
up || { echo "mail server did not start, see $DATA/smtp.log" >&2; exit 1; }
echo "mail server started on 127.0.0.1:587 (pid $(cat "$DATA/smtp.pid") in $DATA/smtp.pid), mails in $DATA/mail"
