/*
 * Runs the hotfix migration for every tenant. For each tenant, the public entry method loads the
 * tenant's list of version steps from the hotfix list configuration and sorts them by their
 * numeric Order attribute. It first restores backed-up files when a step targets the installed
 * version. Then, for every step from the starting step onward, it merges XML configuration,
 * optionally runs SQL scripts through SMO, and invokes a per-step class found by reflection.
 * Instance fields carry the installed version, the current tenant log name, backup folder names
 * and the set of restored backup paths between these calls, and the entry method sets them before
 * the helpers read them. Progress flags (MigrationCompleted, IsProcessed) are written back into
 * tenant-specific XML files so that a rerun skips finished work.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data;
using System.Data.SqlClient;
using HotFixCommonWorkSpace;
using System.Reflection;
using System.Xml.XPath;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;



namespace DataMigrationCommonWorkSpaceForHotFix
{
    /// <summary>
    /// Keeps per-run state in instance fields, so one instance should drive one run.
    /// RestoredFileList is recreated for each tenant, while the version fields are fixed at
    /// construction.
    /// </summary>
    class ExecuteMigrationUpdatesForHotFix
    {
        /// <summary>
        /// Reads the installed version once through out arguments. It then copies the four parts
        /// into the static HotFixCommon fields, so the shared values match the ones this instance
        /// uses for XPath matching and log file names.
        /// </summary>
        public ExecuteMigrationUpdatesForHotFix()
        {
            HotFixCommon.getInstallationVersion(out MajorNumber, out MinorNumber, out UpdateNumber, out HotFixNumber);
            HotFixCommonWorkSpace.HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommonWorkSpace.HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommonWorkSpace.HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommonWorkSpace.HotFixCommon.HotFixNumber = HotFixNumber;
        }

        /// <summary>
        /// Installed version parts kept as strings. They are compared with the NewVersion*
        /// attributes by XPath string equality, so a value written as "05" in the configuration
        /// would not match "5".
        /// </summary>
        private string MajorNumber = null;
        private string MinorNumber = null;
        private string UpdateNumber = null;
        private string HotFixNumber = null;
        /// <summary>
        /// Set by XMLMigration from the current step node, e.g. "Backup53_U0_HF1_To_54_U0_HF0".
        /// TakeFileBackup inserts it after the tenant folder segment of each backup path.
        /// </summary>
        string XMLMigrationBackupFolder = null;
        /// <summary>
        /// Root folder the NTFS restore reads from. ExecuteNTFSMigration and
        /// CreatedirectoryHierarchy swap this prefix for the base path to turn a backup path into
        /// an installation path, and substitute it for $INSTALLATIONDIR$ in exclude entries.
        /// </summary>
        string NTFSMigrationBackupFolder = null;
        /// <summary>
        /// Every helper writes its messages to this tenant log. The entry method sets it before the
        /// NTFS restore and again for each step, so helpers called later inherit whichever step set
        /// it last.
        /// </summary>
        string TenantLogFileName = null;
        /// <summary>
        /// Reset to true for each file in ExecuteXMLMigration. A duplicate node, a duplicate
        /// attribute or a node exception sets it to false. It only changes the wording of the
        /// per-file completion log line and never stops processing.
        /// </summary>
        Boolean XMLMigrationSuccessfull = true;
        /// <summary>
        /// Keys are backup file paths already restored for the current tenant; the stored value "1"
        /// is never read. The entry method creates a new dictionary per tenant, so an interim step
        /// restores a backup only if no earlier step of that tenant did.
        /// </summary>
        Dictionary<string, string> RestoredFileList = null;

        /// <summary>
        /// This function is used to Execute Updates for Data Migration. Error will be logged in this function. Error logging mechanism for this function will remain same.
        /// </summary>
        public void ExecuteDataMigrationUpdatesForHotFix()
        {
            Assembly UpdateToExecuteAssembly = null;
            object UpdateToExecuteObj = null;
            Type UpdateToExecuteType = null;
            XmlDocument xmldoc = null;
            XPathNavigator xpNav = null;
            XPathNavigator xpTmpNav = null;
            XPathNodeIterator xpNodeIterTenantMigrations = null;
            XPathExpression expr = null;
            string Path = null;
            string MethodName = null;
            string ClassName = null;
            string TenantSectionXML = null;
            string[] str_Tenants = null;
            // Starts as true and is reset for each step. It only turns false when
            // DatabaseMigration returns false, which then blocks the reflection call for that
            // step.
            bool IsScriptExecuted = true;
            // Order of the step marked Source='Yes', the starting point for this tenant. Steps
            // with a lower Order are skipped entirely.
            int order = 0;
            int ExecutedOrder = 0;
            try
            {
                HotFixCommon.WriteToGlobalLog("**************************Execute Data Migration Utilities*****************************");
                HotFixCommon.WriteToGlobalLog("Execution of Data Migration Utilities started.");

                // Tenants come back through an out parameter. A null or empty array skips all
                // migration and only writes a log line.
                HotFixCommon.GetTenantList(out str_Tenants);
                if (str_Tenants != null && str_Tenants.Length > 0)
                {
                    foreach (string tmpTentant in str_Tenants)
                    {
                        // Create Empty Dictionary
                        RestoredFileList = new Dictionary<string, string>();

                        #region Get BRALAVELHotFixesList.xml node
                        // Loading configuration file for Hotfix.
                        Path = HotFixCommon.GetMigrationConfigurationFilePath("BRALAVELHotFixesList");
                        // A fresh document is loaded for each tenant. Flags saved while handling
                        // the previous tenant are therefore read from disk rather than carried in
                        // memory.
                        xmldoc = new XmlDocument();
                        xmldoc.Load(Path);
                        xpNav = xmldoc.CreateNavigator();

                        // Check if TenantName node exists or not
                        if (xpNav.SelectSingleNode("WelbezaHotFixList/" + tmpTentant + "_WelbezaHotFixes") == null)
                        {
                            //There are no migrations defined for the TenantName
                            TenantSectionXML = "<" + tmpTentant + "_" + xpNav.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes").Name + ">";
                            // When the tenant has no section of its own yet, a new element is
                            // built by wrapping the template section's inner XML in an element
                            // named with the tenant, an underscore and the template element's
                            // name. For tenant T1 the element name is therefore "T1_" followed by
                            // the template name.
                            TenantSectionXML = TenantSectionXML + xpNav.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes").InnerXml;
                            TenantSectionXML = TenantSectionXML + "</" + tmpTentant + "_" + xpNav.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes").Name + ">";
                            // Replacing the root's InnerXml reparses all of its children and
                            // appends the new tenant section. The file is saved at once, so the
                            // section exists on later runs and the navigator, which reads the live
                            // document, finds it on the selects below.
                            xmldoc.DocumentElement.InnerXml = xmldoc.DocumentElement.InnerXml + TenantSectionXML;
                            xmldoc.Save(Path);
                        }
                        //Initialize navigator for Tenant
                        xpTmpNav = xpNav.SelectSingleNode("WelbezaHotFixList/" + tmpTentant + "_WelbezaHotFixes/WelbezaHotFix [@Source='Yes']");
                        // The step with Source='Yes' is the starting point. When no such step
                        // exists, the run logs the problem, writes an error and calls
                        // AbortInstaller.
                        if (xpTmpNav == null)
                        {
                            HotFixCommon.WriteToGlobalLog("Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.",System.Reflection.MethodBase.GetCurrentMethod().Name));
                            HotFixCommon.AbortInstaller("Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                        }
                        if (!string.IsNullOrEmpty(xpTmpNav.GetAttribute("Order", "")))
                        {
                            // Convert.ToInt16 throws on non-numeric text or on values outside
                            // −32768..32767. Either case reaches the outer catch, which aborts the
                            // installer.
                            order = Convert.ToInt16(xpTmpNav.GetAttribute("Order", ""));
                        }
                        else
                        {
                            HotFixCommon.WriteToGlobalLog("Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.",System.Reflection.MethodBase.GetCurrentMethod().Name));
                            HotFixCommon.AbortInstaller("Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                        }

                        // Get all the node of NTFSMigration. This change is made to solve the issue whether MigrationCompleted attribute should be made YES or not.
                        expr = xpNav.Compile("WelbezaHotFixList/" + tmpTentant + "_WelbezaHotFixes/WelbezaHotFix");
                        // Sorting with XmlDataType.Number orders "10" after "9", so steps run in
                        // numeric Order even when the file lists them in another sequence.
                        expr.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number);

                        // Execute NTFS Migration only for the last migration.
                        if (xpNav.SelectSingleNode("WelbezaHotFixList/" + tmpTentant + "_WelbezaHotFixes/WelbezaHotFix [@NewVersionMajorNumber='" + MajorNumber + "'] [@NewVersionMinorNumber='" + MinorNumber + "'] [@NewVersionUpdateNumber='" + UpdateNumber + "'] [@NewVersionHotFixNumber='" + HotFixNumber + "']") != null)
                        {
                            // The NTFS restore runs once per tenant, before any step, and only
                            // when some step's NewVersion attributes equal the installed version.
                            // Its log name is built from the starting step's old version and the
                            // installed version.
                            TenantLogFileName = GetNTFSRestorationLogFileName(tmpTentant, xpTmpNav);
                            NTFSMigration(xpNav.SelectSingleNode("WelbezaHotFixList/" + tmpTentant + "_WelbezaHotFixes/WelbezaHotFix [@NewVersionMajorNumber='" + MajorNumber + "'] [@NewVersionMinorNumber='" + MinorNumber + "'] [@NewVersionUpdateNumber='" + UpdateNumber + "'] [@NewVersionHotFixNumber='" + HotFixNumber + "']"), tmpTentant);
                        }
                        #endregion

                        // The compiled expression carries the numeric sort, so the iterator yields
                        // steps in ascending Order.
                        xpNodeIterTenantMigrations = xpNav.Select(expr);
                        while (xpNodeIterTenantMigrations.MoveNext())
                        {
                            IsScriptExecuted = true;
                            // The Order of each step is read again here. For example, with the
                            // start at Order 3, steps 1 and 2 fail the test below, while steps 3,
                            // 4 and 5 are processed.
                            ExecutedOrder = Convert.ToInt16(xpNodeIterTenantMigrations.Current.GetAttribute("Order", ""));
                            if (order <= ExecutedOrder)
                            {
                                // Each step gets its own tenant log, and all helpers called below
                                // write to it through the field.
                                TenantLogFileName = HotFixCommon.getTenantLogFileName(tmpTentant,xpNodeIterTenantMigrations.Current);

                                // If the node is already executed then continue with the next migration.
                                if (!string.IsNullOrEmpty(xpNodeIterTenantMigrations.Current.GetAttribute("MigrationCompleted", "")) && xpNodeIterTenantMigrations.Current.GetAttribute("MigrationCompleted", "").ToUpper() == "YES")
                                {
                                    // MigrationCompleted is compared case-insensitively with
                                    // "YES". A completed step skips XML merging, scripts and the
                                    // class call, and nothing is logged to the tenant log beyond
                                    // this message.
                                    HotFixCommon.WriteToGlobalLog(getClassName(xpNodeIterTenantMigrations.Current) + " already completed for Tenant (" + tmpTentant + ").Hence, continuing with next Migration.");
                                    HotFixCommon.WriteLog(TenantLogFileName, (getClassName(xpNodeIterTenantMigrations.Current) + " already completed for Tenant (" + tmpTentant + ").Hence, continuing with next Migration."));
                                    continue;
                                }

                                HotFixCommon.WriteToGlobalLog("Data Migration for Tenant (" + tmpTentant + ") started.");
                                HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for Tenant (" + tmpTentant + ") started.");

                                #region Perform XML Migration

                                // Only the starting step passes true. In that mode every listed
                                // file is restored from backup and no new backup is taken. Later
                                // steps restore only files not yet restored for this tenant and
                                // back up each file before editing it.
                                if (order == ExecutedOrder)
                                {
                                    XMLMigration(true, xpNodeIterTenantMigrations.Current, tmpTentant);
                                }
                                else //Backup not Required 
                                {
                                    XMLMigration(false, xpNodeIterTenantMigrations.Current, tmpTentant);
                                }

                                #endregion

                                #region Database Migration Scripts

                                // Take a string.Empty check on DBScriptsExecutionMode attribute and check whether its value is "Automatic"
                                if (!string.IsNullOrEmpty(xpNodeIterTenantMigrations.Current.GetAttribute("DBScriptsExecutionMode", "")))
                                {
                                    // The mode is compared case-insensitively with "AUTOMATIC".
                                    // For any other value, or a missing attribute, scripts are
                                    // skipped but IsScriptExecuted stays true, so the step's data
                                    // migration class still runs.
                                    if (xpNodeIterTenantMigrations.Current.GetAttribute("DBScriptsExecutionMode", "").ToUpper() == "AUTOMATIC")
                                    {
                                        // Execute Script
                                        IsScriptExecuted = DatabaseMigration(xpNodeIterTenantMigrations.Current, tmpTentant);
                                    }
                                    else
                                    {
                                        HotFixCommon.WriteToGlobalLog("Database scripte were not executed for Tenant (" + tmpTentant + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpNodeIterTenantMigrations.Current));
                                        HotFixCommon.WriteLog(TenantLogFileName, "Database scripte were not executed for Tenant (" + tmpTentant + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpNodeIterTenantMigrations.Current));
                                    }
                                }
                                else
                                {
                                    HotFixCommon.WriteToGlobalLog("Database scripte were not executed for Tenant (" + tmpTentant + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpNodeIterTenantMigrations.Current));
                                    HotFixCommon.WriteLog(TenantLogFileName, "Database scripte were not executed for Tenant (" + tmpTentant + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpNodeIterTenantMigrations.Current));
                                }
                                #endregion

                                #region Execution of Data Migration
                                // Reached with false only after DatabaseMigration reported a
                                // failure. In that case the step is not marked completed, so a
                                // rerun repeats it.
                                if (IsScriptExecuted)
                                {
                                    // Called before every step's class is invoked. It is called
                                    // once more after all tenants are done.
                                    HotFixCommon.ResetIISOnLocalMachine();
                                    // The class name is derived from the step's version
                                    // attributes. For old 5.3 U0 HF1 and new 5.4 U0 HF0 the name
                                    // is "DataMigration53_U0_HF1_To_54_U0_HF0", and the method
                                    // invoked is "Execute" followed by that name.
                                    ClassName = getClassName(xpNodeIterTenantMigrations.Current);
                                    MethodName = "Execute" + ClassName;
                                    HotFixCommon.WriteToGlobalLog("Data Migration started for class " + ClassName);
                                    try
                                    {
                                        UpdateToExecuteAssembly = System.Reflection.Assembly.GetCallingAssembly();
                                        // Type.GetType with a namespace-qualified name and no
                                        // assembly name searches only the executing assembly and
                                        // mscorlib. An unknown class yields null, and
                                        // CreateInstance then throws into the catch below.
                                        UpdateToExecuteType = System.Type.GetType("DataMigrationCommonWorkSpaceForHotFix." + ClassName);
                                        // The false argument limits creation to a public
                                        // parameterless constructor.
                                        UpdateToExecuteObj = Activator.CreateInstance(UpdateToExecuteType, false);

                                        // GetMethod finds only a public method with this exact
                                        // name. When none exists, Invoke on null throws. The step
                                        // method receives the tenant name and the step node, and
                                        // any exception it throws arrives wrapped in
                                        // TargetInvocationException.
                                        MethodInfo Update = UpdateToExecuteObj.GetType().GetMethod(MethodName);
                                        Update.Invoke(UpdateToExecuteObj, new object[] { tmpTentant, xpNodeIterTenantMigrations.Current });
                                        HotFixCommon.WriteToGlobalLog("Data Migration completed for class " + ClassName);
                                        
                                    }
                                    catch (Exception GenEx)
                                    {
                                        // Any failure while finding or running the step class logs
                                        // the problem and calls AbortInstaller.
                                        HotFixCommon.WriteToGlobalLog("Exception occured while executing method '" + MethodName + "' from class '" + ClassName + "'. Hence, aborting the installer.");
                                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                                        HotFixCommon.AbortInstaller("Exception occured while executing method '" + MethodName + "' from class '" + ClassName + "'. Hence, aborting the installer.");
                                    }
                                    // Add Attribute "MigrationCompleted"
                                    if (string.IsNullOrEmpty(xpNodeIterTenantMigrations.Current.GetAttribute("MigrationCompleted", "")))
                                        xpNodeIterTenantMigrations.Current.CreateAttribute("", "MigrationCompleted", "", "Yes");
                                    else
                                    {
                                        // An existing MigrationCompleted value is overwritten with
                                        // "Yes". Moving back to the parent keeps the iterator's
                                        // current navigator on the step element.
                                        if (xpNodeIterTenantMigrations.Current.MoveToAttribute("MigrationCompleted", ""))
                                        {
                                            xpNodeIterTenantMigrations.Current.SetValue("Yes");
                                            xpNodeIterTenantMigrations.Current.MoveToParent();
                                        }
                                    }
                                    // Saving after each step means a failure in a later step
                                    // leaves the earlier steps marked completed on disk. The
                                    // navigator edits go into xmldoc because the navigator was
                                    // created from it.
                                    xmldoc.Save(Path);
                                }
                                else// if script was not executed then log to
                                {
                                    // When scripts failed, the step's class is skipped and the
                                    // step is left without a completion flag. The following steps
                                    // of the same tenant still run.
                                    HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for Tenant (" + tmpTentant + ") was not executed as error occured in Database Script Migration.");
                                    HotFixCommon.WriteToGlobalLog("Data Migration for Tenant (" + tmpTentant + ") was not executed as error occured in Database Script Migration.");
                                }
                                HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for Tenant (" + tmpTentant + ") completed.");
                                HotFixCommon.WriteToGlobalLog("Data Migration for Tenant (" + tmpTentant + ") completed.");
                                #endregion
                            }
                        }
                    }
                    // Called once after every tenant has been processed.
                    HotFixCommon.ResetIISOnLocalMachine();
                }
                else
                {
                    HotFixCommon.WriteToGlobalLog("Data Migration was not executed as no Tenant is created for current installation.");
                }

                HotFixCommon.WriteToGlobalLog("Execution of Data Migration Utilities completed.");
            }
            catch (Exception GenEx)
            {
                // Any exception not handled inside the loop, including XML load failures or a bad
                // Order value, ends the whole run through AbortInstaller.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing Updates for Data Migration.Hence, aborting installer.");
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.AbortInstaller(GenEx.Message);
            }
        }

        /// <summary>
        /// When UpdateNumber is "0", the name joins tenant, old version and installed version. For
        /// tenant T1, old 5.3 U0 HF1 and installed 5.4 U0 HF2 it gives
        /// "T1_53_U0_HF1_To_54_U0_HF2_NTFSRestorationLog", to which WriteLog adds ".txt". Otherwise only
        /// the installed version parts are used.
        /// </summary>
        private string GetNTFSRestorationLogFileName(string TenantName, XPathNavigator xpTmpNav)
        {
            string TenantLogFileName = null;
            if (UpdateNumber == "0") // Hotfix Installation
            {
                TenantLogFileName = TenantName + "_" + xpTmpNav.GetAttribute("OldVersionMajorNumber", "") + xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "") + "_To_" + MajorNumber + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + "_NTFSRestorationLog";
            }
            else // Market Release Instatllation
            {
                TenantLogFileName = TenantName + "_" + MajorNumber + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + "_NTFSRestorationLog";
            }
            return TenantLogFileName;
        }
        #region NTFS Migration

        /// <summary>
        /// This function is used to migrate files to NTFS.
        /// </summary>
        /// <param name="xpNavCurrentNode"> It contains the current migration node.</param>
        /// <param name="TenantName"> It contains the Tenant name</param>
        public void NTFSMigration(XPathNavigator xpNavCurrentNode, string TenantName)
        {
            XmlDocument NTFSMigrationXMLDoc = null;
            XPathNavigator NTFSNav = null;
            FileInfo file = null;
            string SolutionInstalled = null;
            string WebServicesInstalled = null;
            string ConfigXML = null;
            string ConfigXMLBackup = null;
            try
            {
                HotFixCommon.WriteLog(TenantLogFileName, "NTFS Migration for Tenant (" + TenantName + ") started.");
                // Both registry values are compared with "1" below. A component whose value is
                // anything else, or missing, is skipped without a log line.
                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out SolutionInstalled);
                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", out WebServicesInstalled);

                // Gets the backup root from CreateBackupFolderPath. The helpers substitute this
                // value for $INSTALLATIONDIR$ when building source paths.
                NTFSMigrationBackupFolder = getNTFSMigrationBackupFolderName(xpNavCurrentNode);

                // Get the configuration file path from the config folder and write it on MigrationFile location
                ConfigXML = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + HotFixCommon.getNTFSMigrationConfigXMLName(xpNavCurrentNode);
                // A tenant-prefixed copy of the NTFS configuration holds this tenant's IsProcessed
                // flags, so tenants do not share progress and the original file stays unchanged.
                ConfigXMLBackup = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + TenantName + "_" + HotFixCommon.getNTFSMigrationConfigXMLName(xpNavCurrentNode);

                if (!File.Exists(ConfigXMLBackup))
                {
                    // The copy is made only on the first run for the tenant. Later runs reuse it
                    // with the flags already set. The read-only flag is cleared so that the saves
                    // below can overwrite it.
                    File.Copy(ConfigXML, ConfigXMLBackup);
                    file = new FileInfo(ConfigXMLBackup);
                    file.IsReadOnly = false;
                }

                NTFSMigrationXMLDoc = new XmlDocument();
                NTFSMigrationXMLDoc.Load(ConfigXMLBackup);

                // The web services component is processed before the solution component, and both
                // run when both flags are "1". They share one document, so the second save also
                // keeps the first component's flags.
                if (WebServicesInstalled == "1")
                {
                    NTFSNav = NTFSMigrationXMLDoc.CreateNavigator().SelectSingleNode("NTFSConfiguration/Component [@Name='Assetlink WebServices']");
                    if (NTFSNav != null)
                    {
                        // Call the function to migrate files
                        ExecuteNTFSMigration(TenantName, NTFSNav);
                        // Saving right after each component keeps its IsProcessed flags even if
                        // the next component throws.
                        NTFSMigrationXMLDoc.Save(ConfigXMLBackup);
                    }
                    else
                    {
                        HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"NTFSConfiguration/Component [@Name='Assetlink WebServices']\" from " + ConfigXMLBackup);
                        HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"NTFSConfiguration/Component [@Name='Assetlink WebServices']\" from " + ConfigXMLBackup);
                        HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"NTFSConfiguration/Component [@Name='Assetlink WebServices']\" from " + ConfigXMLBackup, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                    }
                }

                if (SolutionInstalled == "1")
                {
                    NTFSNav = NTFSMigrationXMLDoc.CreateNavigator().SelectSingleNode("NTFSConfiguration/Component [@Name='Assetlink Solution']");
                    if (NTFSNav != null)
                    {
                        // Call the function to migrate files
                        ExecuteNTFSMigration(TenantName, NTFSNav);
                        NTFSMigrationXMLDoc.Save(ConfigXMLBackup);
                    }
                    else
                    {
                        HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink Solution']\" from " + ConfigXMLBackup);
                        HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink Solution']\" from " + ConfigXMLBackup);
                        HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink Solution']\" from " + ConfigXMLBackup, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                    }
                }
                HotFixCommon.WriteLog(TenantLogFileName, "NTFS Migration for Tenant (" + TenantName + ") completed.");
            }
            catch (Exception GenEx)
            {
                // Errors are logged but not rethrown, so the entry method goes on to the XML
                // migration steps even after a failed restore.
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while executing NTFS Migration for Tenant (" + TenantName + "). Exception -> " + GenEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteToGlobalLog("Exception occured while executing NTFS Migration for Tenant (" + TenantName + "). Exception -> " + GenEx.Message);
                HotFixCommon.DumpDataMigrationError("Exception occured while executing NTFS Migration for Tenant " + TenantName + ".Exception -> " + GenEx.Message, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
            }
        }

        /// <summary>
        /// Ignores the step attributes and returns CreateBackupFolderPath with a trailing separator,
        /// as the XML migration joins it. NTFSMigration stores the result in NTFSMigrationBackupFolder.
        /// </summary>
        private string getNTFSMigrationBackupFolderName(XPathNavigator xpNavCurr)
        {
            string filename = null;
            filename = HotFixCommon.CreateBackupFolderPath() + @"\";
            return filename;
        }

        /// <summary>
        /// This function is used to migrate data to NTFS.
        /// </summary>
        /// <param name="str_TenantName">It contains the Tenant name for which it is executing.</param>
        /// <param name="xpNav_Component">It contains the component node to be executed.</param>
        private void ExecuteNTFSMigration(string str_TenantName, XPathNavigator xpNav_Component)
        {
            XPathNodeIterator xpNav_Solutions = null;
            XPathNodeIterator xpnav_Files = null;
            XPathNodeIterator xpnav_Exclude = null;
            FileInfo file = null;
            string Destination = null;
            string fileName = null;
            string FilePath = null;
            string OnSharedDrive = null;
            string FileType = null;
            string SolutionName = null;
            string IsNameRegularExpression = null;
            string ExcludeFiles = null;
            string strTmp = null;
            string[] DirectoryList = null;
            try
            {
                // Each Solution element holds a FileList. Every File entry is handled in its own
                // try, so one bad entry does not stop the rest.
                xpNav_Solutions = xpNav_Component.Select("Solution");
                while (xpNav_Solutions.MoveNext())
                {
                    SolutionName = xpNav_Solutions.Current.GetAttribute("Name", "");
                    // Enumerating through all the files of the particular solution
                    xpnav_Files = xpNav_Solutions.Current.Select("FileList/File");

                    while (xpnav_Files.MoveNext())
                    {
                        try
                        {
                            // If file is already processed then move to next file.
                            if (!string.IsNullOrEmpty(xpnav_Files.Current.GetAttribute("IsProcessed", "")) && xpnav_Files.Current.GetAttribute("IsProcessed", "").ToString() == "YES")
                                continue;

                            // Retrieving Values from XML
                            fileName = xpnav_Files.Current.GetAttribute("Name", "");
                            // The Path attribute names a folder here, with placeholder tokens. The
                            // Name attribute is either an exact name or a search pattern,
                            // depending on IsNameRegularExpression.
                            FilePath = xpnav_Files.Current.GetAttribute("Path", "");
                            OnSharedDrive = xpnav_Files.Current.GetAttribute("OnSharedFolder", "");
                            FileType = xpnav_Files.Current.GetAttribute("Type", "");
                            IsNameRegularExpression = xpnav_Files.Current.GetAttribute("IsNameRegularExpression", "");

                            // Get all the exclude files
                            xpnav_Exclude = xpnav_Files.Current.Select("ExcludeList/ExcludeFile");

                            // The same template yields both ends of the copy. For Path
                            // "$INSTALLATIONDIR$Web\$TENANTFOLDER$", base "B\", backup root "K\"
                            // and tenant T1, the destination is "B\Web\T1" and the source is
                            // "K\Web\T1".
                            Destination = FilePath;
                            Destination = Destination.Replace("$INSTALLATIONDIR$", HotFixCommon.GetBasePath());
                            Destination = Destination.Replace("$TENANTFOLDER$", str_TenantName);

                            FilePath = FilePath.Replace("$INSTALLATIONDIR$", NTFSMigrationBackupFolder);
                            FilePath = FilePath.Replace("$TENANTFOLDER$", str_TenantName);
                            // A missing source folder skips the entry without setting IsProcessed,
                            // so a rerun checks it again.
                            if (!Directory.Exists(FilePath))
                            {
                                HotFixCommon.WriteLog(TenantLogFileName, "File '" + fileName + "' was not processed as path " + FilePath + " does not exists.");
                                continue;
                            }

                            // Only "FILE" and "FOLDER" (any case) copy anything. Any other Type
                            // falls through and the entry is still marked processed.
                            switch (FileType.ToUpper())
                            {
                                case "FILE":
                                    // Fetch File or Files
                                    if (!System.IO.File.Exists(FilePath + "\\" + fileName))
                                    {
                                        // An exact name whose file is absent is skipped only when
                                        // the flag reads "NO". With an empty flag, the direct copy
                                        // further down is attempted and its exception is logged by
                                        // the per-file catch.
                                        if (IsNameRegularExpression.ToUpper() == "NO")
                                        {
                                            HotFixCommon.WriteLog(TenantLogFileName, "File '" + fileName + "' was not processed as path " + FilePath + " does not exists.");
                                            continue;
                                        }
                                    }

                                    // Despite the attribute name, the value is passed to
                                    // Directory.GetFiles as a search pattern with * and ?
                                    // wildcards, not as a regular expression. Only the top folder
                                    // is searched.
                                    if (IsNameRegularExpression.ToUpper() == "YES")
                                    {
                                        DirectoryList = System.IO.Directory.GetFiles(FilePath, fileName);
                                        ExcludeFiles = "";
                                        // Get the exclude file and constrict the string.
                                        while (xpnav_Exclude.MoveNext())
                                        {
                                            // Each excluded entry is wrapped in "$AL$" markers.
                                            // For entries a.config and b.xml the string becomes
                                            // "$AL$a.config$AL$$AL$b.xml$AL$". The Contains test
                                            // below is a substring test, so any file name that
                                            // appears inside this string is skipped.
                                            ExcludeFiles = ExcludeFiles + "$AL$" + xpnav_Exclude.Current.Value + "$AL$";
                                        }

                                        // Copy file
                                        for (int i = 0; i < DirectoryList.Length; i++)
                                        {
                                            // Check whether the current file name is in the Excluded list
                                            FilePath = DirectoryList[i];
                                            // Replacing the backup root with the base path turns,
                                            // e.g., "K\Web\T1\x.dll" into "B\Web\T1\x.dll".
                                            FilePath = FilePath.Replace(NTFSMigrationBackupFolder, HotFixCommon.GetBasePath());

                                            // The part after the last backslash is the bare file
                                            // name, which is what gets checked against the exclude
                                            // string.
                                            strTmp = DirectoryList[i].Substring(DirectoryList[i].LastIndexOf('\\') + 1);

                                            if (!(ExcludeFiles.Contains(strTmp)))
                                            {
                                                // File.Copy with overwrite fails on a read-only
                                                // destination, so the attribute is cleared first.
                                                if (File.Exists(FilePath))
                                                {
                                                    file = new FileInfo(FilePath);
                                                    file.IsReadOnly = false;
                                                }
                                                File.Copy(DirectoryList[i], FilePath, true);
                                                HotFixCommon.WriteLog(TenantLogFileName, "File " + DirectoryList[i] + " is restored successfully at " + FilePath);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In this branch the paths are joined with "/", which
                                        // Windows file APIs accept alongside "\".
                                        if (File.Exists(Destination + "/" + fileName))
                                        {
                                            file = new FileInfo(Destination + "/" + fileName);
                                            file.IsReadOnly = false;
                                        }
                                        File.Copy(FilePath + "/" + fileName, Destination + "/" + fileName, true);
                                        HotFixCommon.WriteLog(TenantLogFileName, "File " + FilePath + "/" + fileName + " is restored successfully at " + Destination + "/" + fileName);
                                    }
                                    break;
                                case "FOLDER":
                                    if (IsNameRegularExpression.ToUpper() == "YES")
                                    {
                                        // With the flag "YES", matching folders are searched at
                                        // every depth. Otherwise only direct children of the
                                        // source folder are matched. Each match is copied
                                        // recursively by CreatedirectoryHierarchy.
                                        DirectoryList = Directory.GetDirectories(FilePath, fileName, System.IO.SearchOption.AllDirectories);
                                    }
                                    else
                                    {
                                        DirectoryList = Directory.GetDirectories(FilePath, fileName);
                                    }
                                    for (int i = 0; i < DirectoryList.Length; i++)
                                    {
                                        // Call the function to copy files
                                        CreatedirectoryHierarchy(DirectoryList[i], OnSharedDrive, xpnav_Files.Current, str_TenantName);
                                    }
                                    break;
                            }
                            // At the End Set the Attribute IsProcessed in xml to be yes
                            if (xpnav_Files.Current.MoveToAttribute("IsProcessed", ""))
                            {
                                // The flag lands in the tenant configuration document, which
                                // NTFSMigration saves after the whole component has been
                                // processed.
                                xpnav_Files.Current.SetValue("YES");
                                xpnav_Files.Current.MoveToParent();
                            }
                            else
                                xpnav_Files.Current.CreateAttribute("", "IsProcessed", "", "YES");
                        }
                        catch (Exception GenEx)
                        {
                            // An entry that throws is logged and left unmarked, and processing
                            // moves on to the next file.
                            HotFixCommon.DumpDataMigrationError("Exception occured while processing File " + fileName + Environment.NewLine + "Exception -> " + GenEx.Message, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                            HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing File " + fileName + Environment.NewLine + "Exception -> " + GenEx.Message);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                        }
                    }
                }
            }
            catch (Exception objEx)
            {
                // Reached only when selecting solutions or files fails. The error is logged and
                // the remaining solutions of this component are skipped.
                HotFixCommon.DumpDataMigrationError("Exception occured while processing Solution " + SolutionName + Environment.NewLine + "Exception -> " + objEx.Message, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing Solution " + SolutionName + Environment.NewLine + "Exception -> " + objEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(objEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// This function is used to create the directory hierarchy.
        /// </summary>
        /// <param name="DirectoryName">It contains the name of the directory.</param>
        /// <param name="OnSharedDrive">It contains the value whether the shared drive exists or not.</param>
        /// <param name="xpnavFile">It contains the node values for the particular file in the configuration files.</param>
        /// <param name="str_TenantName">It contains the Tenant name.</param>
        private void CreatedirectoryHierarchy(string DirectoryName, string OnSharedDrive, XPathNavigator xpnavFile, string str_TenantName)
        {
            XPathNodeIterator xpnavExclude = null;
            FileInfo file = null;
            string[] DirectoryList = null;
            string[] FileList = null;
            string TargetDirectoryName = null;
            string TargetFileName = null;
            string strTemp = null;
            bool IsExcludeSubFolder = false;

            try
            {
                // Recurses depth first: it handles every non-excluded subfolder first, then
                // creates the matching target folder, then copies the top-level files of this
                // folder.
                DirectoryList = Directory.GetDirectories(DirectoryName, "*", System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < DirectoryList.Length; i++)
                {
                    IsExcludeSubFolder = false;
                    #region Set Exlclude List
                    // Get the exclude file and constrict the string.
                    xpnavExclude = xpnavFile.Select("ExcludeList/ExcludeFile");
                    // Exclude entries and the subfolder are normalised to backslashes before
                    // comparison, so both sides use the same separator.
                    string SubDirectoryName = DirectoryList[i].Replace("/", @"\");
                    while (xpnavExclude.MoveNext())
                    {
                        // SetValue writes the substituted text into the ExcludeFile node itself.
                        // The tokens are therefore replaced permanently in the tenant
                        // configuration copy, which NTFSMigration saves, and later passes find no
                        // tokens left.
                        xpnavExclude.Current.SetValue(xpnavExclude.Current.Value.Replace("$INSTALLATIONDIR$", NTFSMigrationBackupFolder));
                        xpnavExclude.Current.SetValue(xpnavExclude.Current.Value.Replace("$TENANTFOLDER$", str_TenantName));
                        strTemp = xpnavExclude.Current.Value;
                        strTemp = strTemp.Replace("/", "\\");
                        // An entry equal to the subfolder, or one that contains that subfolder
                        // path as a substring, marks it as excluded and ends the scan.
                        if (strTemp == SubDirectoryName)
                        {
                            IsExcludeSubFolder = true;
                            break;
                        }
                        else
                        {
                            if (strTemp.Contains(SubDirectoryName))
                            {
                                IsExcludeSubFolder = true;
                                break;
                            }
                        }
                    }
                    #endregion
                    if (!IsExcludeSubFolder)
                        CreatedirectoryHierarchy(DirectoryList[i], OnSharedDrive, xpnavFile, str_TenantName);
                }
                // Maps the backup folder to its installation counterpart by swapping the backup
                // root prefix for the base path.
                TargetDirectoryName = DirectoryName.Replace(NTFSMigrationBackupFolder, HotFixCommon.GetBasePath());
                if (!IsExcludeSubFolder)
                {
                    // The target folder is created only when it is missing.
                    // Directory.CreateDirectory also creates any missing parent folders.
                    if (!Directory.Exists(TargetDirectoryName))
                        Directory.CreateDirectory(TargetDirectoryName);
                }

                FileList = System.IO.Directory.GetFiles(DirectoryName, "*", System.IO.SearchOption.TopDirectoryOnly);
                HotFixCommon.WriteLog(TenantLogFileName, "Starting file copy from folder " + DirectoryName);
                for (int j = 0; j < FileList.Length; j++)
                {
                    try
                    {
                        TargetFileName = FileList[j];
                        // Each file's target path is derived with the same prefix swap used for
                        // folders.
                        TargetFileName = TargetFileName.Replace(NTFSMigrationBackupFolder, HotFixCommon.GetBasePath());
                        #region Set Exlclude List
                        // Get the exclude file and constrict the string.
                        IsExcludeSubFolder = false;
                        xpnavExclude = xpnavFile.Select("ExcludeList/ExcludeFile");
                        while (xpnavExclude.MoveNext())
                        {
                            xpnavExclude.Current.SetValue(xpnavExclude.Current.Value.Replace("$INSTALLATIONDIR$", NTFSMigrationBackupFolder));
                            xpnavExclude.Current.SetValue(xpnavExclude.Current.Value.Replace("$TENANTFOLDER$", str_TenantName));
                            strTemp = xpnavExclude.Current.Value;
                            strTemp = strTemp.Replace("/", "\\");
                            FileList[j] = FileList[j].Replace("/", "\\");
                            // A file is skipped when an exclude entry equals its full path or
                            // contains it, after both sides are converted to backslashes.
                            if (strTemp == FileList[j])
                            {
                                IsExcludeSubFolder = true;
                                break;
                            }
                            else
                            {
                                if (strTemp.Contains(FileList[j]))
                                {
                                    IsExcludeSubFolder = true;
                                    break;
                                }
                            }
                        }
                        #endregion

                        if (!IsExcludeSubFolder)
                        {
                            // The read-only flag is cleared before the overwrite, because
                            // File.Copy cannot replace a read-only file.
                            if (System.IO.File.Exists(TargetFileName))
                            {
                                file = new FileInfo(TargetFileName);
                                file.IsReadOnly = false;
                            }
                            System.IO.File.Copy(FileList[j], TargetFileName, true);
                            HotFixCommon.WriteLog(TenantLogFileName, "File " + FileList[j] + " copied successfully at " + TargetFileName);
                        }
                        else
                            HotFixCommon.WriteLog(TenantLogFileName, "File " + FileList[j] + " was not copied as it is present in exclude file list.");
                    }
                    catch (Exception GenEx)
                    {
                        // A copy failure is logged for that file only, and the loop continues with
                        // the next file.
                        HotFixCommon.WriteLog(TenantLogFileName, "Unable to copy file " + FileList[j] + " to " + TargetFileName + " as following exception occured. Exception -> " + GenEx.Message);
                        HotFixCommon.DumpDataMigrationError("Unable to copy file " + FileList[j] + " to " + TargetFileName + " as following exception occured. Exception -> " + GenEx.Message, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                    }
                }
                HotFixCommon.WriteLog(TenantLogFileName, "Files copied successfully from folder " + DirectoryName);
            }
            catch (Exception GenEx)
            {
                // Reached when a folder cannot be listed. The error is logged and the caller
                // continues with its next folder.
                HotFixCommon.DumpDataMigrationError("Exception occured while processing NTFS Migration for Tenant (" + str_TenantName + ") for Directory (" + DirectoryName + ")." + Environment.NewLine + "Exception -> " + GenEx.Message, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing NTFS Migration for Tenant (" + str_TenantName + ") for Directory (" + DirectoryName + ")." + Environment.NewLine + "Exception -> " + GenEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        #endregion

        #region Data Migration

        /// <summary>
        /// This function is used to fetch class name for the current migration.
        /// </summary>
        /// <param name="xpTmpNav">It contains current node from which class name will be prepared.</param>
        /// <returns>Returns classname.</returns>
        private string getClassName(XPathNavigator xpTmpNav)
        {
            string Classname = null;
            // Concatenates the attribute values with no separators between major and minor. Old
            // 5.3 U0 HF1 gives "DataMigration53_U0_HF1", and missing attributes simply contribute
            // empty text.
            Classname = "DataMigration" +
                xpTmpNav.GetAttribute("OldVersionMajorNumber", "") +
                xpTmpNav.GetAttribute("OldVersionMinorNumber", "") +
                "_U" +
                xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") +
                "_HF" +
                xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");

            // Appends the new version in the same shape. For new 5.4 U0 HF0 the full name is
            // "DataMigration53_U0_HF1_To_54_U0_HF0".
            Classname = Classname +
                "_To_" +
                xpTmpNav.GetAttribute("NewVersionMajorNumber", "") +
                xpTmpNav.GetAttribute("NewVersionMinorNumber", "") +
                "_U" +
                xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") +
                "_HF" +
                xpTmpNav.GetAttribute("NewVersionHotFixNumber", "");
            return Classname;
        }

        // Following functions are used to Migrate XML.
        public void XMLMigration(bool IsStartingPoint, XPathNavigator xpNavCurrentNode, string TenantName)
        {
            XmlDocument XMLMigrationXMLDoc = null;
            XPathNavigator XMLNav = null;
            FileInfo file = null;
            string SolutionInstalled = null;
            string WebServicesInstalled = null;
            string ConfigXML = null;
            string ConfigXMLBackup = null;
            try
            {
                HotFixCommon.WriteLog(TenantLogFileName, "XML Migration for Tenant (" + TenantName + ") started.");
                // As in NTFSMigration, each component below is processed only when its registry
                // value is exactly "1".
                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out SolutionInstalled);
                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", out WebServicesInstalled);

                // The step-specific backup folder name is stored in a field because TakeFileBackup
                // reads it rather than taking it as a parameter.
                XMLMigrationBackupFolder = getXMLMigrationBackupFolderName(xpNavCurrentNode);

                // Get the configuration file path from the config folder and write it on MigrationFile location
                ConfigXML = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + HotFixCommon.getXMLMigrationConfigXMLName(xpNavCurrentNode);
                // A tenant-prefixed copy of the XML migration configuration keeps this tenant's
                // IsProcessed flags. It is copied from the original only the first time.
                ConfigXMLBackup = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + TenantName + "_" + HotFixCommon.getXMLMigrationConfigXMLName(xpNavCurrentNode);

                if (!File.Exists(ConfigXMLBackup))
                {
                    File.Copy(ConfigXML, ConfigXMLBackup);
                    file = new FileInfo(ConfigXMLBackup);
                    file.IsReadOnly = false;
                }

                XMLMigrationXMLDoc = new XmlDocument();
                XMLMigrationXMLDoc.Load(ConfigXMLBackup);

                if (WebServicesInstalled == "1")
                {
                    XMLNav = XMLMigrationXMLDoc.CreateNavigator().SelectSingleNode("XMLConfiguration/Component [@Name='Assetlink WebServices']");
                    if (XMLNav != null)
                    {
                        // IsStartingPoint is passed through unchanged, so both components follow
                        // the same restore-or-backup rule.
                        ExecuteXMLMigration(TenantName, XMLNav, IsStartingPoint);
                        // Saving after each component persists the IsProcessed flags set during
                        // that component's pass.
                        XMLMigrationXMLDoc.Save(ConfigXMLBackup);
                    }
                    else
                    {
                        HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink WebServices']\" from " + ConfigXMLBackup);
                        HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink WebServices']\" from " + ConfigXMLBackup);
                        HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink WebServices']\" from " + ConfigXMLBackup, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                    }
                }
                if (SolutionInstalled == "1")
                {
                    XMLNav = XMLMigrationXMLDoc.CreateNavigator().SelectSingleNode("XMLConfiguration/Component [@Name='Assetlink Solution']");
                    if (XMLNav != null)
                    {
                        ExecuteXMLMigration(TenantName, XMLNav, IsStartingPoint);
                        XMLMigrationXMLDoc.Save(ConfigXMLBackup);
                    }
                    else
                    {
                        HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink Solution']\" from " + ConfigXMLBackup);
                        HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink Solution']\" from " + ConfigXMLBackup);
                        HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Assetlink Solution']\" from " + ConfigXMLBackup, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                    }
                }
                HotFixCommon.WriteLog(TenantLogFileName, "XML Migration for Tenant (" + TenantName + ") completed.");
            }
            catch (Exception GenEx)
            {
                // XML migration errors are logged and recorded, not rethrown. The entry method
                // then goes on to the scripts and the data class for the step.
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while executing XML Migration for Tenant (" + TenantName + "). Exception -> " + GenEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteToGlobalLog("Exception occured while executing XML Migration for Tenant (" + TenantName + "). Exception -> " + GenEx.Message);
                HotFixCommon.DumpDataMigrationError("Exception occured while executing XML Migration for Tenant " + TenantName + ".Exception -> " + GenEx.Message, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
            }
        }

        /// <summary>
        /// Builds the step's backup folder name from its versions. Old 5.3 U0 HF1 and new 5.4 U0
        /// HF0 give "Backup53_U0_HF1_To_54_U0_HF0".
        /// </summary>
        private string getXMLMigrationBackupFolderName(XPathNavigator xpTmpNav)
        {
            string filename = null;
            filename = "Backup" +
                xpTmpNav.GetAttribute("OldVersionMajorNumber", "") +
                xpTmpNav.GetAttribute("OldVersionMinorNumber", "") +
                "_U" +
                xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") +
                "_HF" +
                xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");

            filename = filename +
                "_To_" +
                xpTmpNav.GetAttribute("NewVersionMajorNumber", "") +
                xpTmpNav.GetAttribute("NewVersionMinorNumber", "") +
                "_U" +
                xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") +
                "_HF" +
                xpTmpNav.GetAttribute("NewVersionHotFixNumber", "");
            return filename;
        }
        /// <summary>
        /// This function is used to migrate XML.
        /// </summary>
        /// <param name="str_TenantName">It contains the Tenant name.</param>
        /// <param name="xpNav_Component">It contains the component node to be executed.</param>
        /// <param name="IsStartingPoint">It contains a flag that inditates the mode of the migration i.e. starting point or interim point.</param>
        private void ExecuteXMLMigration(string str_TenantName, XPathNavigator xpNav_Component, bool IsStartingPoint)
        {
            XmlDocument XMLDoc = null;
            XPathNavigator XPNav_Cursor = null;
            XPathNodeIterator xpNav_Solutions = null;
            XPathNodeIterator xpnav_Files = null;
            XPathNodeIterator xpnav_NodeList = null;
            XPathNodeIterator xpnav_Attributes = null;
            string str_XPath = null;
            string NodeType = null;
            string NodeOperation = null;
            string fileName = null;
            string SolutionName = null;
            string FilePath = null;
            string OnSharedDrive = null;
            string FileType = null;
            string IsNameRegularExpression = null;
            string UseFromBackUp = null;
            string BackUpPath = null;
            string strTemp = null;
            string[] str_Files = null;

            try
            {
                // Each Solution element lists File entries. Each entry holds NodeList/Node edit
                // instructions that are applied to every file matching it.
                xpNav_Solutions = xpNav_Component.Select("Solution");
                while (xpNav_Solutions.MoveNext())
                {
                    SolutionName = xpNav_Solutions.Current.GetAttribute("Name", "");
                    // Enumerating through all the files of the particular solution
                    xpnav_Files = xpNav_Solutions.Current.Select("FileList/File");

                    while (xpnav_Files.MoveNext())
                    {
                        try
                        {
                            // Retrieving Values from XML
                            fileName = xpnav_Files.Current.GetAttribute("Name", "");
                            // The file name may carry the tenant token, e.g. "$TENANTFOLDER$.xml"
                            // becomes "T1.xml" for tenant T1.
                            fileName = fileName.Replace("$TENANTFOLDER$", str_TenantName);

                            FilePath = xpnav_Files.Current.GetAttribute("Path", "");
                            OnSharedDrive = xpnav_Files.Current.GetAttribute("OnSharedFolder", "");
                            FileType = xpnav_Files.Current.GetAttribute("Type", "");
                            IsNameRegularExpression = xpnav_Files.Current.GetAttribute("IsNameRegularExpression", "");
                            UseFromBackUp = xpnav_Files.Current.GetAttribute("UseFromBackUp", "");
                            // The backup path is computed before the processed check so that processed files are still recorded as restored.
                            BackUpPath = null;
                            strTemp = null;
                            // For Path "$INSTALLATIONDIR$Web\$TENANTFOLDER$\x.config", backup root
                            // "K" and tenant T1, this gives "K\Web\T1\x.config". RestorefromBackup
                            // builds the same string, so the dictionary key matches the file it
                            // restores.
                            BackUpPath = FilePath.Replace("$INSTALLATIONDIR$", HotFixCommon.CreateBackupFolderPath() + @"\");
                            BackUpPath = BackUpPath.Replace("$TENANTFOLDER$", str_TenantName);
                            // If file is already processed then move to next file.
                            if (!string.IsNullOrEmpty(xpnav_Files.Current.GetAttribute("IsProcessed", "")) && xpnav_Files.Current.GetAttribute("IsProcessed", "").ToString() == "YES")
                            {
                                // Files already processed on an earlier run are still registered
                                // as restored. A later interim step in this run will then not
                                // restore them over the merged result.
                                if (!RestoredFileList.TryGetValue(BackUpPath, out strTemp))
                                {
                                    RestoredFileList.Add(BackUpPath, "1");
                                }
                                continue;
                            }
                            //Take Restoration through backup only if the UseFromBackUp attribute is empty or set to yes.
                            XMLMigrationSuccessfull = true;
                            // Restoring is skipped only when UseFromBackUp has some value other
                            // than "Yes", compared case-insensitively.
                            if (string.IsNullOrEmpty(UseFromBackUp) || UseFromBackUp.Equals("Yes", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Worked case: when steps 3 and 4 both list x.config, step 3 (the
                                // start) restores it and adds its key. At step 4 the key exists,
                                // so no restore happens and step 4's edits build on step 3's
                                // output.
                                if (IsStartingPoint)
                                {
                                    RestorefromBackup(FilePath, str_TenantName, IsNameRegularExpression, fileName);
                                    if (!RestoredFileList.TryGetValue(BackUpPath, out strTemp))
                                    {
                                        RestoredFileList.Add(BackUpPath, "1");
                                    }
                                }
                                else
                                {
                                    if (!RestoredFileList.TryGetValue(BackUpPath, out strTemp))
                                    {
                                        RestorefromBackup(FilePath, str_TenantName, IsNameRegularExpression, fileName);
                                        RestoredFileList.Add(BackUpPath, "1");
                                    }
                                }
                            }
                            // The path is now resolved against the live installation folder, which
                            // is where the edits are made.
                            FilePath = FilePath.Replace("$INSTALLATIONDIR$", HotFixCommon.GetBasePath());
                            FilePath = FilePath.Replace("$TENANTFOLDER$", str_TenantName);
                            // A missing flag is treated as "NO" so that the ToUpper call below
                            // never runs on null.
                            if (string.IsNullOrEmpty(IsNameRegularExpression)) IsNameRegularExpression = "NO";

                            // Fetch File or Files
                            System.IO.FileInfo TempFile = new FileInfo(FilePath);
                            // Path names a file here; its folder is searched for matches. With
                            // flag "YES" and name "web.config", the pattern "*web.config" also
                            // matches, e.g., "T1web.config" in that folder only.
                            string DirectoryName = TempFile.DirectoryName;
                            if (IsNameRegularExpression.ToUpper() == "YES")
                                str_Files = Directory.GetFiles(DirectoryName, "*" + fileName, SearchOption.TopDirectoryOnly);
                            else
                                str_Files = Directory.GetFiles(DirectoryName, fileName, SearchOption.TopDirectoryOnly);

                            for (int i = 0; i < str_Files.Length; i++)
                            {
                                // Reinitialize XML doc for every file.
                                XMLDoc = new XmlDocument();
                                // Every matching file is loaded into its own document, so edits to
                                // one file do not leak into another.
                                XMLDoc.Load(str_Files[i]);
                                if (!IsStartingPoint)
                                {
                                    // Interim steps copy the file before editing it. The starting
                                    // step does not, because its files were just restored from
                                    // backup.
                                    TakeFileBackup(str_Files[i], str_TenantName);
                                }
                                // The node instructions are re-selected for each matched file, so
                                // each file receives the full list.
                                xpnav_NodeList = xpnav_Files.Current.Select("NodeList/Node");

                                while (xpnav_NodeList.MoveNext())
                                {
                                    try
                                    {
                                        NodeType = xpnav_NodeList.Current.GetAttribute("Type", "");
                                        NodeOperation = xpnav_NodeList.Current.GetAttribute("Operation", "");
                                        str_XPath = xpnav_NodeList.Current.GetAttribute("Path", "");

                                        XPNav_Cursor = XMLDoc.CreateNavigator();

                                        // A fresh navigator from the document root is used for
                                        // every instruction, so each Path is evaluated from the
                                        // root regardless of earlier moves.
                                        XPNav_Cursor = XPNav_Cursor.SelectSingleNode(str_XPath);
                                        if (XPNav_Cursor != null)
                                        {
                                            // For the stored-procedures file type, every
                                            // instruction is handed to processStoredprocedureXML
                                            // and the Type attribute is ignored.
                                            switch (FileType.ToUpper())
                                            {
                                                case "STOREDPROCEDURESXML": // processStoredprocedureXML Function will process the storedprocedure XML.
                                                    processStoredprocedureXML(xpnav_NodeList.Current, XMLDoc, XPNav_Cursor, str_Files[i], NodeOperation.ToUpper(), str_TenantName);
                                                    break;
                                                default:
                                                    switch (NodeType.ToUpper())
                                                    {
                                                        case "NODE":
                                                            switch (NodeOperation.ToUpper())
                                                            {
                                                                case "CREATE":
                                                                    // Must Check Duplicacy
                                                                    strTemp = xpnav_NodeList.Current.GetAttribute("NodeName", "");
                                                                    // CREATE needs a NodeName. Without one nothing is
                                                                    // added and nothing is logged.
                                                                    if (!string.IsNullOrEmpty(strTemp))
                                                                    {
                                                                        // NodeName is evaluated relative to the target node.
                                                                        // Only when it matches nothing is the Value
                                                                        // element's inner XML appended after the existing
                                                                        // children.
                                                                        if (XPNav_Cursor.SelectSingleNode(strTemp) == null)
                                                                        {
                                                                            strTemp = xpnav_NodeList.Current.SelectSingleNode("Value").InnerXml;
                                                                            strTemp = XPNav_Cursor.InnerXml + strTemp;
                                                                            XPNav_Cursor.InnerXml = strTemp;
                                                                        }
                                                                        else
                                                                        {
                                                                            HotFixCommon.DumpDataMigrationError("Cannot add duplicate Node as node with same name exists. NodeName :- " + strTemp, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                                                                            HotFixCommon.WriteLog(TenantLogFileName, "Cannot add duplicate Node as node with same name exists. NodeName :- " + strTemp);
                                                                            XMLMigrationSuccessfull = false;
                                                                        }
                                                                    }
                                                                    break;
                                                                case "MODIFY":
                                                                    // MODIFY replaces all children of the target with
                                                                    // the Value element's inner XML.
                                                                    XPNav_Cursor.InnerXml = xpnav_NodeList.Current.SelectSingleNode("Value").InnerXml;
                                                                    break;
                                                                case "DELETE":
                                                                    if (XPNav_Cursor != null)
                                                                        XPNav_Cursor.DeleteSelf();
                                                                    break;
                                                            }
                                                            break;
                                                        case "ATTRIBUTE":
                                                            xpnav_Attributes = xpnav_NodeList.Current.Select("Value/AttributeList/Attribute");

                                                            while (xpnav_Attributes.MoveNext())
                                                            {
                                                                switch (NodeOperation.ToUpper())
                                                                {
                                                                    case "CREATE":
                                                                        // MoveToAttribute moves only on success. On failure
                                                                        // the cursor stays on the element, where
                                                                        // CreateAttribute adds the attribute and leaves the
                                                                        // cursor in place.
                                                                        if (!(XPNav_Cursor.MoveToAttribute(xpnav_Attributes.Current.GetAttribute("Name", ""), "")))
                                                                            XPNav_Cursor.CreateAttribute("", xpnav_Attributes.Current.GetAttribute("Name", ""), "", xpnav_Attributes.Current.Value);
                                                                        else
                                                                        {
                                                                            // The cursor had moved onto the existing attribute,
                                                                            // so it steps back to the element before the next
                                                                            // attribute is handled.
                                                                            XPNav_Cursor.MoveToParent();
                                                                            HotFixCommon.DumpDataMigrationError("Cannot add duplicate attribute as attribute with same name exists. AttributeName :- " + xpnav_Attributes.Current.GetAttribute("Name", ""), null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                                                                            HotFixCommon.WriteLog(TenantLogFileName, "Cannot add duplicate attribute as attribute with same name exists. AttributeName :- " + xpnav_Attributes.Current.GetAttribute("Name", ""));
                                                                            XMLMigrationSuccessfull = false;
                                                                        }
                                                                        break;
                                                                    case "MODIFY":
                                                                        XPNav_Cursor.MoveToAttribute(xpnav_Attributes.Current.GetAttribute("Name", ""), "");
                                                                        XPNav_Cursor.SetValue(xpnav_Attributes.Current.Value);
                                                                        XPNav_Cursor.MoveToParent();
                                                                        break;
                                                                    case "DELETE":
                                                                        // DeleteSelf on an attribute leaves the navigator on
                                                                        // the owning element, ready for the next attribute.
                                                                        if (XPNav_Cursor.MoveToAttribute(xpnav_Attributes.Current.GetAttribute("Name", ""), ""))
                                                                            XPNav_Cursor.DeleteSelf();
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // A path that matches nothing is only logged; it does
                                            // not mark the file as unsuccessful.
                                            HotFixCommon.WriteLog(TenantLogFileName, "Could not find Node : " + str_XPath + " in xml file " + str_Files[i]);
                                        }
                                    }
                                    catch (Exception InnerException)
                                    {
                                        // A failing instruction marks the file as unsuccessful,
                                        // and the remaining instructions still run.
                                        HotFixCommon.DumpDataMigrationError("Exception occured while processing node. NodeType: " + NodeType + " NodeOperation:" + NodeOperation + " NodePath: " + str_XPath, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                                        HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing node. NodeType: " + NodeType + " NodeOperation:" + NodeOperation + " NodePath: " + str_XPath);
                                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(InnerException, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                                        XMLMigrationSuccessfull = false;
                                    }
                                }
                                // The file is saved even when some instructions failed, so partial
                                // edits stay on disk.
                                XMLDoc.Save(str_Files[i]);
                                if (XMLMigrationSuccessfull)
                                    HotFixCommon.WriteLog(TenantLogFileName, "XML Merging for File (" + str_Files[i] + ") completed successfully.");
                                else
                                    HotFixCommon.WriteLog(TenantLogFileName, "XML Merging for File (" + str_Files[i] + ") completed with error(s).");
                            }//end of for loop for treatment of all files with same name
                            // At the End Set the Attribute IsProcessed in xml to be yes
                            if (string.IsNullOrEmpty(xpnav_Files.Current.GetAttribute("IsProcessed", "")))
                                xpnav_Files.Current.CreateAttribute("", "IsProcessed", "", "YES");
                            else
                            {
                                // The entry is marked processed whatever XMLMigrationSuccessfull
                                // holds, so a rerun will not retry instructions that failed.
                                if (xpnav_Files.Current.MoveToAttribute("IsProcessed", ""))
                                {
                                    xpnav_Files.Current.SetValue("YES");
                                    xpnav_Files.Current.MoveToParent();
                                }
                            }
                        }
                        catch (Exception outerException)
                        {
                            // An exception at file level leaves the entry unmarked, so a rerun
                            // processes it again.
                            HotFixCommon.DumpDataMigrationError("Exception occured while processing File " + fileName + Environment.NewLine + "Exception -> " + outerException.Message, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                            HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing File " + fileName + Environment.NewLine + "Exception -> " + outerException.Message);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(outerException, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                        }
                    }
                }
            }
            catch (Exception MajorEx)
            {
                // Reached only when the solution or file selection itself fails. The remaining
                // solutions of this component are not processed.
                HotFixCommon.DumpDataMigrationError("Exception occured while processing Solution " + SolutionName + Environment.NewLine + "Exception -> " + MajorEx.Message, null, str_TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing Solution " + SolutionName + Environment.NewLine + "Exception -> " + MajorEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(MajorEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// This function is used to copy files from the backup folder into the required folder.
        /// </summary>
        /// <param name="FilePath">It contains the backup path for which it has to copy the file to.</param>
        public void RestorefromBackup(string FilePath, string TenantName, string IsNameRegularExpression, string FileName)
        {
            string BackUpPath = null;
            string RestorePath = null;
            string DirectoryName = null;
            FileInfo file = null;
            string[] str_Files = null;
            try
            {
                // Builds the same backup path as ExecuteXMLMigration. The check below therefore
                // uses the exact file that the restored-file key names.
                BackUpPath = FilePath.Replace("$INSTALLATIONDIR$", HotFixCommon.CreateBackupFolderPath() + @"\");
                BackUpPath = BackUpPath.Replace("$TENANTFOLDER$", TenantName);
                if (!File.Exists(BackUpPath))//Restore if only Backup files exist else continue to migrate as it might be a new file
                {
                    HotFixCommon.WriteLog(TenantLogFileName, "File (" + BackUpPath + ") not present to restore, so migrating on actual file.");
                    return;
                }
                file = new FileInfo(BackUpPath);
                DirectoryName = file.DirectoryName;
                // The search covers the backup file's folder and all of its subfolders. A restore
                // of "x.config" also restores every same-named file found below that folder.
                if (IsNameRegularExpression.ToUpper() == "YES")
                    str_Files = Directory.GetFiles(DirectoryName, "*" + FileName, System.IO.SearchOption.AllDirectories);
                else
                    str_Files = Directory.GetFiles(DirectoryName, FileName, System.IO.SearchOption.AllDirectories);
                for (int i = 0; i < str_Files.Length; i++)
                {
                    RestorePath = str_Files[i];
                    // Swapping the backup root prefix for the base path turns "K\Web\T1\x.config"
                    // into the matching installation path.
                    RestorePath = RestorePath.Replace(HotFixCommon.CreateBackupFolderPath() + System.IO.Path.DirectorySeparatorChar, HotFixCommon.GetBasePath());

                    BackUpPath = str_Files[i];
                    file = new FileInfo(RestorePath);
                    // The read-only flag is cleared before the overwrite, because File.Copy with
                    // overwrite fails on a read-only target.
                    file.IsReadOnly = false;
                    System.IO.File.Copy(BackUpPath, RestorePath, true);
                    HotFixCommon.WriteLog(TenantLogFileName, "File (" + BackUpPath + ") restored at " + RestorePath);
                }
            }
            catch (Exception GenEx)
            {
                // Log the exception
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(GenEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                // A failed restore is logged but not rethrown. The caller goes on to edit whatever
                // file is in the installation folder.
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while restoring backup for file " + FilePath + Environment.NewLine + "Exception -> " + GenEx.Message);
                HotFixCommon.DumpDataMigrationError("Exception occured while restoring backup for file " + FilePath + Environment.NewLine + "Exception -> " + GenEx.Message, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
            }
        }

        /// <summary>
        /// This function is used to migrate StoredProcedures XML.
        /// </summary>
        /// <param name="xpNav_Node">It contains the MigrationConfiguration Node.</param>
        /// <param name="sourceDoc">It contains XML document object for backup file.</param>
        /// <param name="xpTmpNav">It contains the node of the xml in which migration has to be done.</param>
        /// <param name="Filepath">It contains the path for the xml file on which migration has to be performed.</param>
        /// <param name="operation">It contains the operation which has to be performed.</param>
        /// <param name="str_TenantName">It contains the Tenant name.</param>
        private void processStoredprocedureXML(XPathNavigator xpNav_Node, XmlDocument sourceDoc, XPathNavigator xpTmpNav, string Filepath, string operation, string str_TenantName)
        {
            string Value = null;
            string procedureName = null;
            string SeqNo = null;
            int positionToWork = 0;
            int newPosition = 0;
            XPathDocument TargetDoc = null;
            XPathNodeIterator xpNav_Procedures = null;
            XPathNodeIterator xpNavNodes = null;
            XPathExpression expr = null;
            XPathNavigator xpTarget = null;
            XmlNode xmlnStoreP = null;
            XPathNodeIterator xpnavAttr = null;
            try
            {
                // Only CREATE changes the stored-procedures file. Every other operation falls to
                // the default branch and does nothing.
                switch (operation)
                {
                    case "CREATE":
                        try
                        {
                            // The Value element's content is parsed as its own document of
                            // Procedures/Procedure entries. Invalid XML throws into the inner
                            // catch.
                            Value = xpNav_Node.SelectSingleNode("Value").InnerXml;
                            // Initializing reader for the Input xml
                            TargetDoc = new XPathDocument(new System.IO.StringReader(Value));
                            //Selecting the Procedures from xml
                            xpNav_Procedures = TargetDoc.CreateNavigator().Select("Procedures/Procedure");

                            //enumerating all the procedures.
                            while (xpNav_Procedures.MoveNext())
                            {
                                procedureName = xpNav_Procedures.Current.GetAttribute("Name", "");

                                SeqNo = xpNav_Procedures.Current.GetAttribute("SequenceNumber", "");

                                // An entry missing either Name or SequenceNumber is skipped
                                // silently.
                                if (!(string.IsNullOrEmpty(procedureName) || string.IsNullOrEmpty(SeqNo)))
                                {
                                    // Names are upper-cased so that the comparison below matches
                                    // how entries are written into the file.
                                    procedureName = procedureName.ToUpper();
                                    HotFixCommon.WriteLog(TenantLogFileName, "Starting migration for procedure: " + procedureName);
                                    positionToWork = Convert.ToInt16(SeqNo);
                                    xpTarget = sourceDoc.CreateNavigator();

                                    expr = xpTarget.Compile("STOREDPROCEDURES/STOREDPROCEDURE");

                                    expr.AddSort("@SeqNo", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number);

                                    // The insert is skipped only when the exact target position
                                    // already holds this procedure. The same name at another
                                    // position does not prevent a second entry.
                                    if (!(xpTarget.SelectSingleNode("STOREDPROCEDURES/STOREDPROCEDURE [@SeqNo='" + positionToWork + "']") != null && xpTarget.SelectSingleNode("STOREDPROCEDURES/STOREDPROCEDURE [@SeqNo='" + positionToWork + "']").Value.Trim().ToUpper() == procedureName))
                                    {
                                        xpNavNodes = xpTarget.Select(expr);

                                        while (xpNavNodes.MoveNext())
                                        {
                                            // CurrentPosition is the 1-based index in the sorted
                                            // selection, not the SeqNo value. For SeqNos 1,2,3 and
                                            // an insert at 2, the entries become 1,3,4 and the new
                                            // entry takes 2. With gaps such as 10,20,30, inserting
                                            // at 2 renumbers them to 10,3,4.
                                            if (xpNavNodes.CurrentPosition >= positionToWork)
                                            {
                                                newPosition = xpNavNodes.CurrentPosition;
                                                if (xpNavNodes.Current.MoveToAttribute("SeqNo", ""))
                                                {
                                                    newPosition = newPosition + 1;
                                                    xpNavNodes.Current.SetValue(newPosition.ToString());
                                                    // Returning to the element lets the log line read
                                                    // the procedure name instead of the attribute value.
                                                    xpNavNodes.Current.MoveToParent();
                                                    HotFixCommon.WriteLog(TenantLogFileName, "Order of node for procedure '" + xpNavNodes.Current.Value + "' is set to " + newPosition);
                                                }
                                            }
                                        }
                                        if (xpTarget.SelectSingleNode("STOREDPROCEDURES") != null)
                                        {
                                            XPathNavigator xpNav_Sp = xpTarget.SelectSingleNode("STOREDPROCEDURES");
                                            // The new element is appended at the end of the list.
                                            // Its place in the order comes only from SeqNo, not
                                            // from its position in the file.
                                            xpNav_Sp.InnerXml = xpNav_Sp.InnerXml + "<STOREDPROCEDURE SeqNo='" + positionToWork + "'>" + procedureName + "</STOREDPROCEDURE>";
                                            HotFixCommon.WriteLog(TenantLogFileName, "Procedure '" + procedureName + "' is added at position " + positionToWork);
                                            // The new element is looked up by its SeqNo so that
                                            // any extra attributes from the instruction can be
                                            // copied onto it.
                                            xmlnStoreP = sourceDoc.SelectSingleNode("STOREDPROCEDURES/STOREDPROCEDURE[@SeqNo = '" + positionToWork + "']");
                                            if (xmlnStoreP != null)
                                            {
                                                xpnavAttr = xpNav_Procedures.Current.Select("@*");
                                                while (xpnavAttr.MoveNext())
                                                {
                                                    // Prevent names of the type and sequence no.
                                                    if (xpnavAttr.Current.Name != "Name" && xpnavAttr.Current.Name != "SequenceNumber")
                                                    {
                                                        ((System.Xml.XmlElement)xmlnStoreP).SetAttribute(xpnavAttr.Current.Name, xpnavAttr.Current.Value);
                                                        HotFixCommon.WriteLog(TenantLogFileName, "Attribute '" + xpnavAttr.Current.Name + "' added for procedure " + procedureName);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        HotFixCommon.WriteLog(TenantLogFileName, "Entry for procedure '" + procedureName + "' already present in file " + Filepath);
                                    }
                                }
                            }
                            // Saved once after all procedures are handled. The caller saves the
                            // same document again after its remaining instructions.
                            sourceDoc.Save(Filepath);
                        }
                        catch (Exception InMajorEx)
                        {
                            // Any failure while parsing or editing is logged here, and no further
                            // procedures are processed for this instruction.
                            HotFixCommon.WriteLog(TenantLogFileName, "Exception occured during migration for StoredProcedures XML." + Environment.NewLine + " Exception -> " + InMajorEx.Message);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(InMajorEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                            HotFixCommon.WriteToGlobalLog("Exception occured during migration for StoredProcedures XML." + Environment.NewLine + " Exception -> " + InMajorEx.Message);
                        }
                        break;
                    default:
                        break;
                        // Modify or Delete not required as we dont know which file is of which tenant from our XML node( Cannot use Wildcards, have to mention exact name for target xml.)
                }
            }
            catch (Exception MajorEx)
            {
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured during migration for StoredProcedures XML." + Environment.NewLine + " Exception -> " + MajorEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(MajorEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteToGlobalLog("Exception occured during migration for StoredProcedures XML." + Environment.NewLine + " Exception -> " + MajorEx.Message);
            }
        }

        /// <summary>
        /// Maps an installation file to the step's backup folder. "B\Web\T1\x.config" with backup
        /// root "K" and folder "Backup53_U0_HF1_To_54_U0_HF0" becomes
        /// "K\Web\T1\Backup53_U0_HF1_To_54_U0_HF0\x.config". Every "\T1\" segment in the path gets
        /// the folder inserted.
        /// </summary>
        public void TakeFileBackup(string FilePath, string TenantName)
        {
            string BackUpPath = null;
            string BackUpFolder = null;
            FileInfo XMLfile = null;
            try
            {
                BackUpPath = FilePath.Replace(HotFixCommon.GetBasePath(), HotFixCommon.CreateBackupFolderPath() + @"\");
                BackUpPath = BackUpPath.Replace(System.IO.Path.DirectorySeparatorChar, '\\');
                BackUpPath = BackUpPath.Replace(@"\" + TenantName + @"\", @"\" + TenantName + @"\" + XMLMigrationBackupFolder + @"\");

                XMLfile = new FileInfo(BackUpPath);
                BackUpFolder = XMLfile.DirectoryName;

                //check if the path for the backup exists if not create a folder
                if (!Directory.Exists(BackUpFolder))
                    Directory.CreateDirectory(BackUpFolder);
                // Overwrite is on, so on a rerun the backup is replaced with the file as it is at
                // that moment.
                System.IO.File.Copy(FilePath, BackUpPath, true);

               
                HotFixCommon.WriteLog(TenantLogFileName, "Backup of file (" + FilePath + ") is taken at " + BackUpPath);

            }
            catch (Exception InnerException)
            {
                // A failed backup is logged but not rethrown, and the file is then edited without
                // a backup.
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(InnerException, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while taking backup for file " + FilePath + Environment.NewLine + "Exception -> " + InnerException.Message);
                HotFixCommon.DumpDataMigrationError("Exception occured while taking backup of file (" + BackUpPath + ") Exception -> " + InnerException.Message, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
            }
        }

        #endregion

        #region Database Migration

        /// <summary>
        /// This function is used to migrate scripts to database.
        /// </summary>
        /// <param name="xpNavCurrentNode">It contains XML navigator for the Database migration node</param>
        /// <param name="TenantName">It contains Tenant name for which the Scripts will be executed.</param>
        public bool DatabaseMigration(XPathNavigator xpNavCurrentNode, string TenantName)
        {
            XmlDocument databaseMigrationDoc = null;
            XPathNodeIterator xpNavIterSQLScripts = null;
            XPathExpression expr = null;
            XPathNavigator xpNavSolution = null;
            XPathNavigator NavFeature = null;
            string WebServicesInstalled = null;
            string DBScriptsPath = null;
            string fileConfigXML = null;
            string fileConfigXMLBackup = null;
            string DatabaseMigrationFolder = null;
            string _strConnectionString = null;
            string _strPath = null;
            string contents = null;
            string isODS = null;
            string _strConnectionStringODS = null;
            string odsConnectionString = null;
            string currentDatabaseName = null;
            SqlConnection objCon = null;
            FileInfo file = null;
            int indCount = 0;

            // All the Database Script execution is done using SMO
            Microsoft.SqlServer.Management.Smo.Server objServ;

            try
            {
                HotFixCommon.WriteToGlobalLog("Database Migration for Tenant (" + TenantName + ") started.");
                HotFixCommon.WriteLog(TenantLogFileName, "Database Migration for Tenant (" + TenantName + ") started.");

                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", out WebServicesInstalled);
                // Scripts run only when the web services registry value is exactly "1". In every
                // other case the method returns true, so the step's class still runs.
                if (WebServicesInstalled == "1")// Database Script Migration will take place only if the webserver was installed so no need for the check of Solution Installed
                {
                    fileConfigXMLBackup = HotFixCommon.GetBasePath() + "MigrationBinaries\\\\" + TenantName + "_" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpNavCurrentNode);
                    fileConfigXML = HotFixCommon.GetBasePath() + "MigrationBinaries\\\\" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpNavCurrentNode);
                    // A tenant-prefixed copy of the solution list holds this tenant's database
                    // IsProcessed flag. It is copied only once.
                    if (!File.Exists(fileConfigXMLBackup))
                    {
                        File.Copy(fileConfigXML, fileConfigXMLBackup);
                        file = new FileInfo(fileConfigXMLBackup);
                        file.IsReadOnly = false;
                    }

                    databaseMigrationDoc = new XmlDocument();
                    databaseMigrationDoc.Load(fileConfigXMLBackup);
                    // Execute only if there is a node. 
                    xpNavSolution = databaseMigrationDoc.CreateNavigator().SelectSingleNode("MigrationConfiguration/Solution [@Name='DatabaseMigration']");
                    if (xpNavSolution != null)
                    {
                        // A Feature already marked "Yes" (any case) returns true at once, so the
                        // scripts are not rerun but the step's data class still is. A missing
                        // Feature element throws into the outer catch, which returns false.
                        if (!string.IsNullOrEmpty(xpNavSolution.SelectSingleNode("Feature [@Name='DatabaseMigration']").GetAttribute("IsProcessed", "")))
                        {
                            // If the database migration was already completed for the last previous migration then dont proceed further.
                            if (xpNavSolution.SelectSingleNode("Feature [@Name='DatabaseMigration']").GetAttribute("IsProcessed", "").ToUpper() == "YES")
                            {
                                HotFixCommon.WriteLog(TenantLogFileName, "Database migration scripts for Tenant (" + TenantName + ") were not executed as Database Migration is already completed for this Tenant.");
                                HotFixCommon.WriteToGlobalLog("Database migration scripts for Tenant (" + TenantName + ") were not executed as Database Migration is already completed for this Tenant.");
                                return true;
                            }
                        }

                        // The scripts folder name follows the step's versions. Old 5.3 U0 HF1 and
                        // new 5.4 U0 HF0 give "53_U0_HF1_To_54_U0_HF0 Migration" under
                        // "Database\SQL Server\".
                        DatabaseMigrationFolder = getDBMigrationFolderName(xpNavCurrentNode);

                        DBScriptsPath = HotFixCommon.GetInstallationDir() + "Database\\SQL Server\\" + DatabaseMigrationFolder + @"\";

                        expr = xpNavCurrentNode.Compile("Scripts/Script");

                        // Script entries come from the step node in the hotfix list and run in
                        // numeric Order, so "10" runs after "9".
                        expr.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number);

                        xpNavIterSQLScripts = xpNavCurrentNode.Select(expr);

                        // Both connection strings are read from the tenant settings and decrypted
                        // before use. The second one serves scripts flagged OnODS.
                        HotFixCommon.GetTenantSettings(TenantName, @"DATABASE/CONNECTIONSTRING", ref _strConnectionString);
                        _strConnectionString = HotFixCommon.decryptStringUsingAES256(_strConnectionString);
                        HotFixCommon.GetTenantSettings(TenantName, @"DATABASE/CONNECTIONSTRINGFORODSSP", ref _strConnectionStringODS);
                        _strConnectionStringODS = HotFixCommon.decryptStringUsingAES256(_strConnectionStringODS);
                        // SqlConnection rejects a Provider keyword, so the OLE DB provider segment
                        // is removed. Only this exact, case-sensitive text is matched.
                        odsConnectionString = _strConnectionStringODS.Replace("Provider=SQLOLEDB;", "");

                        while (xpNavIterSQLScripts.MoveNext())
                        {
                            _strPath = DBScriptsPath + xpNavIterSQLScripts.Current.Value;

                            isODS = xpNavIterSQLScripts.Current.GetAttribute("OnODS", "");
                            // Log the missing script file and stop the database migration
                            if (!File.Exists(_strPath))
                            {
                                HotFixCommon.WriteLog(TenantLogFileName, "File does not exists at " + _strPath + ".Hence, database migration for Tenant (" + TenantName + ") will not be executed.");
                                HotFixCommon.DumpDataMigrationError("File does not exists at " + _strPath + ".Hence, database migration for Tenant (" + TenantName + ") will not be executed.", null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                                return false;
                            }
                            // OnODS is compared case-insensitively with "TRUE". Any other value,
                            // or a missing one, uses the tenant's main connection.
                            if (string.Compare(isODS, "TRUE", true) == 0)
                            {
                                objCon = new SqlConnection(odsConnectionString);
                            }
                            else
                            {
                                objCon = new SqlConnection(_strConnectionString);
                            }

                            FileInfo f = new FileInfo(_strPath);
                            contents = f.OpenText().ReadToEnd();

                            // Running the text through SMO's ServerConnection lets one file
                            // contain several batches separated by GO lines, which a plain
                            // SqlCommand would reject.
                            objServ = new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(objCon));
                            try
                            {
                                objServ.ConnectionContext.ExecuteNonQuery(contents);
                                // The database name is read from the live connection so that the
                                // success log shows where the script ran.
                                currentDatabaseName = objServ.ConnectionContext.DatabaseName;
                            }
                            catch (Exception dbMigrationEx)
                            {
                                // The first failing script ends the run with false. Scripts after
                                // it are not executed, and the Feature is not marked processed.
                                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured during Database Migration Script (" + _strPath + ") for Tenant (" + TenantName + ").Hence, aborting the installer. " + Environment.NewLine + "Exception -> " + dbMigrationEx.Message);
                                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(dbMigrationEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                                HotFixCommon.WriteToGlobalLog("Exception occured during Database Migration Script (" + _strPath + ") for Tenant (" + TenantName + ").Hence, aborting the installer. " + Environment.NewLine + "Exception -> " + dbMigrationEx.Message);
                                HotFixCommon.DumpDataMigrationError("Exception occured during Database Migration Script (" + _strPath + ") for Tenant (" + TenantName + ").Hence, aborting the installer. " + Environment.NewLine + "Exception -> " + dbMigrationEx.Message, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                                indCount = indCount + 1;//error occured
                                return false;
                            }
                            
                            objCon.Close();
                          
                            HotFixCommon.WriteLog(TenantLogFileName, "Script (" + _strPath + ") executed successfully on database (" + currentDatabaseName + ") for Tenant (" + TenantName + ").");
                        }
                        // MoveToAttribute here acts on a temporary navigator, so the Feature is
                        // selected again and moved to its attribute before the value is set.
                        if (xpNavSolution.SelectSingleNode("Feature [@Name='DatabaseMigration']").MoveToAttribute("IsProcessed", ""))
                        {
                            NavFeature = xpNavSolution.SelectSingleNode("Feature [@Name='DatabaseMigration']");
                            NavFeature.MoveToAttribute("IsProcessed", "");
                            NavFeature.SetValue("Yes");
                            databaseMigrationDoc.Save(fileConfigXMLBackup);
                        }
                        else
                        {
                            // When the attribute does not exist yet, it is created as "Yes" and
                            // the tenant copy is saved, so a rerun skips the scripts.
                            xpNavSolution.SelectSingleNode("Feature [@Name='DatabaseMigration']").CreateAttribute("", "IsProcessed", "", "Yes");
                            xpNavSolution.MoveToParent();
                            xpNavSolution.MoveToParent();
                            databaseMigrationDoc.Save(fileConfigXMLBackup);
                        }
                        HotFixCommon.WriteLog(TenantLogFileName, "Database Migration for Tenant (" + TenantName + ") completed with (" + indCount + ") error(s).");
                        HotFixCommon.WriteToGlobalLog("Database Migration for Tenant (" + TenantName + ") completed with (" + indCount + ") error(s).");
                    }
                    else
                    {
                        // A missing DatabaseMigration solution node is logged as an error, but the
                        // method still returns true below.
                        HotFixCommon.WriteLog(TenantLogFileName, "Node does not exists at xpath \"MigrationConfiguration/Solution [@Name='DatabaseMigration']\" in file " + fileConfigXMLBackup + Environment.NewLine + ".Hence, database script(s) were not executed for Tenant (" + TenantName + ")");
                        HotFixCommon.DumpDataMigrationError("Node does not exists at xpath \"MigrationConfiguration/Solution [@Name='DatabaseMigration']\" in file " + fileConfigXMLBackup + Environment.NewLine + ".Hence, database script(s) were not executed for Tenant (" + TenantName + ")", null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.MajorError);
                    }
                }
                else
                {
                    // Without web services no script runs, and true is returned so the data
                    // migration step proceeds.
                    HotFixCommon.WriteToGlobalLog("Database scripts were not executed as \"Assetlink Web Services\" component is not installed on the machine.");
                    HotFixCommon.WriteLog(TenantLogFileName, "Database scripts were not executed as \"Assetlink Web Services\" component is not installed on the machine.");
                }
                return true;
            }
            catch (Exception MajorEx)
            {
                // Any unexpected error makes the method return false, so the entry method skips
                // this step's data class.
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured during Database Migration for Tenant (" + TenantName + ").Hence, aborting the installer." + Environment.NewLine + " Exception -> " + MajorEx.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(MajorEx, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteToGlobalLog("Exception occured during Database Migration for Tenant (" + TenantName + ").Hence, aborting the installer." + Environment.NewLine + " Exception -> " + MajorEx.Message);
                HotFixCommon.DumpDataMigrationError("Exception occured during Database Migration for Tenant (" + TenantName + ").Hence, aborting the installer." + Environment.NewLine + " Exception -> " + MajorEx.Message, null, TenantName, HotFixCommonWorkSpace.HotFixCommon.ErrorType.FatalError);
                return false;
            }
        }

        /// <summary>
        /// This function is used to fetch database migration folder name for the current migration.
        /// </summary>
        /// <param name="xpTmpNav">It contains current node from which database migration folder name will be prepared.</param>
        /// <returns>Returns database migration folder name.</returns>
        private string getDBMigrationFolderName(XPathNavigator xpTmpNav)
        {
            string foldername = null;
            // The version attributes are joined without separators between major and minor. Old
            // 5.3 U0 HF1 gives "53_U0_HF1".
            foldername = xpTmpNav.GetAttribute("OldVersionMajorNumber", "") +
                xpTmpNav.GetAttribute("OldVersionMinorNumber", "") +
                "_U" +
                xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") +
                "_HF" +
                xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");

            // The new version and " Migration" are appended. The result, e.g.
            // "53_U0_HF1_To_54_U0_HF0 Migration", is used as a folder name and in the skip
            // messages.
            foldername = foldername +
                "_To_" +
                xpTmpNav.GetAttribute("NewVersionMajorNumber", "") +
                xpTmpNav.GetAttribute("NewVersionMinorNumber", "") +
                "_U" +
                xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") +
                "_HF" +
                xpTmpNav.GetAttribute("NewVersionHotFixNumber", "") +
                " Migration";
            return foldername;
        }
        #endregion
    }
}
