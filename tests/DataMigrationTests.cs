using System.Xml;

namespace HotFix.Tests
{
    public static class DataMigrationTests
    {
        const string Exe = "DataMigrationCommonWorkSpaceForHotFix.exe";
        const string HotFixList = "BRALAVEL HotFixes/BRALAVELHotFixesList.xml";
        const string Logs = "Logs/HOTFIXLOGS_65__R1_U0_HF1/Logs/";
        const string Backup = "OldInstallationBackup_Before_65__R1_U0_HF1/";
        const string SolutionList = "MigrationBinaries/TenantA_MigrationSolutionListConfiguration_From_65_R1_U0_HF0_To_65_R1_U0_HF1.xml";
        const string ThisHotFix = " OldVersionMajorNumber='65' OldVersionMinorNumber='_R1' OldVersionUpdateNumber='0' OldVersionHotFixNumber='0'"
            + " NewVersionMajorNumber='65' NewVersionMinorNumber='_R1' NewVersionUpdateNumber='0' NewVersionHotFixNumber='1'";

        /// <summary>The sample installation with a finished earlier step before this hot fix's step, and a section
        /// left from a tenant the service no longer knows; 003 is run once against the web-service stand-in.</summary>
        static void RunTwoSteps()
        {
            SampleInstallation.UseSample();
            SampleInstallation.StartService();
            SampleInstallation.Write(HotFixList, "<WelbezaHotFixList><WelbezaHotFixes>"
                + "<WelbezaHotFix Order='1' Source='Yes' MigrationCompleted='Yes' OldVersionMajorNumber='64' OldVersionMinorNumber='_R1' OldVersionUpdateNumber='0' OldVersionHotFixNumber='0'"
                + " NewVersionMajorNumber='65' NewVersionMinorNumber='_R1' NewVersionUpdateNumber='0' NewVersionHotFixNumber='0'/>"
                + "<WelbezaHotFix Order='2' DBScriptsExecutionMode='Manual'" + ThisHotFix + "/></WelbezaHotFixes>"
                + "<TenantZ_WelbezaHotFixes><WelbezaHotFix Order='1' Source='Yes'" + ThisHotFix + "/></TenantZ_WelbezaHotFixes></WelbezaHotFixList>");
            SampleInstallation.Run(Exe);
        }

        static XmlNode Step(string section, string order)
        {
            XmlDocument list = new XmlDocument();
            list.LoadXml(SampleInstallation.Read(HotFixList));
            return list.SelectSingleNode("WelbezaHotFixList/" + section + "/WelbezaHotFix[@Order='" + order + "']");
        }

        /// <summary>Each tenant of the service gets its section of the list; the finished step is skipped, the hot fix's
        /// step restores the tenant's files from the old installation, backs up and edits its settings, runs its step class
        /// and is marked completed.</summary>
        public static void MigratesEachTenantAndMarksItsSteps()
        {
            RunTwoSteps();

            foreach (string tenant in new[] { "TenantA", "TenantB" })
                Runner.Assert(Step(tenant + "_WelbezaHotFixes", "2")?.Attributes["MigrationCompleted"]?.Value == "Yes", tenant + " step not completed");
            Runner.Assert(Step("TenantZ_WelbezaHotFixes", "1").Attributes["MigrationCompleted"] == null, "unknown tenant migrated");
            Runner.Assert(SampleInstallation.Read(Logs + "WelbezaHotFixLog65__R1_U0_HF1.txt")
                .Contains("DataMigration64_R1_U0_HF0_To_65_R1_U0_HF0 already completed for Tenant (TenantA)"), "finished step not skipped");

            Runner.Assert(SampleInstallation.Read("TenantA/Menu.xml").Contains("Reports"), "file not restored");
            Runner.Assert(SampleInstallation.Read("TenantA/Images/Standard/site.css") != "", "folder not restored");
            Runner.Assert(!System.IO.Directory.Exists(SampleInstallation.Root + "TenantA/Images/Custom"), "excluded folder restored");
            Runner.Assert(SampleInstallation.Read(Logs + "TenantA_64_R1_U0_HF0_To_65_R1_U0_HF1_NTFSRestorationLog.txt")
                .Contains("is restored successfully"), "restoration log");

            string settings = SampleInstallation.Read("TenantA/Settings.xml");
            Runner.Assert(settings.Contains("Code=\"de\"") && settings.Contains("<EXPORT Format=\"CSV\" />") && settings.Contains("Number=\"65_R1_U0_HF1\""), settings);
            string backup = SampleInstallation.Read(Backup + "TenantA/Backup65_R1_U0_HF0_To_65_R1_U0_HF1/Settings.xml");
            Runner.Assert(backup.Contains("Code=\"de\"") && backup.Contains("Number=\"65_R1_U0_HF0\""), "backup: " + backup);

            Runner.Assert(SampleInstallation.Read(SolutionList).Contains("DisplayText=\"Export settings\" IsProcessed=\"Yes\""), "feature not marked");
        }

