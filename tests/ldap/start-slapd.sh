#!/bin/bash
# Starts a throwaway OpenLDAP slapd on 127.0.0.1 that stands in for Active Directory in the directory tests:
# a few AD attribute and class names (sAMAccountName, userAccountControl, user, group, computer) and a small directory
# under dc=gaia,dc=test, bound as cn=admin,dc=gaia,dc=test / secret. Installs nothing (needs slapd and ldap-utils).
# Prints the port, then the temp folder; stop with: kill $(cat <folder>/slapd.pid); rm -rf <folder>
set -e
SLAPD=${SLAPD:-/usr/sbin/slapd}
SLAPADD=${SLAPADD:-/usr/sbin/slapadd}
[ -x "$SLAPD" ] && [ -x "$SLAPADD" ] || { echo "slapd not found (apt-get install slapd ldap-utils)" >&2; exit 1; }
dir=$(mktemp -d /tmp/gaia-slapd.XXXXXX)
mkdir "$dir/db"
cat > "$dir/ad.schema" <<'SCHEMA'
attributetype ( 1.2.840.113556.1.4.221 NAME 'sAMAccountName' EQUALITY caseIgnoreMatch SUBSTR caseIgnoreSubstringsMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.8 NAME 'userAccountControl' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.782 NAME 'objectCategory' EQUALITY caseIgnoreMatch SUBSTR caseIgnoreSubstringsMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.662 NAME 'lockoutTime' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
objectclass ( 1.2.840.113556.1.5.9 NAME 'user' SUP inetOrgPerson STRUCTURAL MUST sAMAccountName MAY ( userAccountControl $ objectCategory $ lockoutTime ) )
objectclass ( 1.2.840.113556.1.5.8 NAME 'group' SUP top STRUCTURAL MUST ( cn $ sAMAccountName ) MAY ( member $ description $ mail $ objectCategory ) )
objectclass ( 1.2.840.113556.1.3.30 NAME 'computer' SUP user STRUCTURAL )
SCHEMA
cat > "$dir/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $dir/ad.schema
pidfile $dir/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
defaultsearchbase "dc=gaia,dc=test"
database mdb
suffix "dc=gaia,dc=test"
rootdn "cn=admin,dc=gaia,dc=test"
rootpw secret
directory $dir/db
maxsize 10485760
CONF
cat > "$dir/base.ldif" <<'LDIF'
dn: dc=gaia,dc=test
objectClass: dcObject
objectClass: organization
dc: gaia
o: gaia

dn: ou=people,dc=gaia,dc=test
objectClass: organizationalUnit
ou: people

dn: cn=ann,ou=people,dc=gaia,dc=test
objectClass: user
cn: ann
sn: Ann
sAMAccountName: ann
mail: ann@127.0.0.1
description: first
objectCategory: person
userAccountControl: 512

dn: cn=ben,ou=people,dc=gaia,dc=test
objectClass: user
cn: ben
sn: Ben
sAMAccountName: ben
mail: ben@127.0.0.1
objectCategory: person
userAccountControl: 512

dn: cn=cid,ou=people,dc=gaia,dc=test
objectClass: user
cn: cid
sn: Cid
sAMAccountName: cid
mail: cid@127.0.0.1
objectCategory: person
userAccountControl: 514

dn: cn=dan,ou=people,dc=gaia,dc=test
objectClass: user
cn: dan
sn: Dan
sAMAccountName: dan
objectCategory: person
userAccountControl: 512

dn: cn=lou,ou=people,dc=gaia,dc=test
objectClass: user
cn: lou
sn: Lou
sAMAccountName: lou
objectCategory: person
userAccountControl: 512
lockoutTime: 133000000000000000

dn: cn=staff,dc=gaia,dc=test
objectClass: group
cn: staff
sAMAccountName: staff
description: all staff
member: cn=ann,ou=people,dc=gaia,dc=test
member: cn=ben,ou=people,dc=gaia,dc=test
LDIF
"$SLAPADD" -q -f "$dir/slapd.conf" -l "$dir/base.ldif" >"$dir/slapadd.log" 2>&1 || { cat "$dir/slapadd.log" >&2; rm -rf "$dir"; exit 1; }
for try in 1 2 3 4 5 6 7 8 9 10; do
  port=$((20000 + RANDOM % 40000))
  (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && continue
  "$SLAPD" -h "ldap://127.0.0.1:$port/" -f "$dir/slapd.conf" -s 0 >"$dir/slapd.log" 2>&1 || continue
  for wait in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && { echo "$port"; echo "$dir"; exit 0; }
    sleep 0.1
  done
  [ -f "$dir/slapd.pid" ] && kill "$(cat "$dir/slapd.pid")"
done
echo "slapd did not start" >&2; cat "$dir/slapd.log" >&2; rm -rf "$dir"; exit 1
