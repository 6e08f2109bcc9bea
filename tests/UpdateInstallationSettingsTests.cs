/*
 * Writes a one-entry hot-fix list under the installed path, runs the settings program and checks
 * its log for the named step and for the run's end. Unlike the other program tests, it does not
 * call UseSample, and it sets only Installed Path before writing the list.
 */
namespace HotFix.Tests
{
    public static class UpdateInstallationSettingsTests
    {
        /// <summary>001 started on a hot-fix list runs the step class that the Source entry names and logs its end.</summary>
        public static void RunsTheStepNamedByTheHotFixList()
        {
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "Installed Path", SampleInstallation.Root);
            // From 65 _R1 0 0 to 65 _R1 0 1, the step class checked below is
            // UpdateInstallationSettings65_R1_U0_HF0_To_65_R1_U0_HF1, and the log folder suffix is
            // 65__R1_U0_HF1.
            SampleInstallation.Write("BRALAVEL HotFixes/BRALAVELHotFixesList.xml",
                "<WelbezaHotFixList><WelbezaHotFixes><WelbezaHotFix Order='1' Source='Yes'"
                + " OldVersionMajorNumber='65' OldVersionMinorNumber='_R1' OldVersionUpdateNumber='0' OldVersionHotFixNumber='0'"
                + " NewVersionMajorNumber='65' NewVersionMinorNumber='_R1' NewVersionUpdateNumber='0' NewVersionHotFixNumber='1'/>"
                + "</WelbezaHotFixes></WelbezaHotFixList>");

            SampleInstallation.Run("UpdateInstallationSettingsForHotFix.exe");

            string log = SampleInstallation.Read("Logs/HOTFIXLOGS_65__R1_U0_HF1/Logs/WelbezaHotFixLog65__R1_U0_HF1.txt");
            Runner.Assert(log.Contains("Update Installation Settings for Class (UpdateInstallationSettings65_R1_U0_HF0_To_65_R1_U0_HF1) completed."), "step not run: " + log);
            Runner.Assert(log.Contains("Execution of Update Installation Settings for HotFix completed."), "run not completed: " + log);
        }
    }
}
