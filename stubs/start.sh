#!/bin/bash
# The one start command: builds, then runs IxroTia with its stand-ins in a fresh network namespace
# with only loopback up (255.255.255.255 routed to lo), under Xvfb when there is no DISPLAY.
#   SQL Server stand-in  127.0.0.1,21433 (fresh database from db/IxroTia.sql)
#   device stand-in      controller 27001 on 127.0.0.1:27001 (monitor UDP 27002), network modules
#                        on UDP 65535, control port 27100
# The registry settings go to a private Mono registry (MONO_REGISTRY_PATH); the card reader
# stand-in reads the card from $IXROTIA_READER_CARD (default /tmp/ixrotia-reader-card).
set -e
cd "$(dirname "$0")/.."
export FONTCONFIG_FILE=$PWD/stubs/fonts.conf   # 宋体 -> AR PL UMing CN (see the file)
flock /tmp/ixrotia-build.lock dotnet build -nologo -v:q src/IxroTia.csproj
dotnet build -nologo -v:q -c Release stubs/SqlServer/SqlServer.csproj
dotnet build -nologo -v:q -c Release stubs/Devices/Devices.csproj
exec unshare -n -p -f --mount-proc bash -c '
  set -e
  ip link set lo up
  ip route add broadcast 255.255.255.255 dev lo table local
  RUN=$(mktemp -d /tmp/ixrotia-run.XXXX)
  if [ -z "$DISPLAY" ]; then
    n=91; while [ -e /tmp/.X11-unix/X$n ] || [ -e /tmp/.X$n-lock ]; do n=$((n+1)); done
    Xvfb :$n -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
    export DISPLAY=:$n
  fi
  trap "kill \$(jobs -p) 2>/dev/null; wait; rm -rf $RUN" EXIT
  echo "DISPLAY=$DISPLAY  (files in $RUN)"
  start() { # name log args...
    local name=$1 log=$RUN/$2; shift 2
    dotnet stubs/$name/bin/Release/net10.0/$name.dll "$@" >$log 2>&1 &
    for i in $(seq 300); do grep -q "^ready" $log && return; sleep 0.1; done
    echo "$name stand-in did not start:"; cat $log; exit 1
  }
  start SqlServer sql.log 21433 db/IxroTia.sql $RUN/IxroTia.db
  start Devices devices.log 27100 27001:27001:27002
  export MONO_REGISTRY_PATH=$RUN/registry
  cd src/bin/Debug/net48
  csharp -r:IxroTia.exe -e "var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\JalnoTo\\IxroTia\");
    k.SetValue(\"DataBase\", gFunction.EncryptDecrypt.Encrypt(\"SQLSERVER\"));
    k.SetValue(\"ConnString\", \"Data Source=127.0.0.1,21433;Initial Catalog=IxroTia;User ID=sa;Password=sa;Pooling=false\");
    k.Close();"
  mono IxroTia.exe
'
