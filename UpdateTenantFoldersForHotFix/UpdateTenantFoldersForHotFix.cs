/*
 * Copies the hot fix's ClientTemplate files into every tenant's folder, backs up each tenant file
 * that may be overwritten, then rewrites tenant settings in the copied files. The constructor
 * reads the installation version and stores it both in its own fields and on HotFixCommon.
 * UpdateTenants checks that all four version parts are present, then calls
 * CopyFilesToTenantFolders. That method runs ExecuteCopy and then UpdateTenantSettings for each
 * tenant in turn, and ErrorCount collects the per-file copy failures for the tenant being
 * processed. A failure to get the tenant list, read the file list or start the run aborts the
 * installer, while a failed file or a failed settings update is only logged and the run goes on.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;

using HotFixCommonWorkSpace;
namespace UpdateTenantFoldersForHotFix
{
    /// <summary>
    /// Holds the version parts used to name the backup file list, plus a per-tenant error counter
    /// shared by ExecuteCopy and CopyFilesToTenantFolders.
    /// </summary>
    class UpdateTenantFoldersForHotFix
    {
        #region private members
        /// <summary>
        /// The four version parts are filled once by the constructor and must all be non-empty for
        /// UpdateTenants to do any work.
        /// </summary>
        string MajorNumber;
        string MinorNumber;
        string UpdateNumber;
        string HotFixNumber;
        /// <summary>
        /// Count of failed file copies for the current tenant, reset before each tenant's
        /// ExecuteCopy and reported after its settings update; settings failures are not counted
        /// here.
        /// </summary>
        int ErrorCount; 
        #endregion

        #region costructor
        /// <summary>
        /// getInstallationVersion fills the four strings through its out parameters, and the same
        /// values are then written onto HotFixCommon's members of the same names.
        /// </summary>
        public UpdateTenantFoldersForHotFix()
        {
            MajorNumber = null;
            MinorNumber = null;
            UpdateNumber = null;
            HotFixNumber = null;
            ErrorCount = 0;
            HotFixCommon.getInstallationVersion(out MajorNumber, out MinorNumber, out UpdateNumber, out HotFixNumber);

            HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Entry point; any exception that escapes the lower handlers lands in the catch below and
        /// aborts the installer.
        /// </summary>
        public void UpdateTenants()
        {
            try
            {
                HotFixCommon.WriteToGlobalLog("**************************Tenant Folder Updation*****************************");
                HotFixCommon.WriteToGlobalLog("Tenant Folder updation for HotFix started.");
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Tenant Folder updation for HotFix started.");
                Console.WriteLine("Tenant Folder updation started." + Environment.NewLine + "This may take several minutes...");
                // All four parts must be non-null and non-empty; a single missing part sends
                // control to the abort branch instead of copying anything.
                if (!(string.IsNullOrEmpty(MajorNumber) || string.IsNullOrEmpty(MinorNumber) || string.IsNullOrEmpty(UpdateNumber) || string.IsNullOrEmpty(HotFixNumber)))
                {
                    // These are the same values the constructor already set, written again just
                    // before the copy starts.
                    HotFixCommon.MajorNumber = MajorNumber;
                    HotFixCommon.MinorNumber = MinorNumber;
                    HotFixCommon.UpdateNumber = UpdateNumber;
                    HotFixCommon.HotFixNumber = HotFixNumber;
                    CopyFilesToTenantFolders();
                    
                    HotFixCommon.WriteToGlobalLog("Tenant Folder updation for hotFix completed."); //log
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Tenant Folder updation for HotFix completed.");
                }
                else
                {
                    // The error XML gets no exception, only the message and this method's name
                    // taken through reflection.
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to Obtain Installation Version hence, aborting installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Unable to Obtain Installation Version hence, aborting installer."); //log
                    HotFixCommon.WriteToGlobalLog("Unable to Obtain Installation Version hence, aborting installer.");
                    HotFixCommon.AbortInstaller("Unable to Obtain Installation Version hence, aborting installer.");
                }
            }
            catch (Exception ex)
            {
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Exception occured while updating Tenants.Exception ->" + ex.Message + Environment.NewLine + "Hence, aborting the installer.");
                HotFixCommon.WriteToGlobalLog("Exception occured while updating Tenants.Exception ->" + ex.Message + Environment.NewLine + "Hence, aborting the installer.");
                HotFixCommon.AbortInstaller("Exception occured while updating Tenants.Exception ->" + ex.Message + Environment.NewLine + "Hence, aborting the installer.");
            }
        }

        #region Copying files
        /// <summary>
        /// Gets the tenant list, then for each tenant copies the template files and updates its
        /// settings, logging to the main log, the global log, a per-tenant log and the console.
        /// </summary>
        private void CopyFilesToTenantFolders()
        {
            string ErrorMessage = null;
            string[] TenantNames = null;
            try
            {
                // GetTenantList reports failure through its returned message and passes the names
                // back through the out array; a non-empty message aborts the installer.
                ErrorMessage = HotFixCommon.GetTenantList(out TenantNames);
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, ErrorMessage, System.Reflection.MethodBase.GetCurrentMethod().Name));
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list. Error -> " + ErrorMessage + Environment.NewLine + "Hence, aborting the installer.");
                    HotFixCommon.WriteToGlobalLog("Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list. Error -> " + ErrorMessage + Environment.NewLine + "Hence, aborting the installer.");
                    HotFixCommon.AbortInstaller("Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list. Error -> " + ErrorMessage + Environment.NewLine + "Hence, aborting the installer.");
                }
                else
                {
                    // A null or empty tenant list is not an error: it is logged as nothing to do
                    // and the method returns normally.
                    if(TenantNames == null || TenantNames.Length == 0)
                    {
                        Console.WriteLine("Tenant folder updation is not needed as no Tenant is created for current installation.");
                        HotFixCommon.WriteToGlobalLog("Tenant folder updation is not needed as no Tenant is created for current installation.");
                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog","Tenant folder updation is not needed as no Tenant is created for current installation."); //log
                    }
                    else
                    {
                        // Settings are applied after the copy, so a Web.Config or
                        // CustomControls_Common.js that was just replaced from ClientTemplate gets
                        // the tenant values again; the reverse order would leave the template
                        // values in those files.
                        foreach (String strTenantName in TenantNames)
                        {
                            HotFixCommon.WriteToGlobalLog("Starting folder updation for Tenant: " + strTenantName);
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Starting folder updation for Tenant: " + strTenantName); //log
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + strTenantName, "Starting folder updation for Tenant: " + strTenantName);
                            Console.WriteLine("Starting folder updation for Tenant: " + strTenantName);
                            // Reset per tenant so the count reported below covers only this
                            // tenant's failed files.
                            ErrorCount = 0;
                            ExecuteCopy(strTenantName);

                            HotFixCommon.WriteToGlobalLog("Starting Tenant settings updation for Tenant: " + strTenantName);
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Starting Tenant settings updation for Tenant: " + strTenantName); //log
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + strTenantName, "Starting Tenant settings updation for Tenant: " + strTenantName);
                            Console.WriteLine("Starting Tenant settings updation for Tenant: " + strTenantName);
                            UpdateTenantSettings(strTenantName);
                            HotFixCommon.WriteToGlobalLog("Updation of Tenant settings for Tenant: " + strTenantName + " completed.");
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Updation of Tenant settings for Tenant: " + strTenantName + " completed."); //log
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + strTenantName, "Updation of Tenant settings for Tenant: " + strTenantName + " completed.");
                            Console.WriteLine("Updation of Tenant settings for Tenant: " + strTenantName + " completed.");

                            Console.WriteLine("Folder updation for Tenant: " + strTenantName + " completed with " + ErrorCount + " error(s).");
                            HotFixCommon.WriteToGlobalLog("Folder updation for Tenant: " + strTenantName + " completed with " + ErrorCount + " error(s).");
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Folder updation for Tenant: " + strTenantName + " completed with " + ErrorCount + " error(s)."); //log
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + strTenantName, "Folder updation for Tenant: " + strTenantName + " completed with " + ErrorCount + " error(s).");
 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Exception occured in method \"CopyFilesToTenantFolders\". Exception -> " + ex.Message + Environment.NewLine + "Hence, aborting the installer."); //log
                HotFixCommon.WriteToGlobalLog("Exception occured in method \"CopyFilesToTenantFolders\". Exception -> " + ex.Message + Environment.NewLine + "Hence, aborting the installer."); 
                HotFixCommon.AbortInstaller("Exception occured in method \"CopyFilesToTenantFolders\". Exception -> " + ex.Message + Environment.NewLine + "Hence, aborting the installer.");
            }
        }

        /// <summary>
        /// Reads the hot fix file list, and for each template file works out the tenant's copy of
        /// it. It backs up any existing tenant files that match, clears their read-only flag and
        /// overwrites them from the template. Per-file failures are counted and skipped, while a
        /// failure outside the loop aborts the installer.
        /// </summary>
        private void ExecuteCopy(string TenantName)
        {
            XmlDocument xmlDocListing = null;
            System.Xml.XPath.XPathNavigator xmlNavBase = null;
            System.Xml.XPath.XPathNodeIterator fileNodeIterator = null;
            StreamReader reader = null;
            FileInfo TenantFileInfo = null;
            string sLogFileName = null;
            string strInstallationdir = null;
            string strBackupFileListFilePath = null;
            string sInstallLocation = null;
            string strFilexml = null;
            StringBuilder sbrFileList = null;
            string copyingFilePath = null;
            string backupFilePath = null;
            string templatePath = null;
            string sRoot = null;
            try
            {
                #region Fetch AppPath
                strInstallationdir = HotFixCommon.GetInstallationDir();
                #endregion

                sLogFileName = "2_TenantFolderUpdationLog_" + TenantName;

                #region Copying Files
                // The installation directory is prefixed with no separator, so it has to end with
                // one; for version parts 5, 2, 3 and 1 the name is
                // ALBackupFileList_5_2_U3_HF1.xml.
                strBackupFileListFilePath = strInstallationdir + "ALBackupFileList_" + MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + ".xml";
                // When the list file does not exist, nothing is copied for the tenant and no error
                // is counted.
                if (File.Exists(strBackupFileListFilePath))
                {
                    reader = new StreamReader(strBackupFileListFilePath);
                    strFilexml = reader.ReadToEnd();
                    reader.Close();

                    //Fetch File List from ALBackupFileList xml file
                    strFilexml = "<FileList>" + strFilexml + "</FileList>";
                    // The list file holds bare File elements, so it is wrapped in a FileList root
                    // first so that LoadXml and the FileList/File selection can parse it.
                    sbrFileList = new StringBuilder(strFilexml);
                    HotFixCommon.ReplaceSpecialCharacters(ref sbrFileList);
                    strFilexml = sbrFileList.ToString();
                    // Malformed XML makes LoadXml throw, which reaches the outer catch, counts one
                    // error and aborts the installer.
                    xmlDocListing = new System.Xml.XmlDocument();
                    xmlDocListing.LoadXml(strFilexml);
                    xmlNavBase = xmlDocListing.CreateNavigator();
                    fileNodeIterator = xmlNavBase.Select("FileList/File");
                    
                    while (fileNodeIterator.MoveNext())
                    {
                        #region Copying the File.
                        // Each File node's text is used as the absolute source path of a template
                        // file.
                        sInstallLocation = fileNodeIterator.Current.Value;

                        // Only paths containing \ClientTemplate, in any letter case and with either
                        // separator, are copied; every other entry in the list is skipped.
                        if (sInstallLocation.Replace('/', '\\').ToUpper().Contains("\\CLIENTTEMPLATE"))
                        {
                            copyingFilePath = sInstallLocation;
                            // Replace is case-sensitive and swaps every occurrence, so for tenant
                            // T1 the path C:\Inst\ClientTemplate\Bin\a.dll becomes
                            // C:\Inst\T1\Bin\a.dll.
                            copyingFilePath = copyingFilePath.Replace("ClientTemplate", TenantName);

                            backupFilePath = copyingFilePath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.CreateBackupFolderPath() + "\\");
                            // Everything for one file sits in this try, so a failure is logged and
                            // counted and the loop moves on to the next file.
                            try
                            {
                                #region Copy login xml file for single\multi tenant
                                TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                // Only a lowercase .xml extension matches here; such files are
                                // moved from the installation root to the base path, for example
                                // C:\Inst\T1\login.xml becomes D:\Base\T1\login.xml when the base
                                // path is D:\Base\.
                                if (TenantFileInfo.Extension == ".xml")
                                {
                                    copyingFilePath = copyingFilePath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.GetBasePath());
                                    TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                }
                                // The directory is created first because GetFiles throws
                                // DirectoryNotFoundException on a missing folder.
                                if (!Directory.Exists(TenantFileInfo.DirectoryName)) Directory.CreateDirectory(TenantFileInfo.DirectoryName);
                                // The pattern "*" plus the file name finds the file itself and any
                                // file in the same folder whose name ends with it, for example
                                // Web.config and Old_Web.config, searching that folder only.
                                string[] matchingFiles = System.IO.Directory.GetFiles(TenantFileInfo.DirectoryName, "*" + TenantFileInfo.Name, System.IO.SearchOption.TopDirectoryOnly);
                                // With no match, the template is copied straight in and the loop
                                // below does nothing because the array is empty.
                                if (matchingFiles == null || matchingFiles.Length == 0)
                                {

                                    File.Copy(sInstallLocation, copyingFilePath, true);
                                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + copyingFilePath); //log
                                    HotFixCommon.WriteLog(sLogFileName, "File copied at " + copyingFilePath);
                                    Console.WriteLine("\n File copied at " + copyingFilePath);
                                }
                                // Each matched file is backed up once and made writable, and then
                                // it is overwritten from the template only when its own path maps
                                // back to the source path.
                                foreach (string matchingFile in matchingFiles)
                                {
                                    copyingFilePath = matchingFile;
                                    if (File.Exists(copyingFilePath))
                                    {
                                        // The backup path mirrors the file's location under
                                        // whichever root it lives in: D:\Base\T1\login.xml maps to
                                        // the backup folder plus T1\login.xml.
                                        if (copyingFilePath.Contains(HotFixCommon.GetBasePath()))
                                        {
                                            backupFilePath = copyingFilePath.Replace(HotFixCommon.GetBasePath(), HotFixCommon.CreateBackupFolderPath() + "\\");
                                        }
                                        else
                                        {
                                            backupFilePath = copyingFilePath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.CreateBackupFolderPath() + "\\");
                                        }

                                        TenantFileInfo = new System.IO.FileInfo(backupFilePath);
                                        if (!Directory.Exists(TenantFileInfo.DirectoryName)) Directory.CreateDirectory(TenantFileInfo.DirectoryName);
                                        // A backup is taken only when none exists, so a re-run
                                        // keeps the first backed-up copy and File.Copy without
                                        // overwrite does not throw on an existing target.
                                        if (!File.Exists(backupFilePath))
                                        {
                                            File.Copy(copyingFilePath, backupFilePath);
                                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Backup of File is taken at " + backupFilePath); //log
                                            HotFixCommon.WriteLog(sLogFileName, "Backup of File is taken at " + backupFilePath);
                                        }

                                        TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                        // The read-only flag is cleared because File.Copy with
                                        // overwrite throws on a read-only destination.
                                        TenantFileInfo.IsReadOnly = false;
                                    }
                                    // This branch runs only when the base path differs from the
                                    // installation directory, and only for files that are not .xml
                                    // in any letter case.
                                    if (!(HotFixCommon.GetBasePath().Equals(HotFixCommon.GetInstallationDir())))
                                    {
                                        TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                        if (!(TenantFileInfo.Extension.Equals(".xml", StringComparison.CurrentCultureIgnoreCase)))
                                        {
                                            templatePath = "";
                                            // The template path is rebuilt from the part after the
                                            // installation directory, with the tenant name swapped
                                            // back to ClientTemplate. For example
                                            // C:\Inst\T1\Bin\a.dll gives
                                            // C:\Inst\ClientTemplate\Bin\a.dll and matches, while
                                            // Old_a.dll does not match and is left alone. A path
                                            // shorter than the directory makes Substring throw,
                                            // which the per-file catch counts.
                                            templatePath = copyingFilePath.Substring(HotFixCommon.GetInstallationDir().Length);
                                            templatePath = HotFixCommon.GetInstallationDir() + templatePath.Replace(TenantName, "ClientTemplate");
                                            // The comparison is an exact, case-sensitive string
                                            // match against the source path.
                                            if (sInstallLocation == templatePath)
                                            {
                                                TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                                if (!Directory.Exists(TenantFileInfo.DirectoryName)) Directory.CreateDirectory(TenantFileInfo.DirectoryName);
                                                File.Copy(sInstallLocation, copyingFilePath, true);
                                                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + copyingFilePath); //log
                                                HotFixCommon.WriteLog(sLogFileName, "File copied at " + copyingFilePath);
                                                Console.WriteLine("\n File copied at " + copyingFilePath);
                                            }
                                        }
                                    }
                                    templatePath = "";
                                    // This check runs for every matched file whatever the base
                                    // path is; the template path is rebuilt under the root the
                                    // file lives in, as for its backup above.
                                    sRoot = copyingFilePath.Contains(HotFixCommon.GetBasePath()) ? HotFixCommon.GetBasePath() : HotFixCommon.GetInstallationDir();
                                    templatePath = copyingFilePath.Substring(sRoot.Length);
                                    templatePath = sRoot + templatePath.Replace(TenantName, "ClientTemplate");
                                    // The source, re-rooted at the base path, is compared ignoring
                                    // case and separator style. When the base path equals the installation directory,
                                    // this reduces to a case-insensitive form of the match above
                                    // and also covers .xml files.
                                    if ((string.Compare(sInstallLocation.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.GetBasePath()).Replace('/', '\\'), templatePath.Replace('/', '\\'), true) == 0))
                                    {
                                        TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                        if (!Directory.Exists(TenantFileInfo.DirectoryName)) Directory.CreateDirectory(TenantFileInfo.DirectoryName);
                                        File.Copy(sInstallLocation, copyingFilePath, true);
                                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + copyingFilePath); //log
                                        HotFixCommon.WriteLog(sLogFileName, "File copied at " + copyingFilePath);
                                        Console.WriteLine("\n File copied at " + copyingFilePath);
                                    }
                                }

                                #endregion

                                // The plain tenant path under the installation directory is
                                // rebuilt and filled only if it is still missing. For an .xml file
                                // that was redirected to the base path, this also places a copy
                                // under the installation-directory tenant folder.
                                copyingFilePath = sInstallLocation;
                                copyingFilePath = copyingFilePath.Replace("ClientTemplate", TenantName);                               
                                if (!File.Exists(copyingFilePath))
                                {
                                    TenantFileInfo = new System.IO.FileInfo(copyingFilePath);
                                    if (!Directory.Exists(TenantFileInfo.DirectoryName)) Directory.CreateDirectory(TenantFileInfo.DirectoryName);
                                    File.Copy(sInstallLocation, copyingFilePath, true);
                                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + copyingFilePath); //log
                                    HotFixCommon.WriteLog(sLogFileName, "File copied at " + copyingFilePath);
                                    Console.WriteLine("\n File copied at " + copyingFilePath);
                                }
                            }
                            catch (Exception copyingFileException)
                            {
                                // The failure goes to the per-tenant and main logs but not the
                                // global log. The message shows whichever path was assigned last,
                                // and the count feeds the error total reported for the tenant.
                                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(copyingFileException, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Failed to copy file at " + copyingFilePath + " as following exception occured.Exception -> " + copyingFileException.Message); //log
                                HotFixCommon.WriteLog(sLogFileName, "Failed to copy file at " + copyingFilePath + " as following exception occured.Exception -> " + copyingFileException.Message);
                                ErrorCount++;
                                
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Reached when the list cannot be read or parsed; one error is counted and the
                // whole installer is aborted, not just this tenant.
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Exception occured in function \"ExecuteCopy\" while updating Tenant:" + TenantName + Environment.NewLine + "Exception -> " + ex.Message); //log
                HotFixCommon.WriteLog(sLogFileName, "Exception occured in function \"ExecuteCopy\" while updating Tenant:" + TenantName + Environment.NewLine + "Exception -> " + ex.Message);
                ErrorCount++;
                HotFixCommon.AbortInstaller("Exception occured in function \"ExecuteCopy\" while updating Tenant:" + TenantName + Environment.NewLine + "Exception -> " + ex.Message + Environment.NewLine + "Hence, installer is being aborted.");
            }
        }
        #endregion

        /// <summary>
        /// Rewrites the tenant's Web.Config and then its common JS file, but only when the
        /// SolutionsInstalled registry value is exactly "1". Exceptions are logged and swallowed,
        /// so a failed update neither stops the next tenant nor adds to ErrorCount.
        /// </summary>
        private void UpdateTenantSettings(string TenantName)
        {
            string strInstallationDir = null;
            string strKey = null;
            try
            {
                strInstallationDir = HotFixCommon.GetInstallationDir();
                // ReadWelbezaRegistry passes the value back through the out parameter; any value
                // other than "1", including null, takes the skip branch.
                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out strKey);
                if (strKey == "1")
                {
                    //Update webConfigs
                    UpdateWebConfigAppSettings(strInstallationDir, TenantName);
                    //Update JSFolder
                    modifyJSForTenant(strInstallationDir, TenantName);
                }
                else
                {
                    Console.WriteLine("Tenant Settings for Tenant (" + TenantName + ") were not updated as \"Welbeza Solutions\" component is not installed on the machine.");
                    HotFixCommon.WriteToGlobalLog("Tenant Settings for Tenant (" + TenantName + ") were not updated as \"Welbeza Solutions\" component is not installed on the machine.");
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Tenant Settings for Tenant (" + TenantName + ") were not updated as \"Welbeza Solutions\" component is not installed on the machine."); //log
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + TenantName, "Tenant Settings for Tenant (" + TenantName + ") were not updated as \"Welbeza Solutions\" component is not installed on the machine.");
                }


            }
            catch (Exception ex)
            {
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Exception occurred in method \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\". Exception -> " + ex.Message); //log
                HotFixCommon.WriteToGlobalLog("Exception occurred in method \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\". Exception -> " + ex.Message);
            }
        }

        #region AddAppSettings

        /// <summary>
        /// Gathers five appSettings values from the registry and the install layout, writes them
        /// into the tenant's Web.Config, and adds secure cookie settings when the protocol is
        /// HTTPS.
        /// </summary>
        private void UpdateWebConfigAppSettings(string strInstallationDir, string tenantName)
        {
            string[] WebConfigKeyNames, WebConfigKeyValues;
            string strCommProtocol = null;
            string strInternetAddress = null;
            string strSolutions = null;
            string strWebServices = null;
            string strDeploymentMode = null;
            string strMigrationWebServiceMachineIP = "localhost"; //default
            // The tenant name is appended to the installation directory with no separator, so the
            // directory must end with one, for example C:\Inst\T1\Bin\ALCommonExtension.dll.
            string strALCommonExtensionPath = strInstallationDir + tenantName + @"\Bin\ALCommonExtension.dll";
            string strWebConfigFilePath = null;

            #region fetching values from registry to write
            HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", out strWebServices);
            HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out strSolutions);
            HotFixCommon.ReadWelbezaRegistry("Internet Address", out strInternetAddress);
            HotFixCommon.ReadWelbezaRegistry("Communication Protocol", out strCommProtocol);
            // The mode is SINGLE only when both flags are "1"; since the caller has already
            // checked SolutionsInstalled, in practice this depends on WebServicesInstalled. If
            // either value is left null, Equals throws and the caller's catch logs it.
            strDeploymentMode = (strSolutions.Equals("1") && strWebServices.Equals("1")) ? "SINGLE" : "MULTI";


            // The names and values are paired by index in AddAppSettingsInConfigFile, so the two
            // arrays must keep the same order and length.
            WebConfigKeyNames = new string[]{  "UploadAssemblyName"
                                         ,"CommunicationProtocol" 
                                         ,"InternetAddress" 
                                         ,"DeploymentMode" 
                                         ,"ServerInstallPath" 
                                        }; 
            WebConfigKeyValues = new string[]{ strALCommonExtensionPath
                                         ,strCommProtocol
                                         ,strInternetAddress
                                         ,strDeploymentMode
                                         ,strInstallationDir
                                        };
            #endregion

            #region Migration WebService settings IP
            // The value replaces the "localhost" default. It is passed on as the host that
            // localhost/ in URL values is swapped for, and a null or empty value leaves those URLs
            // unchanged.
            strMigrationWebServiceMachineIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices");
            #endregion

            #region Add/Update Common settings to Web.Config
            strWebConfigFilePath = strInstallationDir + tenantName + @"\Web.Config";
            AddAppSettingsInConfigFile(strWebConfigFilePath, WebConfigKeyNames, WebConfigKeyValues, strMigrationWebServiceMachineIP,tenantName);
            #endregion
            #region Additional setting for https
            if (strCommProtocol.ToUpper() == "HTTPS://")
            {
                if (File.Exists(strWebConfigFilePath))
                {                    
                    FileInfo TenantFileInfo = new System.IO.FileInfo(strWebConfigFilePath);

                    // Setting the attributes to 0 clears read-only and every other flag so that
                    // Save can write the file.
                    TenantFileInfo.Attributes = 0;
                    TenantFileInfo = null;

                    XmlDocument document = new XmlDocument();
                    XmlElement node = null;
                    // The file is loaded again here, so it already holds the appSettings changes
                    // saved by AddAppSettingsInConfigFile.
                    document.Load(strWebConfigFilePath);
                    // Without a system.web section nothing is changed and the file is not saved
                    // again.
                    XmlNode systemWeb = document.SelectSingleNode("configuration/system.web");
                    if (systemWeb != null)
                    {
                        node = (XmlElement)systemWeb.SelectSingleNode("httpCookies");
                        if (node == null)
                        {
                            node = document.CreateElement("httpCookies");
                            systemWeb.AppendChild(node);
                        }
                        // The httpCookies element is reused if it exists or appended if not, and
                        // these three attributes are set on it either way.
                        node.SetAttribute("httpOnlyCookies", "true");
                        node.SetAttribute("requireSSL", "true");
                        node.SetAttribute("lockItem", "true");
                        document.Save(strWebConfigFilePath);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        ///Function to add config keys in web.config and Configs.Xml files
        /// </summary>
        /// <param name="configFilePath"></param>
        /// <param name="ArrKeyNames"></param>
        /// <param name="ArrKeyValues"></param>
        /// <param name="webServiceMachineIP"></param>
        /// <param name="TenantName"></param>
        private void AddAppSettingsInConfigFile(string configFilePath, string[] ArrKeyNames, string[] ArrKeyValues, string webServiceMachineIP, string TenantName)
        {
            XmlDocument document = null;
            XmlNode appSettings = null;
            XmlNode key = null;
            XmlNodeList allChildNodes = null;
            int nIndex = 0;
            string strWebServicesURL = null;
            try
            {
                // The two arrays must be non-null, non-empty and of equal length, because values
                // are looked up by the key's position.
                if (ArrKeyNames == null || ArrKeyValues == null || ArrKeyNames.Length <= 0 || ArrKeyValues.Length <= 0 || ArrKeyNames.Length != ArrKeyValues.Length)
                {
                    throw new Exception("Invalid Key and Value arrays");
                }

                // A missing config file is skipped silently, with no error and no log entry.
                if (File.Exists(configFilePath))
                {
                    //make file writable
                    FileInfo TenantFileInfo = new System.IO.FileInfo(configFilePath);
                    TenantFileInfo.Attributes = 0;
                    TenantFileInfo = null;

                    //read file
                    document = new XmlDocument();
                    document.Load(configFilePath);
                    appSettings = document.SelectSingleNode("configuration/appSettings");
                    // Without an appSettings section the method returns before saving, so the URL
                    // and error-page rewrites below are skipped as well.
                    if (appSettings == null) return;
                    foreach (string sName in ArrKeyNames)
                    {
                        // The existing add element is looked up by its key attribute.
                        key = appSettings.SelectSingleNode("add[@key='" + sName + "']");
                        if (key == null)
                        {
                            // A missing key gets a new add element appended at the end of
                            // appSettings, with its key and value attributes.
                            key = document.CreateElement("add");
                            appSettings.AppendChild(key);
                            AddAttribute(document, key, "key", sName,TenantName);
                            AddAttribute(document, key, "value", ArrKeyValues[nIndex],TenantName);
                            
                        }
                        else
                        {
                            // An existing entry is updated in place, which requires that it
                            // already has a value attribute.
                            key.Attributes.GetNamedItem("value").Value = ArrKeyValues[nIndex];
                            Console.WriteLine("Value \"" + ArrKeyValues[nIndex] + "\" is added to the node with \"key\" attribute as \"" + key.Attributes.GetNamedItem("key").Value + "\"");
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Value \"" + ArrKeyValues[nIndex] + "\" is added to the node with \"key\" attribute as \"" + key.Attributes.GetNamedItem("key").Value + "\""); //log
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + TenantName, "Value \"" + ArrKeyValues[nIndex] + "\" is added to the node with \"key\" attribute as \"" + key.Attributes.GetNamedItem("key").Value + "\"");
                        }
                        // The index moves in step with the name loop so that each name gets the
                        // value at the same position.
                        nIndex = nIndex + 1;
                    }
                    key = null;

                    #region MigrationWebServiceMachineSettings

                    if (webServiceMachineIP != null)
                    {
                        if (!(webServiceMachineIP.ToUpper().Equals(@"localhost") || webServiceMachineIP.ToUpper().Equals(@"")))
                        {
                            // Every add element in appSettings is scanned here, not just the five
                            // keys written above.
                            allChildNodes = document.SelectNodes("configuration/appSettings/add");
                            foreach (XmlNode node in allChildNodes)
                            {
                                strWebServicesURL = node.Attributes.GetNamedItem("value").Value;
                                if (strWebServicesURL.ToUpper().Contains("LOCALHOST/"))
                                {
                                    strWebServicesURL = Regex.Replace(strWebServicesURL, "localhost/", webServiceMachineIP + "/", RegexOptions.IgnoreCase);
                                    node.Attributes.GetNamedItem("value").Value = strWebServicesURL;
                                    Console.WriteLine("\"" + strWebServicesURL + "\" is set a value for node with key \"" + node.Attributes.GetNamedItem("key").Value + "\"");
                                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "\"" + strWebServicesURL + "\" is set a value for node with key \"" + node.Attributes.GetNamedItem("key").Value + "\""); //log
                                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + TenantName, "\"" + strWebServicesURL + "\" is set a value for node with key \"" + node.Attributes.GetNamedItem("key").Value + "\"");
                                }
                            }
                        }
                    }
                    #endregion
                    #region update Files for concurent users
                    // Custom error pages get the tenant folder in their path, so
                    // /$TENANTNAME$/Error/404.aspx becomes /T1/Error/404.aspx; every error element
                    // must carry both statusCode and path.
                    allChildNodes = document.SelectNodes("configuration/system.webServer/httpErrors/error");
                    foreach (XmlNode node in allChildNodes)
                    {
                        string statusCode = node.Attributes.GetNamedItem("statusCode").Value;
                        string path = node.Attributes.GetNamedItem("path").Value;
                        if (path.ToUpper().Contains("/$TENANTNAME$/"))
                        {
                            path = path.Replace("/$TENANTNAME$/", "/" + TenantName + "/");
                            node.Attributes.GetNamedItem("path").Value = path;
                            Console.WriteLine("Error handler " + path + " is set for status code " + statusCode);
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Error handler " + path + " is set for status code " + statusCode); //log
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + TenantName, "Error handler " + path + " is set for status code " + statusCode);
                        }
                    }
                    #endregion
                    // The key updates, URL rewrites and error-page paths are all written in this
                    // single save.
                    document.Save(configFilePath);
                    key = null;
                    appSettings = null;
                    document = null;
                }
            }
            catch (Exception ex)
            {
                // Failures go back through UpdateWebConfigAppSettings to the catch in
                // UpdateTenantSettings, which logs them.
                throw ex;
            }
        }

        /// <summary>
        /// Add attribute to custom system config file
        /// </summary>
        /// <param name="document"></param>
        /// <param name="node"></param>
        /// <param name="attributeName"></param>
        /// <param name="attributeValue"></param>
        private static void AddAttribute(XmlDocument document, XmlNode node, string attributeName, string attributeValue, string TenantName)
        {
            XmlAttribute xmlAttribute = null;

            // InnerText escapes the value, so characters that are special in XML are stored as
            // text.
            xmlAttribute = document.CreateAttribute(attributeName);
            xmlAttribute.InnerText = attributeValue;
            node.Attributes.Append(xmlAttribute);

            Console.WriteLine("Attribute \"" + attributeName + "\" is created and value \"" + attributeValue + "\" is assigned to it.");
            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Attribute \"" + attributeName + "\" is created and value \"" + attributeValue + "\" is assigned to it.");//log
            HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + TenantName, "Attribute \"" + attributeName + "\" is created and value \"" + attributeValue + "\" is assigned to it.");
        }
        
        #endregion

        #region JSFile modification
        /// <summary>
        /// Replaces the tenant placeholder in the tenant's CustomControls_Common.js; a missing file
        /// is skipped silently.
        /// </summary>
        private void modifyJSForTenant(string strInstallationDir, string tenantName)
        {
            // The format puts separators between the parts itself, unlike the plain concatenation
            // used for Web.Config.
            string strCommonJSPath = string.Format("{0}\\{1}\\Common\\JS\\CustomControls_Common.js", strInstallationDir, tenantName);
            if (System.IO.File.Exists(strCommonJSPath))
            {
                removeReadAttributeForFile(strCommonJSPath);
                StreamReader reader = new StreamReader(strCommonJSPath);
                string JSContent = reader.ReadToEnd();
                reader.Close();

                // Every occurrence of the placeholder is replaced with the exact tenant name.
                JSContent = JSContent.Replace("$AL$TENANTNAME$AL$", tenantName);
                // With append false the file is truncated and rewritten, using the StreamWriter
                // default of UTF-8 without a byte order mark, whatever encoding the reader
                // detected.
                StreamWriter writer = new StreamWriter(strCommonJSPath, false);
                writer.Write(JSContent);
                writer.Close();
            }
        }

        /// <summary>
        /// Clears only the read-only bit and keeps every other attribute, unlike the Attributes = 0
        /// used for Web.Config.
        /// </summary>
        private void removeReadAttributeForFile(string filePath)
        {
            FileAttributes attributes;
            attributes = File.GetAttributes(filePath);
            attributes = attributes & ~FileAttributes.ReadOnly;
            File.SetAttributes(filePath, attributes);
        }

        #endregion


        #endregion

    }
}
