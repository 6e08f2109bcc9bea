/*
 * Entry point of the console step: it creates the executor, whose constructor reads the installed
 * version, then runs the update steps, and any exception that escapes aborts the installer with
 * its message.
 */
using System;
using HotFixCommonWorkSpace;

namespace UpdateInstallationSettingsForHotFix
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ExecuteUpdateInstallationSettingsForHotFix executeUISettingsObj = null;
                executeUISettingsObj = new ExecuteUpdateInstallationSettingsForHotFix();
                executeUISettingsObj.ExecuteUpdateSettings();
            }
            catch (Exception ex)
            {
                HotFixCommon.AbortInstaller("Aborting installer as exception occured.Exception - > " + ex.Message + "");
            }
        }
    }
}
