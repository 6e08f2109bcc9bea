/*
 * Holds the settings step for the version transition named by the class; ExecuteUpdateSettings
 * finds it by that name and calls its Execute method through reflection. A caught exception is
 * written to the error record, the step log and the global log, in that order, and then the
 * installer is aborted with the method name taken from MethodBase.
 */
using System;
using System.Xml.XPath;
using System.Reflection;
using HotFixCommonWorkSpace;

namespace UpdateInstallationSettingsForHotFix
{
    class UpdateInstallationSettings65_R1_U0_HF0_To_65_R1_U0_HF1
    {
        public void ExecuteUpdateInstallationSettings65_R1_U0_HF0_To_65_R1_U0_HF1()
        {
            try
            {
            }
            catch (Exception ex)
            {
               HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodBase.GetCurrentMethod().Name));
               HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Exception occured while executing method \"" + MethodBase.GetCurrentMethod().Name + "\".Hence, aborting installer.");
               HotFixCommon.WriteToGlobalLog("Exception occured while executing method \"" + MethodBase.GetCurrentMethod().Name + "\".Hence, aborting installer.");
               HotFixCommon.AbortInstaller("Exception occured while executing method \"" + MethodBase.GetCurrentMethod().Name + "\".Hence, aborting installer.");
            } // End catch
        }
    } // End Class
}
