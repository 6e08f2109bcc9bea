namespace HotFix.Tests
{
    public static class PostInstallationUpdateTests
    {
        const string Exe = "PostInstallationUpdateForHotFix.exe";
        const string RegistryFile = "registry/LocalMachine/software/welbeza/values.xml";

        /// <summary>002 on the sample installation rewrites the dropped files for this machine, carries the tenants over from the backup and writes the external-access key.</summary>
        public static void RewritesTheDroppedFilesAndWritesTheRegistryKey()
        {
            SampleInstallation.UseSample();
            SampleInstallation.Run(Exe);

            string damJobCopy = SampleInstallation.Read("Binaries/DAMJobCopy.exe.Config");
            Runner.Assert(damJobCopy.Contains("http://127.0.0.1/ALServices/TorveRiaWS.asmx")
                && damJobCopy.Contains("value=\"" + SampleInstallation.Root + "Binaries\\ALCommonExtension.dll\""), damJobCopy);
            Runner.Assert(SampleInstallation.Read("Binaries/ReplicationAgent.exe.Config").Contains("\"DEPLOYMENTMODE\" value=\"MULTI\""), "no cataloger: MULTI");
            Runner.Assert(SampleInstallation.Read("Binaries/DashboardService.exe.Config").Contains("value=\"Single\""), "solutions and web services: Single");
            string assetlink = SampleInstallation.Read("Configuration/XML/Assetlink.xml");
            Runner.Assert(assetlink.Contains("<Tenant Name=\"TenantA\" />") && assetlink.Contains("<Tenant Name=\"TenantB\" />")
                && assetlink.Contains("value=\"Not LoadBalance\"") && assetlink.Contains("value=\"" + SampleInstallation.Root + "WebDAV\""), assetlink);
            Runner.Assert(System.IO.Directory.Exists(SampleInstallation.Root + "WebDAV"), "WebDAV folder");
            string registry = SampleInstallation.Read(RegistryFile);
            Runner.Assert(registry.Contains("name=\"CommunicationProtocol_For_ExternalAccess\"") && registry.Contains("HTTP://"), registry);
            Runner.Assert(SampleInstallation.Read("Logs/HOTFIXLOGS_65__R1_U0_HF1/Logs/1_PostInstallationUpdateLog.txt")
                .Contains("Execution of Post Installation updates for HotFixes completed."), "log");
        }

        /// <summary>Without the solutions, their files stay as dropped, the web services' files take the multi-machine mode and no external-access key is written.</summary>
        public static void ComponentNotInstalledKeepsItsFiles()
        {
            SampleInstallation.UseSample();
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled", "0");
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Welbeza", true))
                key.DeleteValue("CommunicationProtocol_For_ExternalAccess", false);
            SampleInstallation.Run(Exe);
            string registry = SampleInstallation.Read(RegistryFile);
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled", "1");

            Runner.Assert(SampleInstallation.Read("Binaries/DAMJobCopy.exe.Config").Contains("$AL$UPLOADASSEMBLYNAME$AL$"), "solutions file rewritten");
            Runner.Assert(SampleInstallation.Read("Binaries/DashboardService.exe.Config").Contains("value=\"Multi\""), "web services file: Multi");
            Runner.Assert(!registry.Contains("CommunicationProtocol_For_ExternalAccess"), "key written");
        }
    }
}
