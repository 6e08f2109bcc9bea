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

        /// <summary>Starts a step's program with mono, as the README does, and waits for it.</summary>
        public static void Run(string exe)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + path + "\"") { UseShellExecute = false }))
                p.WaitForExit();
        }
    }
}
