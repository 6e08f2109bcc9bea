using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace HotFix.Tests
{
    /// <summary>A sample installation folder in the temp folder, with Mono's machine registry kept inside it.</summary>
    static class SampleInstallation
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "hotfix-tests-" + Guid.NewGuid().ToString("N")) + "/";
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs")) + "/";
        const string ServicePort = "18089";
        static readonly System.Collections.Generic.HashSet<string> startedPorts = new System.Collections.Generic.HashSet<string>();

        static SampleInstallation()
        {
            // Read by Mono at the first registry call of this process and by every step it starts.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Root + "registry");
            Directory.CreateDirectory(Root);
        }

        public static void SetRegistry(string key, string name, string value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        public static void Write(string relativePath, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Root + relativePath));
            File.WriteAllText(Root + relativePath, text);
        }

        public static string Read(string relativePath)
        {
            return File.Exists(Root + relativePath) ? File.ReadAllText(Root + relativePath) : "";
        }

        /// <summary>Copies the sample installation of stubs/ into Root and writes the registry values that stubs/set-registry.sh
        /// writes (here in this process, since Mono keeps the registry keys it has read in memory).</summary>
        public static void UseSample()
        {
            // Each test starts from the sample alone, keeping the registry; the sample names its files
            // under /tmp/hotfix-install/, the folder of the README.
            Shell("find \"" + Root + "\" -mindepth 1 -maxdepth 1 ! -name registry -exec rm -rf {} + && cp -r \"" + Stubs + "installation/.\" \"" + Root + "\" && grep -rlZ /tmp/hotfix-install/ \"" + Root + "\" | xargs -0 -r sed -i \"s#/tmp/hotfix-install/#" + Root + "#g\"");
            SetRegistry(@"SOFTWARE\Welbeza", "Installed Path", Root);
            SetRegistry(@"SOFTWARE\Welbeza", "Port Number", ServicePort);
            foreach (string name in new[] { "SolutionsInstalled", "WebServicesInstalled" })
                SetRegistry(@"SOFTWARE\Welbeza", name, "1");
            foreach (string name in new[] { "CatalogerInstalled", "MediaServer Installed", "BusinessEventsServer Installed" })
                SetRegistry(@"SOFTWARE\Welbeza", name, "0");
            SetRegistry(@"SOFTWARE\Welbeza", "Communication Protocol", "HTTP://");
            SetRegistry(@"SOFTWARE\Welbeza", "Internet Address", "127.0.0.1");
            SetRegistry(@"SOFTWARE\WELBEZA\BRALAVELEncryptionKey", "m_HashKey", "sample-hash-key");
            SetRegistry(@"SOFTWARE\WELBEZA\BRALAVELEncryptionKey", "SystemUserName", "system");
            SetRegistry(@"SOFTWARE\WELBEZA\BRALAVELEncryptionKey", "SystemUserPwd", "sample-password");
        }

        /// <summary>Serves the web-service stand-in of stubs/ on loopback, as the README does, until this process ends.</summary>
        public static void StartService()
        {
            StartSite(Stubs, ServicePort);
        }

        /// <summary>Serves an ASP.NET site folder on a loopback port with stubs/aspnet-host.sh until this process ends.</summary>
        public static void StartSite(string folder, string port)
        {
            if (startedPorts.Contains(port)) return;
            Shell("\"" + Stubs + "aspnet-host.sh\" start \"" + folder + "\" " + port);
            startedPorts.Add(port);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Shell("\"" + Stubs + "aspnet-host.sh\" stop " + port);
        }

        static void Shell(string command)
        {
            using (Process p = Process.Start(new ProcessStartInfo("sh", "-c '" + command + "'") { UseShellExecute = false }))
            {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception(command + " exited with " + p.ExitCode);
            }
        }

        /// <summary>Starts a step's program with mono, as the README does, and waits for it.</summary>
        public static void Run(string exe)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + path + "\"") { UseShellExecute = false }))
                p.WaitForExit();
        }
    }
}
