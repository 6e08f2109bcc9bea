/*
 * Runs the settings-update steps of the hotfix installer. The constructor reads the installed
 * version and copies its parts onto HotFixCommon's shared fields, so it must run before
 * ExecuteUpdateSettings. That method loads the hotfix list XML and takes the Order of the entry
 * marked Source='Yes'. It then walks all entries sorted by Order and, for each entry at or above
 * that Order, builds a class name from the entry's version attributes, then creates the class and
 * calls its Execute method by reflection. Each failure is logged to the global, step and error
 * logs and aborts the installer.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;
using HotFixCommonWorkSpace;

namespace UpdateInstallationSettingsForHotFix
{
    class ExecuteUpdateInstallationSettingsForHotFix
    {
        /// <summary>
        /// Version parts of the installation; they start as null and are filled by the constructor
        /// through getInstallationVersion.
        /// </summary>
        private string MajorNumber;
        private string MinorNumber;
        private string UpdateNumber;
        private string HotFixNumber;

        public ExecuteUpdateInstallationSettingsForHotFix()
        {
            MajorNumber   = null;
            MinorNumber   = null;
            UpdateNumber  = null;
            HotFixNumber  = null;

            // getInstallationVersion fills the four fields through out parameters, and the lines after it copy the
            // same values onto HotFixCommon's static members.
            HotFixCommon.getInstallationVersion(out MajorNumber, out MinorNumber, out UpdateNumber, out HotFixNumber);

            HotFixCommon.MajorNumber  = MajorNumber;
            HotFixCommon.MinorNumber  = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
        }

        public void ExecuteUpdateSettings()
        {
            Assembly asmbly = null;
            Object obj = null;
            Type tp = null;
            XmlDocument xdoc = null;
            XPathNavigator xpDocNav = null;
            XPathNavigator xpCurrNav = null;
            XPathNodeIterator xpNodeIterator = null;
            XPathExpression xpQueryList = null;
            string welbezaUpdatesListFilePath = null;
            string className = null;
            string execMethodName = null;
            int currentVersionOrder = 0;
            int refVersionOrder = 0;

            try
            {
                HotFixCommon.WriteToGlobalLog("**************************Execute Update Installation Settings*****************************");
                HotFixCommon.WriteToGlobalLog("Execution of Update Installation Settings started.");
                HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Execution of HotFix Installation Settings started.");

                // The path comes from HotFixCommon by configuration name; a missing or malformed
                // file makes Load throw, and the outer catch turns that into an abort.
                welbezaUpdatesListFilePath = HotFixCommon.GetMigrationConfigurationFilePath("BRALAVELHotFixesList");
                xdoc = new XmlDocument();
                xdoc.Load(welbezaUpdatesListFilePath);
                xpDocNav = xdoc.CreateNavigator();

                // The entry with Source='Yes' marks the installed hotfix; if several entries
                // match, SelectSingleNode returns the first in document order.
                xpCurrNav = xpDocNav.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix [@Source='Yes']");
                if (xpCurrNav == null)
                {
                    HotFixCommon.WriteToGlobalLog("Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                    HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");

                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null,
                        "Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.", MethodBase.GetCurrentMethod().Name));

                    HotFixCommon.AbortInstaller("Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                }

                // GetAttribute returns an empty string for a missing attribute, so a missing Order
                // and an empty Order both take the abort branch.
                if (!String.IsNullOrEmpty(xpCurrNav.GetAttribute("Order", "")))
                {
                    // Convert.ToInt16 throws FormatException for non-numeric text and
                    // OverflowException outside -32768..32767; the outer catch aborts in both
                    // cases.
                    currentVersionOrder = Convert.ToInt16(xpCurrNav.GetAttribute("Order", ""));
                }
                else
                {
                    HotFixCommon.WriteToGlobalLog("Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                    HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");

                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null,
                        "Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.", MethodBase.GetCurrentMethod().Name));

                    HotFixCommon.AbortInstaller("Unable to obtain Order of Current Node from \"WelbezaUpdatesList.xml\" hence aborting the installer.");
                }

               // slipstreamed upgrade case Full Install to latest HotFix Path
               xpQueryList = xpDocNav.Compile("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix");
               // Sorting as Number puts Order 10 after 9, where a text sort would put it after 1;
               // the case-order argument does not affect numbers.
               xpQueryList.AddSort("@Order",XmlSortOrder.Ascending,XmlCaseOrder.UpperFirst,null,XmlDataType.Number);
               xpNodeIterator = xpDocNav.Select(xpQueryList);
               while (xpNodeIterator.MoveNext())
               {
                    // An entry without Order yields an empty string here, which Convert.ToInt16
                    // rejects, so the outer catch aborts.
                    refVersionOrder = Convert.ToInt16(xpNodeIterator.Current.GetAttribute("Order", ""));

                    // The comparison includes the current entry itself: with current Order 3 and
                    // entries 1 to 5, the steps for 3, 4 and 5 run, in that order.
                    if (currentVersionOrder <= refVersionOrder)
                    {
                       className = getClassName(xpNodeIterator.Current);
                       // Each step class must expose a public method named Execute followed by its
                       // own class name, as the step class in this project does.
                       execMethodName = "Execute" + className;
                       HotFixCommon.WriteToGlobalLog("Update Installation Settings for Class (" + className + ") started.");
                       HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Update Installation Settings for Class (" + className + ") started." + "Execution method name is " + execMethodName);

                       try
                       {
                          asmbly = Assembly.GetCallingAssembly();
                          // Type.GetType with no assembly name searches this assembly and
                          // mscorlib. An unknown name yields null, which makes CreateInstance
                          // throw, and a missing method makes GetMethod return null so the call
                          // fails; both cases land in the catch below.
                          tp = Type.GetType("UpdateInstallationSettingsForHotFix." + className);
                          // Passing false means only a public parameterless constructor is used.
                          obj = Activator.CreateInstance(tp, false);
                          // Exceptions thrown inside the step arrive here wrapped in
                          // TargetInvocationException.
                          obj.GetType().GetMethod(execMethodName).Invoke(obj, null);
                          HotFixCommon.WriteToGlobalLog("Update Installation Settings for Class (" + className + ") completed.");
                       }
                       catch (Exception ex)
                       {
                           HotFixCommon.WriteToGlobalLog("Exception occured while executing method '" + execMethodName + "' from class '" + className + "'. Hence, aborting the installer.");
                           // The error record carries this method's name, while the log messages
                           // name the failing class and method.
                           HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodBase.GetCurrentMethod().Name));
                           HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Exception occured while executing method '" + execMethodName + "' from class '" + className + "'. Hence, aborting the installer.");
                           HotFixCommon.AbortInstaller("Exception occured while executing method '" + execMethodName + "' from class '" + className + "'. Hence, aborting the installer.");
                       } // End try-catch    

                       HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Update Installation Settings HotFix for Class (" + className + ") completed.");
                    }
               }
               HotFixCommon.WriteToGlobalLog("Execution of Update Installation Settings for HotFix completed.");
               HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Execution of Update Installation Settings for HotFix completed.");
            }
            catch (Exception ex)
            {
               // Catches failures outside the step calls, such as loading the XML or parsing an
               // Order.
               HotFixCommon.WriteToGlobalLog("Exception occured while Executing Update Installation Settings for HotFix.Hence, aborting installer.");
               HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodBase.GetCurrentMethod().Name));
               HotFixCommon.AbortInstaller(ex.Message);
            }
        }


        /// <summary>
        /// Builds the step class name from eight version attributes of a list entry; a missing
        /// attribute adds an empty string, so its piece simply drops out of the name.
        /// </summary>
        private string getClassName(XPathNavigator xpTmpNav)
        {
            string className = null;

            // For example, Old attributes 65, _R1, 0, 0 and New attributes 65, _R1, 0, 1 give
            // UpdateInstallationSettings65_R1_U0_HF0_To_65_R1_U0_HF1.
            className = "UpdateInstallationSettings"
                      + xpTmpNav.GetAttribute("OldVersionMajorNumber", "")
                      + xpTmpNav.GetAttribute("OldVersionMinorNumber", "")
                      + "_U"
                      + xpTmpNav.GetAttribute("OldVersionUpdateNumber", "")
                      + "_HF"
                      + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");

            // The _To_ separator joins the old and new halves, each laid out as major, minor, _U
            // plus update, then _HF plus hotfix.
            className = className
                      + "_To_"
                      + xpTmpNav.GetAttribute("NewVersionMajorNumber", "")
                      + xpTmpNav.GetAttribute("NewVersionMinorNumber", "")
                      + "_U"
                      + xpTmpNav.GetAttribute("NewVersionUpdateNumber", "")
                      + "_HF"
                      + xpTmpNav.GetAttribute("NewVersionHotFixNumber", "");

            return className;
        }

    } // Class Ends
}
