#!/bin/sh
# Starts Debian's slapd on 127.0.0.1:389 (the port ADHelper.Login2 uses for LDAP://) with the small directory in
# this folder, for the tests; does nothing when it already answers. Needs root (port 389) and the slapd package.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
run=/tmp/hrbll-slapd
up() { ldapwhoami -x -H ldap://127.0.0.1:389 -D cn=svc,dc=example,dc=test -w svc-pass >/dev/null 2>&1; }
exec 9>/tmp/hrbll-slapd.lock
flock 9
up && exit 0
rm -rf "$run" && mkdir -p "$run/db"
cat > "$run/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $dir/samaccount.schema
# a DN with an empty password binds unauthenticated, as Active Directory allows
allow bind_anon_dn
pidfile $run/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix "dc=example,dc=test"
rootdn "cn=admin,dc=example,dc=test"
directory $run/db
access to attrs=userPassword by dn.exact="cn=svc,dc=example,dc=test" write by anonymous auth by * none
access to * by dn.exact="cn=svc,dc=example,dc=test" write by * read
CONF
slapadd -f "$run/slapd.conf" -l "$dir/directory.ldif" >/dev/null 2>&1
slapd -f "$run/slapd.conf" -h ldap://127.0.0.1:389/ 9>&-
for i in $(seq 50); do up && exit 0; sleep 0.2; done
echo "slapd did not answer on 127.0.0.1:389" >&2
exit 1
