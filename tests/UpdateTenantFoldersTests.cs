using System.IO;

namespace HotFix.Tests
{
    public static class UpdateTenantFoldersTests
    {
        const string Exe = "UpdateTenantFoldersForHotFix.exe";
        const string Logs = "Logs/HOTFIXLOGS_65__R1_U0_HF1/Logs/";
        const string Backup = "OldInstallationBackup_Before_65__R1_U0_HF1/";
        const string List = "ALBackupFileList_65__R1_U0_HF1.xml";

        /// <summary>004 on the sample copies the client template into both tenants the service lists, backing up the
        /// files it overwrites, and writes the tenant's settings into the copied web.config and script.</summary>
        public static void CopiesTheTemplateIntoEachTenant()
        {
            SampleInstallation.UseSample();
            SampleInstallation.StartService();
            SampleInstallation.Run(Exe);

            foreach (string tenant in new[] { "TenantA", "TenantB" })
            {
                string config = SampleInstallation.Read(tenant + "/Web.Config");
                Runner.Assert(config.Contains("\"http://127.0.0.1/ALServices/TorveRiaWS.asmx\"") && config.Contains("\"DeploymentMode\" value=\"SINGLE\"")
                    && config.Contains("value=\"" + SampleInstallation.Root + tenant + "\\Bin\\ALCommonExtension.dll\"")
                    && config.Contains("\"/" + tenant + "/Error/404.aspx\""), config);
                string script = SampleInstallation.Read(tenant + "/Common/JS/CustomControls_Common.js");
                Runner.Assert(script.Contains("TENANT_NAME = \"" + tenant + "\"") && script.Contains("EXPORT_ENABLED"), script);
                Runner.Assert(!SampleInstallation.Read(Backup + tenant + "/Web.Config").Contains("DeploymentMode"), tenant + " web.config not backed up");
            }
            Runner.Assert(SampleInstallation.Read(Backup + "TenantA/Common/JS/CustomControls_Common.js").Contains("Before the hot fix"), "script not backed up");
        }

        /// <summary>A template file that is not there fails for each tenant, is logged and counted, and the other files
        /// are still copied.</summary>
        public static void FileThatCannotBeCopiedIsLoggedAndTheRunGoesOn()
        {
            SampleInstallation.UseSample();
            SampleInstallation.StartService();
            SampleInstallation.Write(List, "<File>" + SampleInstallation.Root + "ClientTemplate\\Missing.js</File>" + SampleInstallation.Read(List));

            SampleInstallation.Run(Exe);

            string log = SampleInstallation.Read(Logs + "2_TenantFolderUpdationLog_TenantA.txt");
            Runner.Assert(log.Contains("Failed to copy file at " + SampleInstallation.Root + "TenantA\\Missing.js") && log.Contains("completed with 1 error(s)."), log);
            Runner.Assert(SampleInstallation.Read("TenantA/Common/JS/CustomControls_Common.js").Contains("EXPORT_ENABLED"), "run stopped at the failed file");
        }

        /// <summary>On a web-services machine whose shared drive root, outside the installation folder, is the base path, a
        /// template .xml file replaces the tenant's file under the base path, after backing it up.</summary>
        public static void XmlFileUnderTheBasePathIsUpdated()
        {
            string basePath = SampleInstallation.Root.TrimEnd('/') + "-base/";
            Directory.CreateDirectory(basePath + "TenantA");
            File.WriteAllText(basePath + "TenantA/Login.xml", "<Login version=\"old\" />");
            SampleInstallation.UseSample();
            SampleInstallation.StartService();
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled", "0");
            SampleInstallation.Write("ALServices/Web.Config", SampleInstallation.Read("ALServices/Web.Config")
                .Replace("\"SHAREDDRIVEROOT\" value=\"\"", "\"SHAREDDRIVEROOT\" value=\"" + basePath + "\""));
            SampleInstallation.Write("ClientTemplate/Login.xml", "<Login version=\"new\" />");
            SampleInstallation.Write(List, SampleInstallation.Read(List) + "<File>" + SampleInstallation.Root + "ClientTemplate\\Login.xml</File>");

            SampleInstallation.Run(Exe);

            Runner.Assert(File.ReadAllText(basePath + "TenantA/Login.xml").Contains("new"), "tenant file under the base path not updated");
            Runner.Assert(SampleInstallation.Read(Backup + "TenantA/Login.xml").Contains("old"), "tenant file not backed up");
        }

        /// <summary>When the service cannot be reached, the tenant list cannot be had and the installer is aborted
        /// before any tenant folder is touched.</summary>
        public static void TenantListThatCannotBeHadAborts()
        {
            SampleInstallation.UseSample();
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "Port Number", "18099");
            SampleInstallation.Run(Exe);
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "Port Number", "18089");

            string log = SampleInstallation.Read(Logs + "WelbezaHotFixLog65__R1_U0_HF1.txt");
            Runner.Assert(log.Contains("Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list.") && log.Contains("Hence, aborting the installer."), log);
            Runner.Assert(!SampleInstallation.Read("TenantA/Web.Config").Contains("DeploymentMode"), "tenant folder updated");
        }
    }
}
