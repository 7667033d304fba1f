#!/bin/sh
# Installs what the site needs, builds the stand-ins and compiles src/App_Code to catch errors early.
set -e
cd "$(dirname "$0")"
[ -x /usr/bin/fastcgi-mono-server4 ] && [ -x /usr/sbin/nginx ] && [ -x /usr/bin/pdftotext ] || {
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mono-fastcgi-server4 nginx-light libmono-sqlite4.0-cil libsqlite3-0 poppler-utils curl
}
mkdir -p src/bin stubs/bin
dotnet restore stubs/iTextSharp.csproj --packages stubs/packages
cp stubs/packages/itextsharp.lgplv2.core/3.8.1/lib/net462/*.dll stubs/packages/bouncycastle.cryptography/*/lib/net461/*.dll stubs/packages/skiasharp/*/lib/net462/*.dll src/bin/
mcs -nologo -t:library -out:src/bin/HTMLWorker.dll -r:src/bin/iTextSharp.LGPLv2.Core.dll stubs/HTMLWorker.cs
mcs -nologo -t:library -out:src/bin/AjaxControlToolkit.dll -r:System.Web stubs/CalendarExtender.cs
mcs -nologo -out:stubs/bin/SqlServer.exe -r:Mono.Data.Sqlite -r:System.Data stubs/SqlServer.cs
mcs -nologo -warn:1 -t:library -out:stubs/bin/App_Code.dll -r:System.Web -r:System.Data -r:System.Configuration -r:System.Web.Extensions -r:src/bin/AjaxControlToolkit.dll -r:src/bin/HTMLWorker.dll -r:src/bin/iTextSharp.LGPLv2.Core.dll -recurse:'src/App_Code/*.cs'
