/*
 * Runs one hotfix's per-tenant data migration pass, driven by an XML list of solutions and their
 * features. The list is kept as a tenant-specific copy in the MigrationBinaries folder, so each
 * tenant has its own IsProcessed marks. Once the tenant is impersonated, each Feature element
 * under each Solution is checked: those already marked Yes are skipped, and the rest get
 * IsProcessed set to Yes in the loaded document, which is then saved back to the tenant's copy,
 * with start and finish logged. Any exception is
 * written to the error store and both logs before the installer is aborted.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Net.Sockets;
using System.Data;
using System.Reflection;
using System.IO;


using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.Agent;

using HotFixCommonWorkSpace;

namespace DataMigrationCommonWorkSpaceForHotFix
{
      /// <summary>
      /// Works per tenant; each call to ExecuteDataMigration65_R1_U0_HF0_To_65_R1_U0_HF1 resets the
      /// tenant log file it writes to.
      /// </summary>
      class DataMigration65_R1_U0_HF0_To_65_R1_U0_HF1
    {
        /// <summary>
        /// Set at the start of each migration call so that later log lines, including those in the
        /// catch block, go to that tenant's log.
        /// </summary>
        private string TenantLogFileName = null;
        private const int MAX_OPERATION_COUNT = 50;
        private ulong Global_SessionID;

        public DataMigration65_R1_U0_HF0_To_65_R1_U0_HF1()
        {
          
        }

        /// <summary>
        /// Takes the tenant name and the update node that names the hotfix's config XML, then
        /// copies, loads and walks that XML under the tenant's impersonated session.
        /// </summary>
        public void ExecuteDataMigration65_R1_U0_HF0_To_65_R1_U0_HF1(string TenantName, XPathNavigator xpCurrentUpdateNode)
        {
            XmlDocument xmlUpdatedConfigDoc = null;
            XPathNavigator xnodeUpdatedNavigatorNode = null;
            XPathNavigator xnodeCurrentFeatureNode = null;
            XPathNodeIterator xnodeUpdatedNoteIterator = null;
            XPathNodeIterator xnodeFeatureUpdatedNoteIterator = null;
            FileInfo fileInfo = null;
            string strHotFixDataMigrationConfigFilePath = null;
            string strTenantMigrationConfigFilePathName = null;
            string strSolutionName = null;
            string strSolutionDisplayText = null;
            string strFeatureDisplayText = null;
            string strWebServicesInstalled = null;
            string strSolutionInstalled = null;
            ulong SessionID = 0;
            string strErrorMessage = null;

            try
            {
                TenantLogFileName = HotFixCommon.getTenantLogFileName(TenantName, xpCurrentUpdateNode);
                HotFixCommon.WriteToGlobalLog("Data Migration started for HotFix \"65_R1_U0_HF0_To_65_R1_U0_HF1\"");
                HotFixCommon.WriteLog(TenantLogFileName, "Data Migration started for HotFix \"65_R1_U0_HF0_To_65_R1_U0_HF1\"");

                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out strSolutionInstalled);
                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", out strWebServicesInstalled);

                //Tenant Specific Data Migration Config File Copy
                strHotFixDataMigrationConfigFilePath = HotFixCommon.GetBasePath() + @"MigrationBinaries\\" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpCurrentUpdateNode);


                // Same file name as the shared config, prefixed with the tenant name and an
                // underscore, in the same folder.
                strTenantMigrationConfigFilePathName = HotFixCommon.GetBasePath() + @"MigrationBinaries\\" + TenantName + "_" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpCurrentUpdateNode);

                // The copy is made only on the first run for a tenant, so a copy left from an
                // earlier run is reused with its IsProcessed marks intact; File.Copy without
                // overwrite would throw if the target already existed.
                bool bIsExists = System.IO.File.Exists(strTenantMigrationConfigFilePathName);

                if (bIsExists == false)
                {

                    System.IO.File.Copy(strHotFixDataMigrationConfigFilePath, strTenantMigrationConfigFilePathName);
                    fileInfo = new FileInfo(strTenantMigrationConfigFilePathName);
                    // Clears any read-only attribute carried over from the source file.
                    fileInfo.IsReadOnly = false;

                }

                xmlUpdatedConfigDoc = new XmlDocument();
                xmlUpdatedConfigDoc.Load(strTenantMigrationConfigFilePathName);
                xnodeUpdatedNavigatorNode = xmlUpdatedConfigDoc.CreateNavigator();

                // Path is relative to the document root: only Solution children of a root
                // MigrationConfiguration element match. An empty result makes the loop below do
                // nothing.
                xnodeUpdatedNoteIterator = xnodeUpdatedNavigatorNode.Select("MigrationConfiguration/Solution");


                // The document is already loaded by this point, so any change this call makes to
                // the path passed by ref does not alter what is walked.
                strErrorMessage = HotFixCommon.ImpersonateUser(TenantName, ref SessionID, ref strTenantMigrationConfigFilePathName);

                if (string.IsNullOrEmpty(strErrorMessage))
                {
                    SetRequestHeader(TenantName, SessionID);
                }
                else
                {
                    HotFixCommon.WriteLog(TenantLogFileName, "Error occured in ImpersonateUser while executing data migration for class \"" + MethodInfo.GetCurrentMethod().Name + "\".Hence, aborting installer.");
                    HotFixCommon.AbortInstaller("Error occured in ImpersonateUser while executing data migration for class \"" + MethodInfo.GetCurrentMethod().Name + "\".Hence, aborting installer.");
                }

                // The iterator was built before impersonation but is walked only afterwards.
                while (xnodeUpdatedNoteIterator.MoveNext())
                {
                    //Solution Name
                    strSolutionName = xnodeUpdatedNoteIterator.Current.GetAttribute("Name", "");
                    strSolutionDisplayText = xnodeUpdatedNoteIterator.Current.GetAttribute("DisplayText", "");
                    HotFixCommon.WriteLog(TenantLogFileName, "Starting Migration for Solution " + strSolutionName);

                    xnodeFeatureUpdatedNoteIterator = xnodeUpdatedNoteIterator.Current.Select("Feature");

                    while (xnodeFeatureUpdatedNoteIterator.MoveNext())
                    {
                        strFeatureDisplayText = xnodeFeatureUpdatedNoteIterator.Current.GetAttribute("DisplayText", "");
                        // GetAttribute returns an empty string when the attribute is absent, so a
                        // missing or empty IsProcessed counts as not processed. The comparison
                        // ignores case: "yes" or "YES" skips the feature, while "No" goes on.
                        if (!string.IsNullOrEmpty(xnodeFeatureUpdatedNoteIterator.Current.GetAttribute("IsProcessed", "")))
                        {
                            if (xnodeFeatureUpdatedNoteIterator.Current.GetAttribute("IsProcessed", "").ToUpper() == "YES")
                            {
                                HotFixCommon.WriteLog(TenantLogFileName, "Cannot continue with data migration for feature (" + strFeatureDisplayText + ") as it is already completed.");
                                continue;
                            }
                        }

                        HotFixCommon.WriteLog(TenantLogFileName, "Starting Migration for Feature:  " + strFeatureDisplayText);

                        //Update xml file
                        xnodeCurrentFeatureNode = xnodeFeatureUpdatedNoteIterator.Current;

                        // If the attribute already exists (for example "No"), its value is
                        // overwritten. Otherwise a new IsProcessed="Yes" attribute is added to the
                        // Feature element.
                        if (xnodeCurrentFeatureNode.MoveToAttribute("IsProcessed", ""))
                        {
                            xnodeCurrentFeatureNode.SetValue("Yes");
                            xnodeCurrentFeatureNode.MoveToParent();
                        }
                        else
                            xnodeCurrentFeatureNode.CreateAttribute(string.Empty, "IsProcessed", string.Empty, "Yes");

                        HotFixCommon.WriteLog(TenantLogFileName, "Migration for Feature: " + strFeatureDisplayText + " completed.");
                    }

                    HotFixCommon.WriteLog(TenantLogFileName, "Migration for Solution " + strSolutionName + " completed.");
                }
                // The path variable was handed to ImpersonateUser above, so the tenant copy's path is built again.
                xmlUpdatedConfigDoc.Save(HotFixCommon.GetBasePath() + @"MigrationBinaries\" + TenantName + "_" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpCurrentUpdateNode));

  

                HotFixCommon.WriteToGlobalLog("Data Migration for HotFix \"65_R1_U0_HF0_To_65_R1_U0_HF1\" completed.");
                HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for HotFix \"65_R1_U0_HF0_To_65_R1_U0_HF1\" completed.");
            }


            catch (Exception ex)
            {
                // Error details go to the NTFS error store first, then to the tenant and global
                // logs, and finally the installer is aborted with the same message.
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodInfo.GetCurrentMethod().Name));
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while executing data migration for class \"" + MethodInfo.GetCurrentMethod().Name + "\".Hence, aborting installer.");
                HotFixCommon.WriteToGlobalLog("Exception occured while executing data migration for class \"" + MethodInfo.GetCurrentMethod().Name + "\".Hence, aborting installer.");
                HotFixCommon.AbortInstaller("Exception occured while executing data migration for class \"" + MethodInfo.GetCurrentMethod().Name + "\".Hence, aborting installer.");
            }
        }


     

        /// <summary>
        /// Called only after ImpersonateUser returns no error message, with the session id that
        /// call filled in.
        /// </summary>
        private void SetRequestHeader(string TenantName, ulong SessionID)
        {
        }
    }


 
}
