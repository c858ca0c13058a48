#!/usr/bin/env bash
# Set-up for the stand-ins of the servers the program calls by fixed address (stubs/web_server.py
# for the tracking service, the unsubscribe service and SendGrid's API; stubs/smtp_server.py as
# Gmail's smtp.gmail.com). Run as root:  bash stubs/setup_hosts.sh [DIR]
# It makes, once, a local certificate authority and one server certificate for those names in DIR
# (default /etc/ssl/stand-ins: ca.crt, server.crt, server.key), trusts the authority
# (update-ca-certificates; with Debian's ca-certificates-mono this also fills Mono's store) and maps
# the names to 127.0.0.1 in /etc/hosts, each once. licensing.example is not one of them.
set -e
dir=${1:-/etc/ssl/stand-ins}
names="tracking.example tracking-service.example service.example api.sendgrid.com smtp.gmail.com"
mkdir -p "$dir"
cd "$dir"
if [ ! -f ca.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Local stand-in CA" -keyout ca.key -out ca.crt 2>/dev/null
fi
if [ ! -f server.crt ]; then
  san=$(printf 'DNS:%s,' $names)
  printf 'subjectAltName=%s\nbasicConstraints=CA:FALSE\nextendedKeyUsage=serverAuth\n' "${san%,}" > server.ext
  openssl req -newkey rsa:2048 -nodes -subj "/CN=tracking-service.example" -keyout server.key -out server.csr 2>/dev/null
  openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 825 -extfile server.ext -out server.crt 2>/dev/null
fi
cp ca.crt /usr/local/share/ca-certificates/stand-in-ca.crt
update-ca-certificates > /dev/null 2>&1
for n in $names; do
  grep -qE "^127\.0\.0\.1[[:space:]]+$n([[:space:]]|\$)" /etc/hosts || echo "127.0.0.1 $n" >> /etc/hosts
done
