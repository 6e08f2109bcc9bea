/*
 * Entry point of the console step, in the form of 001's: it creates the executor and runs its
 * entry method, and any exception that escapes aborts the installer with its message.
 */
using System;
using HotFixCommonWorkSpace;

namespace PostInstallationUpdateForHotFix
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ExecutePostInstallationUpdateForHotFix executePostInstallationObj = null;
                executePostInstallationObj = new ExecutePostInstallationUpdateForHotFix();
                executePostInstallationObj.ExcuteUpdates();
            }
            catch (Exception ex)
            {
                HotFixCommon.AbortInstaller("Aborting installer as exception occured.Exception - > " + ex.Message + "");
            }
        }
    }
}