        /// <summary>A rerun of a step that did not get its completion mark restores no file, edits no file again and
        /// skips the features already done; a completed step is skipped whole.</summary>
        public static void RerunSkipsFinishedWork()
        {
            RunTwoSteps();
            SampleInstallation.Write("TenantA/Settings.xml", "<SETTINGS><LANGUAGE Code=\"fr\" /></SETTINGS>");
            System.IO.File.Delete(SampleInstallation.Root + "TenantA/Menu.xml");
            XmlDocument list = new XmlDocument();
            list.Load(SampleInstallation.Root + HotFixList);
            list.SelectSingleNode("WelbezaHotFixList/TenantA_WelbezaHotFixes/WelbezaHotFix[@Order='2']/@MigrationCompleted").Value = "No";
            list.Save(SampleInstallation.Root + HotFixList);

            SampleInstallation.Run(Exe);

            Runner.Assert(SampleInstallation.Read("TenantA/Settings.xml") == "<SETTINGS><LANGUAGE Code=\"fr\" /></SETTINGS>", "settings restored or edited again");
            Runner.Assert(!System.IO.File.Exists(SampleInstallation.Root + "TenantA/Menu.xml"), "file restored again");
            Runner.Assert(SampleInstallation.Read(Logs + "TenantA_65_R1_U0_HF0_To_65_R1_U0_HF1_MigrationLog.txt")
                .Contains("Cannot continue with data migration for feature (Export settings) as it is already completed."), "feature run again");
            Runner.Assert(Step("TenantA_WelbezaHotFixes", "2").Attributes["MigrationCompleted"].Value == "Yes", "step not completed");
            Runner.Assert(SampleInstallation.Read(Logs + "WelbezaHotFixLog65__R1_U0_HF1.txt")
                .Contains("DataMigration65_R1_U0_HF0_To_65_R1_U0_HF1 already completed for Tenant (TenantB)"), "completed step run again");
        }

        /// <summary>With the database scripts set to run, the tenant's decrypted connection string and the script file are
        /// used; with no SQL Server here the script fails, so the step class does not run and the step stays open.</summary>
        public static void FailedDatabaseScriptKeepsTheStepOpen()
        {
            SampleInstallation.UseSample();
            SampleInstallation.StartService();
            SampleInstallation.Write(HotFixList, "<WelbezaHotFixList><WelbezaHotFixes><WelbezaHotFix Order='1' Source='Yes' DBScriptsExecutionMode='Automatic'"
                + ThisHotFix + "><Scripts><Script Order='1'>01_ExportSettings.sql</Script></Scripts></WelbezaHotFix></WelbezaHotFixes>"
                + "<TenantB_WelbezaHotFixes><WelbezaHotFix Order='1' Source='Yes' MigrationCompleted='Yes'" + ThisHotFix + "/></TenantB_WelbezaHotFixes></WelbezaHotFixList>");

            SampleInstallation.Run(Exe);

            string log = SampleInstallation.Read(Logs + "WelbezaHotFixLog65__R1_U0_HF1.txt");
            Runner.Assert(log.Contains("Exception occured during Database Migration Script (" + SampleInstallation.Root
                + "Database\\SQL Server\\65_R1_U0_HF0_To_65_R1_U0_HF1 Migration\\01_ExportSettings.sql) for Tenant (TenantA)"), log);
            Runner.Assert(log.Contains("Data Migration for Tenant (TenantA) was not executed as error occured in Database Script Migration."), log);
            Runner.Assert(Step("TenantA_WelbezaHotFixes", "1").Attributes["MigrationCompleted"] == null, "step completed");
            Runner.Assert(!SampleInstallation.Read(SolutionList).Contains("IsProcessed"), "step class ran");
        }
    }
}
