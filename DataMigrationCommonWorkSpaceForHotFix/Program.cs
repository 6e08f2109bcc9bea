/*
 * Entry point of the console step, in the form of 001's: it creates the executor and runs its
 * entry method, and any exception that escapes aborts the installer with its message.
 */
using System;
using HotFixCommonWorkSpace;

namespace DataMigrationCommonWorkSpaceForHotFix
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ExecuteMigrationUpdatesForHotFix executeMigrationObj = null;
                executeMigrationObj = new ExecuteMigrationUpdatesForHotFix();
                executeMigrationObj.ExecuteDataMigrationUpdatesForHotFix();
            }
            catch (Exception ex)
            {
                HotFixCommon.AbortInstaller("Aborting installer as exception occured.Exception - > " + ex.Message + "");
            }
        }
    }
}
