/*
 * Runs the post-installation program as a separate mono process on a freshly copied sample, then
 * reads back the files it leaves. Each test calls UseSample, changes only what its case needs
 * (registry flags, deployment details, dropped files, the backup list), runs the program and
 * asserts on file contents. The value the program writes is checked in Mono's registry file under
 * Root, not through the registry API, because this process keeps the keys it has already read in
 * memory. UseSample rewrites the component flags on each call, so most changes a test makes need
 * no undoing.
 */
namespace HotFix.Tests
{
    public static class PostInstallationUpdateTests
    {
        const string Exe = "PostInstallationUpdateForHotFix.exe";
        /// <summary>
        /// Mono's values file for the key the program writes its external-access value to.
        /// </summary>
        const string RegistryFile = "registry/LocalMachine/software/welbeza/values.xml";
        const string MigrationConfiguration = "GARRETRA MOM Updates/MigrationConfiguration.xml";
        /// <summary>
        /// Backup folder the tenant list is carried over from; its suffix matches the log folder
        /// below.
        /// </summary>
        const string BackupAssetlink = "OldInstallationBackup_Before_65__R1_U0_HF1/Configuration/XML/Assetlink.xml";

        static void AddDeploymentDetail(string element)
        {
            // Puts the element just before the closing tag so that it lands inside
            // DeploymentDetails; if that tag is missing, Replace leaves the file unchanged.
            SampleInstallation.Write(MigrationConfiguration, SampleInstallation.Read(MigrationConfiguration).Replace("</DeploymentDetails>", element + "</DeploymentDetails>"));
        }

        /// <summary>002 on the sample installation rewrites the dropped files for this machine, carries the tenants over from the backup
        /// (a name with markup characters among them) and writes the external-access key.</summary>
        public static void RewritesTheDroppedFilesAndWritesTheRegistryKey()
        {
            SampleInstallation.UseSample();
            // A tenant name with an escaped ampersand, so the later check shows it comes over
            // still escaped, as R&amp;D.
            SampleInstallation.Write(BackupAssetlink, SampleInstallation.Read(BackupAssetlink).Replace("</TenantList>", "<Tenant Name=\"R&amp;D\" /></TenantList>"));
            SampleInstallation.Run(Exe);

            string damJobCopy = SampleInstallation.Read("Binaries/DAMJobCopy.exe.Config");
            Runner.Assert(damJobCopy.Contains("http://127.0.0.1/ALServices/TorveRiaWS.asmx")
                && damJobCopy.Contains("value=\"" + SampleInstallation.Root + "Binaries\\ALCommonExtension.dll\""), damJobCopy);
            // CatalogerInstalled is 0 after UseSample, the case expected to give MULTI.
            Runner.Assert(SampleInstallation.Read("Binaries/ReplicationAgent.exe.Config").Contains("\"DEPLOYMENTMODE\" value=\"MULTI\""), "no cataloger: MULTI");
            // Solutions and web services are both 1 after UseSample; the next test sets solutions
            // to 0 and expects Multi in this same file.
            Runner.Assert(SampleInstallation.Read("Binaries/DashboardService.exe.Config").Contains("value=\"Single\""), "solutions and web services: Single");
            string assetlink = SampleInstallation.Read("Configuration/XML/Assetlink.xml");
            Runner.Assert(assetlink.Contains("<Tenant Name=\"TenantA\" />") && assetlink.Contains("<Tenant Name=\"TenantB\" />")
                && assetlink.Contains("value=\"Not LoadBalance\"") && assetlink.Contains("value=\"" + SampleInstallation.Root + "WebDAV\""), assetlink);
            Runner.Assert(assetlink.Contains("<Tenant Name=\"R&amp;D\" />") && assetlink.Contains("\"ASPNETSESSIONSTATESERVICE\" value=\"127.0.0.1\""), assetlink);
            // The folder must exist on disk, not only be named in Assetlink.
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
            // The external-access value is also deleted so the check below can tell whether the
            // run writes it again; DeleteValue with false does not throw when the value is already
            // absent.
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled", "0");
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Welbeza", true))
                key.DeleteValue("CommunicationProtocol_For_ExternalAccess", false);
            SampleInstallation.Run(Exe);
            // Read before SolutionsInstalled is set back, so the assertion sees the file as the
            // program left it and not after this process writes the same key again.
            string registry = SampleInstallation.Read(RegistryFile);
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled", "1");

            // The placeholder still being present shows that the solutions file was left as
            // dropped.
            Runner.Assert(SampleInstallation.Read("Binaries/DAMJobCopy.exe.Config").Contains("$AL$UPLOADASSEMBLYNAME$AL$"), "solutions file rewritten");
            Runner.Assert(SampleInstallation.Read("Binaries/DashboardService.exe.Config").Contains("value=\"Multi\""), "web services file: Multi");
            Runner.Assert(!registry.Contains("CommunicationProtocol_For_ExternalAccess"), "key written");
        }

        /// <summary>With a Solutions shared drive, the dropped configuration files replace the copies an earlier install left there.</summary>
        public static void SharedDriveCopiesReplaceEarlierOnes()
        {
            SampleInstallation.UseSample();
            // The earlier copy written next is a bare Assetlink element, so finding TenantA in it
            // afterwards shows the copy was replaced.
            AddDeploymentDetail("<SharedDriveRoot_Solutions>" + SampleInstallation.Root + "Share/</SharedDriveRoot_Solutions>");
            SampleInstallation.Write("Share/Configuration/XML/Assetlink.xml", "<Assetlink />");
            SampleInstallation.Run(Exe);

            string shared = SampleInstallation.Read("Share/Configuration/XML/Assetlink.xml");
            Runner.Assert(shared.Contains("<Tenant Name=\"TenantA\" />"), shared);
        }

        /// <summary>On a cataloger machine without the web services, the FLV generator's queue follows the FLV generator's own
        /// same-network key of the cataloger's configuration, not the image processor's.</summary>
        public static void CatalogerQueueFollowsTheFLVGeneratorsOwnKey()
        {
            SampleInstallation.UseSample();
            // Cataloger on and web services off is the case where the queue path comes from the
            // cataloger's own configuration.
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled", "1");
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled", "0");
            AddDeploymentDetail("<FLVGenerator>flv01</FLVGenerator>");
            // The two same-network keys are opposite, so the result shows which one was read: the
            // expected HTTP queue on flv01 goes with the FLV generator's FALSE, not the image
            // processor's TRUE.
            SampleInstallation.Write("Binaries/Cataloger.exe.Config", "<configuration><appSettings><add key=\"IMAGEPROCESSOR_ISONSAMENETWORK\" value=\"TRUE\" />"
                + "<add key=\"FLVGENERATOR_ISONSAMENETWORK\" value=\"FALSE\" /></appSettings></configuration>");
            SampleInstallation.Write("Configuration/XML/MediaRequestRouter.xml", "<MEDIAPROCESSORS><UNDELIVEREDQPATH /><FLV>$MP_FLVGENERATORPROCESSOR_QPATH$</FLV></MEDIAPROCESSORS>");
            const string list = "ALBackupFileList_65__R1_U0_HF1.xml";
            // Appends the router file to the backup list so that the run includes it.
            SampleInstallation.Write(list, SampleInstallation.Read(list) + "<File>" + SampleInstallation.Root + "Configuration\\XML\\MediaRequestRouter.xml</File>");
            SampleInstallation.Run(Exe);

            string router = SampleInstallation.Read("Configuration/XML/MediaRequestRouter.xml");
            Runner.Assert(router.Contains("<FLV>HTTP://flv01/msmq/Private$/</FLV>"), router);
        }
    }
}
