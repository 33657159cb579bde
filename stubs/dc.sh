#!/usr/bin/env bash
# Stand-in host: Samba's Active Directory domain controller (Debian package samba), the real thing, for the
# program's directory. `stubs/dc.sh start` provisions a throwaway domain SAMPLE.TEST into $DC_DIR, loads the
# sample objects and serves LDAP on 127.0.0.1:389; `stubs/dc.sh stop` stops it. The controller's name and
# the account here are the ones App.config names as this machine's domain membership.
set -euo pipefail

DC_DIR=${DC_DIR:-/tmp/adtracker-dc}
REALM=SAMPLE.TEST
BASE=DC=sample,DC=test
ADMIN_PASS='Passw0rd!'
USER_PASS='Secret#123'

stop() {
  if [ -f "$DC_DIR/run/samba.pid" ]; then
    kill "$(cat "$DC_DIR/run/samba.pid")" 2>/dev/null || true
    for _ in $(seq 50); do [ -f "$DC_DIR/run/samba.pid" ] && kill -0 "$(cat "$DC_DIR/run/samba.pid")" 2>/dev/null || break; sleep 0.1; done
  fi
  rm -f "$DC_DIR/run/samba.pid"
}

start() {
  stop
  rm -rf "$DC_DIR"
  mkdir -p "$DC_DIR/run"
  # The controller is named localhost so that its name resolves on any machine, as a domain's DNS would.
  samba-tool domain provision --server-role=dc --dns-backend=NONE --realm=$REALM --domain=SAMPLE \
    --adminpass="$ADMIN_PASS" --targetdir="$DC_DIR" --host-name=localhost \
    --option="interfaces=lo" --option="bind interfaces only=yes" > "$DC_DIR/provision.log" 2>&1
  local conf="$DC_DIR/etc/smb.conf"
  sed -i -e '/^\s*server services/d' -e '/^\s*log file/d' "$conf"
  sed -i "/^\[global\]/a\\	ldap server require strong auth = no\\n\\tpid directory = $DC_DIR/run\\n\\tserver services = ldap, cldap, kdc, rpc\\n\\tlog file = $DC_DIR/samba.log" "$conf"

  # Sample objects, written straight into the database before the server starts.
  local db=(-H "$DC_DIR/private/sam.ldb" -s "$conf")
  local t; t() { samba-tool "$@" "${db[@]}" > /dev/null; }
  t domain passwordsettings set --account-lockout-threshold=3 --account-lockout-duration=30 --reset-account-lockout-after=30
  for ou in Staff Sales,OU=Staff Workstations Groups Protected; do t ou create "OU=$ou,$BASE"; done
  # OU=Protected is protected from accidental deletion: Everyone is denied Delete and Delete Tree.
  t dsacl set --objectdn="OU=Protected,$BASE" --sddl="(D;;SDDT;;;WD)"
  for u in alice bob carol dave erin frank grace heidi; do
    t user create $u "$USER_PASS" --userou=OU=Staff --given-name=${u^} --surname=Sample --mail-address=$u@sample.test
  done
  for u in ivan judy; do
    t user create $u "$USER_PASS" --userou=OU=Sales,OU=Staff --given-name=${u^} --surname=Sample --mail-address=$u@sample.test
  done
  t user disable bob
  t user setexpiry carol --days=-5 2>/dev/null || t user setexpiry carol --days=0
  t user setexpiry dave --days=10
  for c in WS01 WS02 WS03 WS04; do t computer create $c --computerou=OU=Workstations; done
  t computer create OLDDC --computerou="OU=Domain Controllers"
  t group add "Sales Team" --groupou=OU=Groups
  t group add "All Staff" --groupou=OU=Groups
  t group addmembers "Sales Team" ivan,judy
  t group addmembers "All Staff" alice,frank,"Sales Team",'WS01$'
  t domain passwordsettings pso create "Strict Policy" 10 --min-pwd-length=12 --history-length=10 \
    --min-pwd-age=1 --max-pwd-age=30 --account-lockout-threshold=5 --account-lockout-duration=120 --reset-account-lockout-after=90
  t domain passwordsettings pso apply "Strict Policy" "Sales Team"

  local now old
  now=$(python3 -c 'import time; print(int((time.time() + 11644473600) * 10**7))')
  old=$(python3 -c 'import time; print(int((time.time() - 400*86400 + 11644473600) * 10**7))')
  {
    # The controller's DNS name is the one this machine resolves it by.
    printf 'dn: CN=LOCALHOST,OU=Domain Controllers,%s\nchangetype: modify\nreplace: dNSHostName\ndNSHostName: localhost\n\n' "$BASE"
    # Recent logons for the active accounts; grace and WS03 last logged on 400 days ago; frank and WS04 never.
    for cn in "Administrator,CN=Users" "LOCALHOST,OU=Domain Controllers" "alice Sample,OU=Staff" "carol Sample,OU=Staff" "dave Sample,OU=Staff" "erin Sample,OU=Staff" "heidi Sample,OU=Staff" \
              "ivan Sample,OU=Sales,OU=Staff" "judy Sample,OU=Sales,OU=Staff" "WS01,OU=Workstations" "WS02,OU=Workstations"; do
      printf 'dn: CN=%s,%s\nchangetype: modify\nreplace: lastLogon\nlastLogon: %s\n-\nreplace: lastLogonTimestamp\nlastLogonTimestamp: %s\n\n' "${cn^}" "$BASE" "$now" "$now"
    done
    printf 'dn: CN=Bob Sample,OU=Staff,%s\nchangetype: modify\nreplace: lastLogon\nlastLogon: %s\n\n' "$BASE" "$now"
    for cn in "grace Sample,OU=Staff" "WS03,OU=Workstations" "OLDDC,OU=Domain Controllers"; do
      printf 'dn: CN=%s,%s\nchangetype: modify\nreplace: lastLogon\nlastLogon: %s\n-\nreplace: lastLogonTimestamp\nlastLogonTimestamp: %s\n\n' "${cn^}" "$BASE" "$old" "$old"
    done
    # Accounts made by samba-tool computer create start disabled: WS02 stays so, the others are enabled.
    for cn in WS01 WS03 WS04; do
      printf 'dn: CN=%s,OU=Workstations,%s\nchangetype: modify\nreplace: userAccountControl\nuserAccountControl: 4096\n\n' "$cn" "$BASE"
    done
    printf 'dn: CN=Erin Sample,OU=Staff,%s\nchangetype: modify\nreplace: userAccountControl\nuserAccountControl: 66048\n\n' "$BASE"
    # OLDDC is a second controller (the flag makes its primary group Domain Controllers) that no
    # longer answers: its name resolves nowhere.
    printf 'dn: CN=OLDDC,OU=Domain Controllers,%s\nchangetype: modify\nreplace: userAccountControl\nuserAccountControl: 532480\n-\nreplace: dNSHostName\ndNSHostName: olddc.invalid\n\n' "$BASE"
    printf 'dn: CN=Strict Policy,CN=Password Settings Container,CN=System,%s\nchangetype: modify\nreplace: description\ndescription: Stricter rules for the sales team\n\n' "$BASE"
  } > "$DC_DIR/sample.ldif"
  ldbmodify -H "$DC_DIR/private/sam.ldb" "$DC_DIR/sample.ldif" > /dev/null

  samba -i -M single -s "$conf" > "$DC_DIR/samba.out" 2>&1 &
  for _ in $(seq 300); do
    ldapsearch -x -H ldap://127.0.0.1 -b '' -s base dn > /dev/null 2>&1 && break
    sleep 0.2
  done
  ldapsearch -x -H ldap://127.0.0.1 -b '' -s base dn > /dev/null
  # heidi is locked out by three bad passwords, as a user who mistypes would be.
  for _ in 1 2 3; do ldapwhoami -x -H ldap://127.0.0.1 -D heidi@sample.test -w wrong > /dev/null 2>&1 || true; done
  echo "domain controller for $REALM on 127.0.0.1:389 (data in $DC_DIR)"
}

case "${1:-start}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
