#!/usr/bin/env bash
# Stand-in DNS server for "Verify" of a custom tracking domain (MainFrm_Settings.cs asks, through
# DnsClient's LookupClient, the nameservers in /etc/resolv.conf for the domain's CNAME record).
# Debian's dnsmasq (package dnsmasq-base) on 127.0.0.1:53 answers each DOMAIN given with a CNAME
# record to tracking-service.example, which stubs/setup_hosts.sh maps to 127.0.0.1 in /etc/hosts
# (dnsmasq reads it there), and forwards every other name to the nameservers the machine had.
# Run as root, after stubs/setup_hosts.sh:  bash stubs/dns_server.sh DOMAIN [DOMAIN ...]
# It puts "nameserver 127.0.0.1" first in /etc/resolv.conf, once, keeping the old lines after it;
# run again, it starts dnsmasq anew with the domains given. End it: kill $(cat /run/dnsmasq-stand-in.pid)
set -e
pidfile=/run/dnsmasq-stand-in.pid
if [ -f $pidfile ] && kill "$(cat $pidfile)" 2>/dev/null; then sleep 1; fi
args=""
for ns in $(awk '$1 == "nameserver" && $2 != "127.0.0.1" { print $2 }' /etc/resolv.conf); do args="$args --server=$ns"; done
for domain in "$@"; do args="$args --cname=$domain,tracking-service.example"; done
dnsmasq --no-resolv --listen-address=127.0.0.1 --bind-interfaces --pid-file=$pidfile $args
if ! grep -qx "nameserver 127.0.0.1" /etc/resolv.conf; then
  old=$(cat /etc/resolv.conf)
  # Written in place: /etc/resolv.conf may be a mount that can't be replaced.
  printf 'nameserver 127.0.0.1\n%s\n' "$old" > /etc/resolv.conf
fi
