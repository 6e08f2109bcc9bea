#!/bin/sh
# Writes the registry values that the hot-fix steps read into Mono's file-backed registry
# (HKEY_LOCAL_MACHINE; MONO_REGISTRY_PATH moves it to another folder): one machine with the
# solutions and the web services installed in the given installation folder, served over HTTP:// at
# 127.0.0.1, reaching the web-service stand-in on this machine at the given port. The hash key and the system user are
# the ones stubs/web.config holds.
# Usage: stubs/set-registry.sh <installation folder> [port]
set -e
DIR=$(cd "${1:?usage: set-registry.sh <installation folder> [port]}" && pwd)/ PORT=${2:-8089} csharp -e '
var w = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Welbeza");
w.SetValue("Installed Path", Environment.GetEnvironmentVariable("DIR"));
w.SetValue("Port Number", Environment.GetEnvironmentVariable("PORT"));
foreach (var n in new[] { "SolutionsInstalled", "WebServicesInstalled" }) w.SetValue(n, "1");
w.SetValue("Communication Protocol", "HTTP://");
w.SetValue("Internet Address", "127.0.0.1");
foreach (var n in new[] { "CatalogerInstalled", "MediaServer Installed", "BusinessEventsServer Installed" }) w.SetValue(n, "0");
w.Close();
var e = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA\BRALAVELEncryptionKey");
e.SetValue("m_HashKey", "sample-hash-key");
e.SetValue("SystemUserName", "system");
e.SetValue("SystemUserPwd", "sample-password");
e.Close();'
