/*
 * Provides static helpers for a hotfix and migration installer. They read and write registry
 * values on the local machine, locate the installation, base, log, error and backup folders, build
 * versioned file names and read XML configuration files. They also call an infrastructure web
 * service, encrypt strings, and log or abort on failure. Most paths are built by appending folder
 * names to the registry's installed path and a version tag from the static MajorNumber,
 * MinorNumber, UpdateNumber and HotFixNumber properties, so those properties should be set before
 * the logging or backup helpers run. Web service URLs come from GetWSURL, which depends on
 * GetBasePath, the migration configuration file and the registry port. Failures are usually turned
 * into error XML by PrepareErrorXML and written to a timestamped file by WriteErrorToNTFS.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Net;
using System.Collections;
using System.Text;
using System.Linq;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;

using TorveRiaWS = HotFixCommonWorkSpace.TorveRiaWS;

namespace HotFixCommonWorkSpace
{
    /// <summary>
    /// All members are static apart from an empty instance constructor. State lives in static
    /// fields shared by every caller in the process, so version numbers set by one caller change
    /// the paths built for all others.
    /// </summary>
    public class HotFixCommon
    {
        /// <summary>
        /// Relative path under HKEY_LOCAL_MACHINE that ReadWelbezaRegistry opens read-only. Other
        /// methods spell the same key in upper case; that still matches, because registry key names
        /// are not case sensitive.
        /// </summary>
        private const string RegistryPath = "SOFTWARE\\Welbeza";
        ///Load balance entry in the Registry
        private const string LoadBalance = "LOADBALANCE";
        ///Non-Load balance entry in the Registry
        private const string NonLoadBalance = "NON-LOADBALANCE";
        ///List of components installed
        public const string ComponentList = "BusinessEventsServer Installed" + COMPONENTSEPARATOR + "CatalogerInstalled" + COMPONENTSEPARATOR + "FLVGenerator MediaProcessor Installed" + COMPONENTSEPARATOR + "Illustrator MediaProcessor Installed" + COMPONENTSEPARATOR + "ImageProcessor MediaProcessor Installed" + COMPONENTSEPARATOR + "InDesign MediaProcessor Installed" + COMPONENTSEPARATOR + "MediaServer Installed" + COMPONENTSEPARATOR + "MediaStreamingInstalled" + COMPONENTSEPARATOR + "MSOfficeProcessor MediaProcessor Installed" + COMPONENTSEPARATOR + "SolutionsInstalled" + COMPONENTSEPARATOR + "WebServicesInstalled";
        /// <summary>
        /// Separator that GetComponentsInstalled uses to split ComponentList. ComponentList is a
        /// compile-time constant, so the string above already holds the eleven registry value names
        /// joined by this character.
        /// </summary>
        public const string COMPONENTSEPARATOR = ";";
        ///Backup folder name
        public const string BackupFoldername = "OldInstallationBackup_Before_";
        ///Global Variables
        private static string m_MajorNumber = null;
        /// <summary>
        /// The four version parts are stored as strings and joined into folder and file names, such
        /// as the tag 8_2_U3_HF1. While unset they are null, and string concatenation treats null
        /// as empty text, so the tag becomes __U_HF.
        /// </summary>
        private static string m_MinorNumber = null;
        private static string m_UpdateNumber = null;
        private static string m_HotFixNumber = null;
        /// <summary>
        /// Key text used by Encrypt, Decrypt and the AES helpers. The static constructor fills it
        /// from the value m_HashKey under the encryption key subkey, and it stays null when that
        /// subkey or value is missing. It has no property, so only this class reads or changes it.
        /// </summary>
        private static string m_HashKey = null;
        /// <summary>
        /// Plain read-write wrappers with no validation. They must be set before
        /// getBuildFormatting, CreateBackupFolderPath, IsFileDroppedByInstaller or
        /// getNTFSMigrationConfigXMLName run, or those results carry empty version parts.
        /// </summary>
        public static string MajorNumber { get { return m_MajorNumber; } set { m_MajorNumber = value; } }
        public static string MinorNumber { get { return m_MinorNumber; } set { m_MinorNumber = value; } }
        public static string UpdateNumber { get { return m_UpdateNumber; } set { m_UpdateNumber = value; } }
        public static string HotFixNumber { get { return m_HotFixNumber; } set { m_HotFixNumber = value; } }
        
        //Log files
        public const string PostInstallationUpdateLog = "1_PostInstallationUpdateLog";
        /// <summary>
        /// The log names carry no extension. WriteLog appends .txt and places the file in the
        /// versioned Logs folder, and the numeric prefixes make the three files list in order 1, 2,
        /// 3.
        /// </summary>
        public const string TenantFolderUpdationLog = "2_TenantFolderUpdationLog";
        public const string UpdateInstallationSettingsLog = "3_UpdateInstallationSettingsLog";

        ///Maximum errors allowed before stopping the migration for each BPT
        public const int MaxErrorAllowed = 5;
        
        /// <summary>
        /// Migration folder name on the drive
        /// </summary>
        public const string MigrationInstallationFolder = "GARRETRA MOM Updates";
        /// <summary>
        /// HotFix folder name on the drive
        /// </summary>
        public const string HotFixInstallationFolder = "BRALAVEL HotFixes";
        /// <summary>
        /// Migration logs folder name on the drive
        /// </summary>
        public const string MigrationLogsFolder = "MIGRATIONLOGS";

        /// <summary>
        /// HotFix logs folder name on the drive
        /// </summary>
        public const string HotFixLogsFolder = "HOTFIXLOGS";

        /// <summary>
        /// Padding string to be appened while encrypting the string and subsequently remove it before decypting the string.
        /// </summary>
        public const string ENCRYPTION_PADDING = "NEWENC6X";

        /// <summary>
        /// Constructor
        /// </summary>
        public HotFixCommon()
        {
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static HotFixCommon()
        {
            // Runs once, before the first use of any static member, and loads the encryption key.
            // A missing subkey or value only leaves the key null. An exception thrown while
            // reading the registry surfaces as a TypeInitializationException on every later use of
            // the class. The empty check is always true here because the field initializer has
            // just set the key to null.
            if (String.IsNullOrEmpty(m_HashKey))
                ReadNonAssetlnikRegistry("SOFTWARE\\WELBEZA\\BRALAVELEncryptionKey", "m_HashKey", out m_HashKey);
        }

        /// <summary>
        /// To get the list of Tenants
        /// </summary>
        /// <param name="tenantList"></param>
        /// <returns></returns>
        public static string GetTenantList(out string[] tenantList)
        {
            // Returns null on success and fills tenantList with the Name attribute of each
            // TenantList/Tenant element, in document order. A non-null error string from the
            // service is returned unchanged and tenantList stays null. Any exception becomes the
            // error XML text from PrepareErrorXML and is returned rather than thrown.
            TorveRiaWS.InfrastructureService objService = null;
            XPathNodeIterator itrTenants = null;
            XPathDocument xpDocResult = null;
            string sTenantListXML = null;
            string sErrorMsg = null;
            int i = 0;

            // An out parameter must be assigned on every path. Starting at null means callers see
            // null whenever the service reports an error or an exception occurs before the array
            // is built.
            tenantList = null;

            try
            {
                objService = new TorveRiaWS.InfrastructureService();                
                // GetWSURL resolves the host and port from the migration configuration and the
                // registry. It can throw, and the catch below turns that into returned error XML.
                objService.Url = GetWSURL("TorveRiaWS.asmx");                
                // The code treats a null return as success; the tenant XML arrives through the ref
                // argument.
                sErrorMsg = objService.GetAllTenants(ref sTenantListXML);
                if (sErrorMsg == null)
                {
                    xpDocResult = new XPathDocument(new StringReader(sTenantListXML));
                    itrTenants = xpDocResult.CreateNavigator().Select("TenantList/Tenant");
                    // Count gives the number of matched nodes without moving the iterator, so the
                    // array is sized exactly. Example: <TenantList><Tenant Name="A"/><Tenant
                    // Name="B"/></TenantList> yields {"A", "B"}. A Tenant element without a Name
                    // attribute contributes an empty string.
                    tenantList = new string[itrTenants.Count];
                    
                    while (itrTenants.MoveNext())
                        tenantList[i++] = itrTenants.Current.GetAttribute("Name", "");
                    return sErrorMsg;
                }
                return sErrorMsg;                
            }
            catch (Exception Exp)
            {
                // MethodBase.GetCurrentMethod().Name yields the enclosing method's name, which
                // fills FUNCTIONNAME in the error XML. Every other logging catch in this class
                // names its method the same way.
                return PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// To Get the Setting value from the WS
        /// </summary>
        /// <param name="TenantName"></param>
        /// <param name="SettingName"></param>
        /// <param name="SettingValue"></param>
        /// <returns></returns>
        public static string GetTenantSettings(string TenantName, string SettingName, ref string SettingValue)
        {
            // Fetches the tenant's configuration XML and copies the text of
            // CONFIGURATION/<SettingName> into SettingValue. SettingValue stays null when the
            // service reports an error or the element is absent. The service error string is
            // returned, and null means success. There is no catch, so network, URL and XML parse
            // exceptions reach the caller. SettingName is inserted into the XPath as given, so it
            // can also be a nested path such as Section/Item.
            TorveRiaWS.InfrastructureService objService = null;
            string sErrMsg = null;
            string sXML = null;
            XPathDocument xpDocResult = null;
            SettingValue = null;

            objService = new TorveRiaWS.InfrastructureService();                
            objService.Url = GetWSURL("TorveRiaWS.asmx");
            sErrMsg = objService.GetTenantXml(TenantName, ref sXML);
            if (sErrMsg == null)
            {
                xpDocResult = new XPathDocument(new StringReader(sXML));
                // The node is selected twice, once to test that it exists and again to read Value.
                // Value is the concatenated text of the element and all its descendants.
                if (xpDocResult.CreateNavigator().SelectSingleNode("CONFIGURATION/" + SettingName) != null)
                    SettingValue = xpDocResult.CreateNavigator().SelectSingleNode("CONFIGURATION/" + SettingName).Value;
            }
            return sErrMsg;
        }

        /// <summary>
        /// To Write the Log files
        /// </summary>
        /// <param name="LogFileName"></param>
        /// <param name="Data"></param>
        public static void WriteLog(string LogFileName, string Data)
        {
            // Appends Data between two dashed lines to <installation
            // dir>Logs\HOTFIXLOGS_<version>\Logs\<LogFileName>.txt, creating the folder first if
            // needed. Failures are written out as an error XML file. If writing that file also
            // fails, its exception escapes from the catch.
            string FilePath = null;
            string InstallationDir = null;
            try
            {
                //Get the Installation Directory
                InstallationDir = GetInstallationDir();
                // The folder fragment is recomputed on each use and gives the same text as long as
                // the version properties do not change mid-call. A null installation directory
                // concatenates as empty, which leaves a path relative to the current working
                // directory.
                if (!Directory.Exists(InstallationDir + prepareLogsFolderPath()))
                    Directory.CreateDirectory(InstallationDir + prepareLogsFolderPath());

                FilePath = InstallationDir + prepareLogsFolderPath() + LogFileName + ".txt";

                // Each AppendAllText call opens the file, creating it if absent, and closes it
                // again. The resulting block is a newline, dashes, newline, Data, newline, dashes
                // and a final newline.
                File.AppendAllText(FilePath, Environment.NewLine);
                File.AppendAllText(FilePath, "-------------------------------------------------------------------");
                File.AppendAllText(FilePath, Environment.NewLine);
                File.AppendAllText(FilePath, Data);
                File.AppendAllText(FilePath, Environment.NewLine);
                File.AppendAllText(FilePath, "-------------------------------------------------------------------");
                File.AppendAllText(FilePath, Environment.NewLine);
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// To Read the Registry Values from the Welbeza Registry
        /// </summary>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        public static string ReadWelbezaRegistry(string KeyName, out string KeyValue)
        {
            // Returns null on success and puts the string value into KeyValue. Otherwise it
            // returns a short message and leaves KeyValue null. The path is fixed to RegistryPath
            // under HKEY_LOCAL_MACHINE. A value stored as a non-string type, such as a DWORD,
            // makes the cast throw InvalidCastException, which is rethrown to the caller.
            Microsoft.Win32.RegistryKey RegValue = null;
            KeyValue = null;
            try
            {
                RegValue = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryPath);
                if (RegValue == null)
                    return "Registry path not found.";
                KeyValue = (string)RegValue.GetValue(KeyName);
                if (KeyValue == null)
                    return "Registry key not found.";
                return null;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                // Closing in finally releases the registry handle on every path, including the
                // early returns and the rethrow.
                if (RegValue != null)
                    RegValue.Close();
            }
        }

        /// <summary>
        /// To Read Registry Values from non-Welbeza Registry path
        /// </summary>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        public static string ReadNonAssetlnikRegistry(string RegistryPath, string KeyName, out string KeyValue)
        {
            // Same contract as ReadWelbezaRegistry, but the subkey path relative to
            // HKEY_LOCAL_MACHINE is supplied by the caller. The static constructor and both AES
            // helpers use it to load keys and ignore the returned message, so a missing value only
            // shows up as a null key.
            Microsoft.Win32.RegistryKey RegValue = null;
            KeyValue = null;
            try
            {
                RegValue = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryPath);
                if (RegValue == null)
                    return "Registry path not found.";
                KeyValue = (string)RegValue.GetValue(KeyName);
                if (KeyValue == null)
                    return "Registry key not found.";
                return null;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                if (RegValue != null)
                    RegValue.Close();
            }
        }

        /// <summary>
        /// Get's the installation directory from the Registry
        /// </summary>
        /// <returns></returns>
        public static string GetInstallationDir()
        {
            // Returns the Installed Path registry value, or null when the key or value is missing.
            // Nearly every path in this class appends folder names straight onto this result, so
            // those paths are only well formed when the stored value ends with a backslash. With
            // D:\App\, for example, the log folder becomes D:\App\Logs\....
            string sReturn = null;
            string InstallationDir = null;
            sReturn = ReadWelbezaRegistry("Installed Path", out InstallationDir);
            return (String.IsNullOrEmpty(sReturn) ? InstallationDir : null);
        }

        /// <summary>
        /// To Get the Deployment Mode from the installation directory
        /// </summary>
        /// <param name="InstallationDir"></param>
        /// <returns></returns>
        public static string GetDeploymentMode(string InstallationDir)
        {
            // The mode depends only on whether the XML file under Configuration\XML exists in the
            // given directory: absent gives LOADBALANCE and present gives NON-LOADBALANCE.
            // InstallationDir is concatenated directly, so it needs a trailing backslash.
            string FilePath = null;
            //Get the complete file path
            FilePath = InstallationDir + "Configuration\\XML\\Welbeza.xml";
            if (!File.Exists(FilePath))
                return LoadBalance;
            else
                return NonLoadBalance;
        }

        /// <summary>
        /// To Get the Components Installed from the Registry
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetComponentsInstalled()
        {
            // Checks each of the eleven names in ComponentList against the registry and returns a
            // Hashtable mapping every name found to its stored string, such as "1". Names with no
            // registry value are left out, so a machine with only web services and solutions
            // recorded yields two entries. Registry exceptions, including those from non-string
            // values, are rethrown.
            Hashtable htComponentInstalled = null;
            string[] ComponentArray = null;
            string ComponentData = null;
            string sReturn = null;
            
            try
            {
                if (!String.IsNullOrEmpty(ComponentList))
                {
                    // RemoveEmptyEntries drops empty pieces, so a doubled or trailing separator
                    // would not add blank names. Names such as "MediaServer Installed" keep their
                    // spaces, because only the semicolon splits.
                    ComponentArray = ComponentList.Split(COMPONENTSEPARATOR.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // The capacity equals the number of names. Hashtable.Add throws on a duplicate
                    // key, but each name in the constant list is distinct.
                    htComponentInstalled = new Hashtable(ComponentArray.Length);
                    foreach (String strComponentName in ComponentArray)
                    {
                        sReturn = ReadWelbezaRegistry(strComponentName, out ComponentData);
                        if (String.IsNullOrEmpty(sReturn))
                        {
                            //Add the validation data into the hashtable
                            htComponentInstalled.Add(strComponentName, ComponentData);
                        }
                    }//End foreach
                }
                return htComponentInstalled;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// To Obtain Complete Path for the Migration Configuration XML File
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetMigrationConfigurationFilePath(string FileName)
        {
            //MigrationConfiguration File is present in  GARRETRA MOM Updates folder
            if (FileName == "MigrationConfiguration")
                return GetBasePath() + "GARRETRA MOM Updates\\" + FileName + ".xml";
            else
                return GetInstallationDir() + "BRALAVEL HotFixes\\" + FileName + ".xml";
        }

        /// <summary>
        /// To Encrypt the given string using Welbeza's hash key
        /// </summary>
        /// <param name="StringToEncrypt"></param>
        /// <returns></returns>
        public static string Encrypt(string StringToEncrypt)
        {
            // Encodes through a new ALENCODELib EncodeClass object on each call, using the key
            // loaded by the static constructor. Decrypt must use the same key for a round trip to
            // give back the original text. Any failure from the encoder is rethrown.
            string sReturn = null;
            try
            {
                ALENCODELib.EncodeClass EncodeObj = new ALENCODELib.EncodeClass();
                sReturn = EncodeObj.EncodeString(StringToEncrypt, m_HashKey);
                return sReturn;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// To Decrypt the given string using Welbeza hash key
        /// </summary>
        /// <param name="StringToDecrypt"></param>
        /// <returns></returns>
        public static string Decrypt(string StringToDecrypt)
        {
            // Reverses Encrypt with the same object type and key. It is separate from
            // decryptStringUsingAES256, which adds and checks its own marker.
            string sReturn = null;
            try
            {
                ALENCODELib.EncodeClass EncodeObj = new ALENCODELib.EncodeClass();
                sReturn = EncodeObj.DecodeString(StringToDecrypt, m_HashKey);
                return sReturn;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// To Read From MigrationConfiguration.xml
        /// </summary>
        /// <param name="Xpath"></param>
        /// <returns></returns>
        public static string ReadMigrationConfiguration(string Xpath)
        {
            // Loads the migration configuration file from <base path>GARRETRA MOM Updates\ and
            // returns the string value of the first node matching Xpath. Returns null when the
            // file is missing or nothing matches. A parse error or an invalid XPath is rethrown.
            // The file is parsed again on every call. Because the path comes from GetBasePath,
            // each read also reads registry flags and one or more config files.
            XPathDocument xpMigration = null;
            string MigrationConfigurationFilePath = null;
            try
            {
                //Get the complete path of the Migration Configuration file
                MigrationConfigurationFilePath = GetMigrationConfigurationFilePath("MigrationConfiguration");
                // A missing file is treated like a missing value, so GetWSURL falls back to
                // localhost when the migration configuration is not present.
                if (File.Exists(MigrationConfigurationFilePath))
                {
                    xpMigration = new XPathDocument(MigrationConfigurationFilePath);
                    if (xpMigration.CreateNavigator().SelectSingleNode(Xpath) == null)
                        return null;
                    else
                        return xpMigration.CreateNavigator().SelectSingleNode(Xpath).Value;
                }
                return null;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// To Abort the Installer / Post-Configurator
        /// </summary>
        /// <param name="Message"></param>
        public static void AbortInstaller(string Message)
        {
            // Shows the message, then kills processes once OK is pressed. The parent process is
            // found through the Process performance counter "Creating Process ID" for the instance
            // named after the current process. When the parent's name contains SETUP, both the
            // parent and the current process are killed; otherwise only the current one is. Errors
            // such as a missing counter are logged and swallowed, so the caller keeps running when
            // the abort fails.
            try
            {
                // NextValue returns a float; the cast to Int32 turns it into the parent process ID
                // used below.
                PerformanceCounter pCounter = new PerformanceCounter("Process", "Creating Process ID", System.Diagnostics.Process.GetCurrentProcess().ProcessName);
                Process ProcessLogonUI = Process.GetProcessById((Int32)pCounter.NextValue());
                Int32 ProcessId = ProcessLogonUI.Id;
                Process ProcessAwaitingLogonUI = Process.GetProcessById(ProcessId);
                // ToUpper makes the test ignore case, so parents named setup or Setup64 both
                // match.
                if (ProcessAwaitingLogonUI.ProcessName.ToUpper().Contains("SETUP"))
                {
                    // MessageBox.Show with only text shows a single OK button and blocks until the
                    // box is closed. Closing the box also returns OK, so the kill branch runs
                    // either way.
                    DialogResult Result = MessageBox.Show("Aborting migration process as following execption occured. \r\n Exception :" + Message);
                    if (Result == DialogResult.OK)
                    {
                        // The parent is killed first. Killing the current process ends this
                        // method, so when the abort succeeds the caller of AbortInstaller never
                        // resumes.
                        ProcessAwaitingLogonUI.Kill();
                        ProcessLogonUI = Process.GetCurrentProcess();
                        ProcessLogonUI.Kill();
                    }
                }
                else
                {
                    DialogResult Result = MessageBox.Show("Aborting the process as following execption occured. \r\n Exception :" + Message);
                    if (Result == DialogResult.OK)
                    {
                        ProcessLogonUI = Process.GetCurrentProcess();
                        ProcessLogonUI.Kill();
                    }
                }
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// To Prepare Error XML
        /// </summary>
        /// <param name="ExcepObj"></param>
        /// <param name="message"></param>
        /// <param name="FunctionName"></param>
        /// <returns></returns>
        public static string PrepareErrorXML(Exception ExcepObj, string message, string FunctionName)
        {
            // Builds one <ERROR> element as text. It starts with FUNCTIONNAME. Then comes either
            // MESSAGE from the message argument when ExcepObj is null, or MESSAGE, STACKTRACE,
            // SOURCE and INNEREXCEPTION from the exception. DATEOFERROR with local time parts
            // closes the element. GetTenantList returns this text, and other methods pass it to
            // WriteErrorToNTFS.
            StringBuilder sbErrorContent = null;
            sbErrorContent = new StringBuilder(200);

            sbErrorContent.Append("<ERROR>");
            sbErrorContent.Append("<FUNCTIONNAME>" + FunctionName + "</FUNCTIONNAME>");
            if (ExcepObj == null)
            {
                sbErrorContent.Append("<MESSAGE>" + message + "</MESSAGE>");
            }
            else
            {
                sbErrorContent.Append("<MESSAGE>" + ExcepObj.Message + "</MESSAGE>");
                sbErrorContent.Append("<STACKTRACE>" + ExcepObj.StackTrace + "</STACKTRACE>");
                sbErrorContent.Append("<SOURCE>" + ExcepObj.Source + "</SOURCE>");
                // InnerException is concatenated through its ToString, so a nested exception adds
                // its full text, including its own stack trace. A null inner exception adds
                // nothing.
                sbErrorContent.Append("<INNEREXCEPTION>" + ExcepObj.InnerException + "</INNEREXCEPTION>");
            }
            // Each time part is an unpadded number, so a time of 9:05 is written as HOUR 9 and
            // MINUTE 5.
            sbErrorContent.Append("<DATEOFERROR>");
            sbErrorContent.Append("<DAY>" + DateTime.Now.Day.ToString() + "</DAY>");
            sbErrorContent.Append("<MONTH>" + DateTime.Now.Month.ToString() + "</MONTH>");
            sbErrorContent.Append("<YEAR>" + DateTime.Now.Year.ToString() + "</YEAR>");
            sbErrorContent.Append("<HOUR>" + DateTime.Now.Hour.ToString() + "</HOUR>");
            sbErrorContent.Append("<MINUTE>" + DateTime.Now.Minute.ToString() + "</MINUTE>");
            sbErrorContent.Append("<SECOND>" + DateTime.Now.Second.ToString() + "</SECOND>");
            sbErrorContent.Append("</DATEOFERROR>");
            sbErrorContent.Append("</ERROR>");

            return sbErrorContent.ToString();
        }

        /// <summary>
        /// To Write the Error messages to NTFS
        /// </summary>
        /// <param name="ErrorXML"></param>
        public static void WriteErrorToNTFS(string ErrorXML)
        {
            // Writes ErrorXML to <installation
            // dir>Logs\HOTFIXLOGS_<version>\Errors\Error_<day>_<month>_<year>_<hour>_<minute>_<second>.xml,
            // creating the Errors folder when needed. WriteAllText replaces any existing file of
            // that name. Exceptions are rethrown. Most callers invoke this from inside their own
            // catch block, so a failure here escapes from those callers too.
            string FilePath = null;
            string InstallationDir = null;
            try
            {
                //Get the Installation Directory
                InstallationDir = GetInstallationDir();
                // The file path is computed before the folder check. Both use the same version
                // tag, so the folder created below is the one the file is written into.
                FilePath = InstallationDir + prepareErrorLogsFolderPath() + "Error_" + getFileName() + ".xml";
                //Updating the Xml File
                if (Directory.Exists(InstallationDir + prepareErrorLogsFolderPath()))
                    File.WriteAllText(FilePath, ErrorXML);
                else
                {
                    Directory.CreateDirectory(InstallationDir + prepareErrorLogsFolderPath());
                    File.WriteAllText(FilePath, ErrorXML);
                }
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        ///<summary>
        /// Method To Write To Global Log
        /// </summary> 
        /// <param name="Message"></param>
        public static void WriteToGlobalLog(string Message)
        {
            // Appends Message between dashed lines to one shared log per version under
            // <installation dir>Logs\HOTFIXLOGS_<version>\Logs\. The file name is a fixed prefix
            // followed directly by the version tag, with no separator, then .txt, for example the
            // prefix plus 8_2_U3_HF1.txt. Failures become an error XML file, as in WriteLog.
            string InstallationDir = null;
            string FilePath = null;

            try
            {
                //Get the Installation Directory
                InstallationDir = GetInstallationDir();
                //Get the absolute path filename
                FilePath = InstallationDir + prepareLogsFolderPath() + "WelbezaHotFixLog" + getBuildFormatting() + ".txt";
                if (!Directory.Exists(InstallationDir + prepareLogsFolderPath()))
                    Directory.CreateDirectory(InstallationDir + prepareLogsFolderPath());

                File.AppendAllText(FilePath, Environment.NewLine);
                File.AppendAllText(FilePath, "-------------------------------------------------------------------");
                File.AppendAllText(FilePath, Environment.NewLine);
                File.AppendAllText(FilePath, Message);
                File.AppendAllText(FilePath, Environment.NewLine);
                File.AppendAllText(FilePath, "-------------------------------------------------------------------");
                File.AppendAllText(FilePath, Environment.NewLine);
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// To fetch the installation version numbers of Welbeza present on machine.
        /// </summary>
        /// <param name="MajorNum"></param>
        /// <param name="MinorNum"></param>
        /// <param name="UpdateNum"></param>
        /// <param name="HotFixNum"></param>
        public static void getInstallationVersion(out string MajorNum, out string MinorNum, out string UpdateNum, out string HotFixNum)
        {
            // Reads the hotfix list XML from the HotFixInstallationFolder under the installation
            // directory. It returns the New* version attributes of the entry whose Order equals
            // the number of entries. All four outputs start null and stay null when no entry
            // matches. An empty list, a missing or unreadable file, or a non-numeric Order leads
            // to AbortInstaller.
            string InstallationDir = null;
            string BRALAVELHotFixesListConfigXMLFile = null;
            XmlDocument xmlDocMigrationList=null;
            XPathNavigator xpNavMigrationList=null;
            XPathNodeIterator itrMigrationList=null;
            int iOrder=-1;

            MajorNum = null;
            MinorNum = null;
            UpdateNum = null;
            HotFixNum = null;

            try
            {
                //Get the installation Directory
                InstallationDir = GetInstallationDir();
                BRALAVELHotFixesListConfigXMLFile = GetMigrationConfigurationFilePath("BRALAVELHotFixesList");                
                xmlDocMigrationList = new XmlDocument();
                xmlDocMigrationList.Load(BRALAVELHotFixesListConfigXMLFile);
                xpNavMigrationList = xmlDocMigrationList.CreateNavigator();
                itrMigrationList = xpNavMigrationList.Select("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix");

                // If AbortInstaller fails and returns, the loop below finds no nodes and the
                // outputs stay null.
                if (itrMigrationList.Count == 0)
                    AbortInstaller("No HotFix entry is present in \"BRALAVELHotFixesList.xml\" hence, aborting installer.");

                while (itrMigrationList.MoveNext())
                {
                    // GetAttribute returns an empty string for a missing Order. Convert.ToInt16
                    // throws FormatException for empty or non-numeric text and OverflowException
                    // outside the Int16 range, and the catch turns either into an abort.
                    iOrder = Convert.ToInt16(itrMigrationList.Current.GetAttribute("Order",""));
                    // Only the entry whose Order attribute equals the total number of entries is
                    // used. For three WelbezaHotFix nodes, the node with Order="3" supplies the
                    // version numbers. If no node matches, all four outputs stay null.
                    if (iOrder == itrMigrationList.Count)
                    {
                        // If several entries carry the matching Order, later matches overwrite the
                        // outputs, so the last one in document order wins.
                        MajorNum = itrMigrationList.Current.GetAttribute("NewVersionMajorNumber","");
                        MinorNum = itrMigrationList.Current.GetAttribute("NewVersionMinorNumber","");
                        UpdateNum = itrMigrationList.Current.GetAttribute("NewVersionUpdateNumber","");
                        HotFixNum = itrMigrationList.Current.GetAttribute("NewVersionHotFixNumber", "");                        
                    }
                }//End while     
            }
            catch (Exception Exp)
            {               
                // Only Exp.Message goes into the dialog text; the exception itself is not written
                // to an error file here.
                AbortInstaller("Unable to obtain the Installation Version as following exception occured." + 
                               "Exception ->" + Exp.Message + System.Environment.NewLine + 
                               "Hence, aborting the installer.");
            }
        }
        
        ///<summary>
        /// To get the value from the specified key.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="KeyName"></param>
        /// <param name="AttributeName"></param>
        /// <returns></returns>
        public static string getValueFromBackupFile(string FilePath, string KeyName, string AttributeName)
        {
            // Reads a value from an XML file. When the path appears in the installer's backup
            // list, the backed-up copy is read instead, with the installation directory prefix
            // swapped for the backup folder. Example: with D:\App\ and version 8_2_U3_HF1,
            // D:\App\ALServices\Web.Config becomes
            // D:\App\OldInstallationBackup_Before_8_2_U3_HF1\ALServices\Web.Config. Returns the
            // attribute when AttributeName is given, otherwise the node text.
            XPathDocument xpDocBackup = null;
            try
            {
                if (IsFileDroppedByInstaller(FilePath))
                    FilePath = FilePath.Replace(GetInstallationDir(), CreateBackupFolderPath() + "\\");

                xpDocBackup = new XPathDocument(FilePath);
                if (xpDocBackup.CreateNavigator().SelectSingleNode(KeyName) != null)
                {
                    if (!String.IsNullOrEmpty(AttributeName))
                        return xpDocBackup.CreateNavigator().SelectSingleNode(KeyName).GetAttribute(AttributeName, "");
                    else
                        return xpDocBackup.CreateNavigator().SelectSingleNode(KeyName).Value;
                }
                // An empty string is returned both for a missing node and after a logged failure.
                // Callers cannot tell these apart from the return value; only the error log shows
                // which happened.
                return "";
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                return "";
            }
        }

        /// <summary>
        /// To Dump the Data Migration Errors in to Log files
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="ClassName"></param>
        /// <param name="TenantName"></param>
        /// <param name="Error_Type"></param>
        public static void DumpDataMigrationError(string Message, string ClassName, string TenantName, ErrorType Error_Type)
        {
            // Appends one record per call to <tenant>_DataMigrationErrorLog.txt in the versioned
            // Errors folder. The record is a line of asterisks, then an <ERROR> element holding
            // ERROR_MESSAGE, an optional CLASSNAME and ERROR_TYPE, then a closing asterisk line.
            // CLASSNAME is omitted when ClassName is null or empty. Failures are logged through
            // WriteErrorToNTFS rather than thrown.
            string sFileName = null;
            string InstallationDir = null;
            string ErrorContent = null;

            try
            { 
                //Get the File Name
                sFileName = TenantName + "_DataMigrationErrorLog.txt";
                // Despite its name, this variable holds the full Errors folder path; the file name
                // is appended to it below.
                InstallationDir = GetInstallationDir() + prepareErrorLogsFolderPath();
                if (!Directory.Exists(InstallationDir))
                    Directory.CreateDirectory(InstallationDir);

                ErrorContent += Environment.NewLine;
                ErrorContent = "**************************************************************************";
                ErrorContent += Environment.NewLine;
                ErrorContent += "<ERROR>";
                ErrorContent += "<ERROR_MESSAGE>" + Message + "</ERROR_MESSAGE>";
                if (!String.IsNullOrEmpty(ClassName))
                    ErrorContent += "<CLASSNAME>" + ClassName + "</CLASSNAME>";

                // The enum is written through its ToString, so ErrorType.FatalError is stored as
                // FatalError, and an undefined numeric value is stored as its number.
                ErrorContent += "<ERROR_TYPE>" + Error_Type + "</ERROR_TYPE>";
                ErrorContent += "</ERROR>";
                ErrorContent += Environment.NewLine;
                ErrorContent += "**************************************************************************";
                ErrorContent += Environment.NewLine;

                // An extra newline is added before and after each record, so consecutive records
                // are separated by blank lines.
                File.AppendAllText(InstallationDir + sFileName, Environment.NewLine + ErrorContent + Environment.NewLine);
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }            
        }

        /// <summary>
        /// To Prepare the Log folder name
        /// </summary>
        /// <returns></returns>
        public static string prepareLogsFolderPath()
        {
            // Relative path fragment ending in a backslash. For version 8, 2, update 3, hotfix 1
            // it is Logs\HOTFIXLOGS_8_2_U3_HF1\Logs\. Callers prepend the installation directory
            // and append a file name.
            return @"Logs\" + HotFixLogsFolder + "_" + getBuildFormatting() + @"\Logs\";
        }

        /// <summary>
        /// To Prepare the Error log folder name
        /// </summary>
        /// <returns></returns>
        public static string prepareErrorLogsFolderPath()
        {
            // Same versioned root as the logs fragment but ending in Errors\, for example
            // Logs\HOTFIXLOGS_8_2_U3_HF1\Errors\. WriteErrorToNTFS and DumpDataMigrationError
            // write here.
            return @"Logs\" + HotFixLogsFolder + "_" + getBuildFormatting() + @"\Errors\";
        }

        /// <summary>
        /// To Prepare the Backup Folder Path
        /// </summary>
        /// <returns></returns>
        public static string CreateBackupFolderPath()
        {
            // Returns the pre-installation backup folder with no trailing backslash, for example
            // D:\App\OldInstallationBackup_Before_8_2_U3_HF1, so callers add a backslash before
            // subpaths. When the installation directory cannot be read, the result is a relative
            // name, because null concatenates as empty.
            return GetInstallationDir() + BackupFoldername + MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber;
        }

        /// <summary>
        /// Call this method to obtain the name of the Tenant specific Upgrade Log file.
        /// </summary>
        /// <param name="TenantName"></param>
        /// <param name="xpNavCurrentNode"></param>
        /// <returns></returns>
        public static string getTenantLogFileName(string TenantName, XPathNavigator xpNavCurrentNode)
        {
            // Builds the per-tenant migration log name from the Old* and New* attributes of one
            // hotfix list entry. Major and minor are joined with no separator: tenant T1 moving
            // from 8, 1, U2, HF0 to 8, 2, U0, HF1 gives T1_81_U2_HF0_To_82_U0_HF1_MigrationLog.
            // Missing attributes become empty text, and no extension is added.
            string LogFileName = null;
            LogFileName = TenantName + "_" +
                               xpNavCurrentNode.GetAttribute("OldVersionMajorNumber", "") +
                               xpNavCurrentNode.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                               xpNavCurrentNode.GetAttribute("OldVersionUpdateNumber", "") + "_HF" +
                               xpNavCurrentNode.GetAttribute("OldVersionHotFixNumber", "");

            LogFileName = LogFileName + "_To_" +
                          xpNavCurrentNode.GetAttribute("NewVersionMajorNumber", "") +
                          xpNavCurrentNode.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                          xpNavCurrentNode.GetAttribute("NewVersionUpdateNumber", "") + "_HF" +
                          xpNavCurrentNode.GetAttribute("NewVersionHotFixNumber", "") +
                          "_MigrationLog";
            return LogFileName;
        }

        /// <summary>
        /// To prepare the Data Migration solution list config file name
        /// </summary>
        /// <param name="xpNavCurrentNode"></param>
        /// <returns></returns>
        public static string getDataMigrationSolutionListConfigXMLName(XPathNavigator xpNavCurrentNode)
        {
            // Same naming scheme as getTenantLogFileName, with a fixed prefix and an .xml suffix.
            // Moving from 8, 1, U2, HF0 to 8, 2, U0, HF1 gives
            // MigrationSolutionListConfiguration_From_81_U2_HF0_To_82_U0_HF1.xml.
            string strFilename = null;
            strFilename = "MigrationSolutionListConfiguration_From_" +
                                       xpNavCurrentNode.GetAttribute("OldVersionMajorNumber", "") +
                                       xpNavCurrentNode.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                                       xpNavCurrentNode.GetAttribute("OldVersionUpdateNumber", "") + "_HF" +
                                       xpNavCurrentNode.GetAttribute("OldVersionHotFixNumber", "");
             strFilename = strFilename + "_To_" +
                               xpNavCurrentNode.GetAttribute("NewVersionMajorNumber", "") +
                               xpNavCurrentNode.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                               xpNavCurrentNode.GetAttribute("NewVersionUpdateNumber", "") + "_HF" +
                               xpNavCurrentNode.GetAttribute("NewVersionHotFixNumber", "") +
                               ".xml";
            return strFilename;
        }

        /// <summary>
        /// To Get the WebService's machine's Shared drive path
        /// </summary>
        /// <returns></returns>
        public static string GetWebServiceMachineSharedDrivePath()
        {
            // Asks the infrastructure service at the URL from GetWSURL for its shared drive path
            // and returns the answer unchanged. Exceptions are not caught.
            TorveRiaWS.InfrastructureService objService = null;
            objService = new TorveRiaWS.InfrastructureService();
            objService.Url = GetWSURL("TorveRiaWS.asmx");
            return objService.GetWebServiceSharedDrivePath();
        }

        /// <summary>
        /// To Get the WebService's machine's Shared drive path
        /// </summary>
        /// <param name="WSMachineIP"></param>
        /// <returns></returns>
        public static string GetWebServiceMachineSharedDrivePath(string WSMachineIP)
        {
            // Same call, aimed at the given machine address. A null or empty address falls back to
            // localhost, and the registry port is still added.
            TorveRiaWS.InfrastructureService objService = null;
            objService = new TorveRiaWS.InfrastructureService();
            objService.Url = GetWSURL("TorveRiaWS.asmx", WSMachineIP);
            return objService.GetWebServiceSharedDrivePath();
        }

        /// <summary>
        /// To Get the Base path for the installed components
        /// </summary>
        /// <returns></returns>
        public static string GetBasePath()
        {
            // Finds the shared drive root from the SHAREDDRIVEROOT appSettings entry of a config
            // file chosen by which components the registry marks "1" or "0", and otherwise falls
            // back to the installation directory. Web services only: ALServices\Web.Config. No web
            // services: ClientTemplate\Web.Config, then Binaries\BusinessEventsService.exe.config,
            // then ALMediaServices\Web.Config, each tried only when its component is "1". Web
            // services plus any other component: ALServices\Web.Config. Exceptions such as a
            // missing config file are logged and rethrown.
            string iloGARRETRASolutions = null;
            string webServices = null;
            string iloGARRETRABusinessEvent = null;
            string mediaServer = null;
            string basePath = null;
            string BasePathValue = null;
            XmlDocument xmlDocWebServicesweb = null;
            
            try
            {
                //to get installed components
                ReadWelbezaRegistry("WebServicesInstalled", out webServices);
                // Return messages are ignored. A missing value leaves its variable null, and null
                // equals neither "0" nor "1", so that component counts as neither installed nor
                // absent in the tests below.
                ReadWelbezaRegistry("SolutionsInstalled", out iloGARRETRASolutions);
                ReadWelbezaRegistry("BusinessEventsServer Installed", out iloGARRETRABusinessEvent);
                ReadWelbezaRegistry("MediaServer Installed", out mediaServer);
                //To check for split machine where web services are present
                if (webServices == "1" && (iloGARRETRASolutions == "0" && iloGARRETRABusinessEvent == "0") && mediaServer == "0")
                {
                    // Machine hosting only web services: the shared root comes from the web
                    // services config.
                    basePath = GetInstallationDir() + "ALServices\\Web.Config";
                    xmlDocWebServicesweb = new XmlDocument();
                    xmlDocWebServicesweb.Load(basePath);

                    // The appSettings entry is matched by its key attribute, and its value
                    // attribute holds the path. When the entry is missing, control leaves this
                    // block. No later test matches this flag combination, so the result is the
                    // installation directory.
                    if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                    {
                        BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");

                        if (String.IsNullOrEmpty(BasePathValue))
                            return GetInstallationDir();

                        // When the value is the literal token $SHAREDRIVEROOT$ rather than a path,
                        // the same file is read from the backup folder built by
                        // CreateBackupFolderPath. The version properties must already be set for
                        // that folder name to be right.
                        if (BasePathValue == "$SHAREDRIVEROOT$")
                        {                            
                            basePath = CreateBackupFolderPath() + "\\ALServices\\Web.Config";

                            // No backup copy gives the installation directory. A backup copy
                            // without the key falls through to the later tests, like a missing key
                            // above.
                            if (File.Exists(basePath))
                            {
                                xmlDocWebServicesweb = new XmlDocument();
                                xmlDocWebServicesweb.Load(basePath);
                                if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                                {
                                    BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");
                                    if (String.IsNullOrEmpty(BasePathValue))
                                        return GetInstallationDir();

                                    return BasePathValue;
                                }
                            }
                            else
                                return GetInstallationDir();
                        }
                        else
                            return BasePathValue;
                    }
                }

                //to check if solution and ebs machine is separate.
                if (webServices == "0" && (iloGARRETRASolutions == "1" || iloGARRETRABusinessEvent == "1" || mediaServer == "1"))
                {
                    // For solutions
                    if (iloGARRETRASolutions == "1")
                    {
                        // Solutions installed without web services: the client template config is
                        // tried first. If it has no SHAREDDRIVEROOT entry, the business events and
                        // media server tests below still run.
                        basePath = GetInstallationDir() + "ClientTemplate\\Web.Config";
                        xmlDocWebServicesweb = new XmlDocument();
                        xmlDocWebServicesweb.Load(basePath);
                        if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                        {
                            BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");

                            if (String.IsNullOrEmpty(BasePathValue))
                                return GetInstallationDir();

                            if (BasePathValue == "$SHAREDRIVEROOT$")
                            {
                                basePath = CreateBackupFolderPath() + "\\ClientTemplate\\Web.Config";

                                if (File.Exists(basePath))
                                {
                                    xmlDocWebServicesweb = new XmlDocument();
                                    xmlDocWebServicesweb.Load(basePath);
                                    if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                                    {
                                        BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");
                                        if (String.IsNullOrEmpty(BasePathValue))
                                            return GetInstallationDir();

                                        return BasePathValue;
                                    }
                                }
                                else
                                    return GetInstallationDir();
                            }
                            else
                                return BasePathValue;
                        }
                    }

                    // For Business Events solution
                    if (iloGARRETRABusinessEvent == "1")
                    {
                        // Reached when solutions are absent or their config lacked the entry. The
                        // business events service config is read with the same empty-value, token
                        // and backup rules.
                        basePath = GetInstallationDir() + "Binaries\\BusinessEventsService.exe.config";
                        xmlDocWebServicesweb = new XmlDocument();
                        xmlDocWebServicesweb.Load(basePath);
                        if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                        {
                            BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");

                            if (String.IsNullOrEmpty(BasePathValue))
                                return GetInstallationDir();

                            if (BasePathValue == "$SHAREDRIVEROOT$")
                            {
                                basePath = CreateBackupFolderPath() + "\\Binaries\\BusinessEventsService.exe.config";

                                if (File.Exists(basePath))
                                {
                                    xmlDocWebServicesweb = new XmlDocument();
                                    xmlDocWebServicesweb.Load(basePath);
                                    if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                                    {
                                        BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");
                                        if (String.IsNullOrEmpty(BasePathValue))
                                            return GetInstallationDir();

                                        return BasePathValue;
                                    }
                                }
                                else
                                    return GetInstallationDir();
                            }
                            else
                                return BasePathValue;
                        }
                    }

                    // For Media server
                    if (mediaServer == "1")
                    {
                        // Last component tried on a machine without web services; the media
                        // services config follows the same rules.
                        basePath = GetInstallationDir() + "ALMediaServices\\Web.Config";
                        xmlDocWebServicesweb = new XmlDocument();
                        xmlDocWebServicesweb.Load(basePath);
                        if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                        {
                            BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");

                            if (String.IsNullOrEmpty(BasePathValue))
                                return GetInstallationDir();

                            if (BasePathValue == "$SHAREDRIVEROOT$")
                            {
                                basePath = CreateBackupFolderPath() + "\\ALMediaServices\\Web.Config";

                                if (File.Exists(basePath))
                                {
                                    xmlDocWebServicesweb = new XmlDocument();
                                    xmlDocWebServicesweb.Load(basePath);
                                    if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                                    {
                                        BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");
                                        if (String.IsNullOrEmpty(BasePathValue))
                                            return GetInstallationDir();

                                        return BasePathValue;
                                    }
                                }
                                else
                                    return GetInstallationDir();
                            }
                            else
                                return BasePathValue;
                        }
                    }
                }

                //if all(SolutionList, WebService,EBS) are on same machine
                if (webServices == "1" && (iloGARRETRASolutions == "1" || iloGARRETRABusinessEvent == "1" || mediaServer == "1"))
                {
                    // Web services together with at least one other component: the web services
                    // config is used whichever other components are installed.
                    basePath = GetInstallationDir() + "ALServices\\Web.Config";
                    xmlDocWebServicesweb = new XmlDocument();
                    xmlDocWebServicesweb.Load(basePath);

                    if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                    {
                        BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");

                        if (String.IsNullOrEmpty(BasePathValue))
                            return GetInstallationDir();

                        if (BasePathValue == "$SHAREDRIVEROOT$")
                        {
                            basePath = CreateBackupFolderPath() + "\\ALServices\\Web.Config";

                            if (File.Exists(basePath))
                            {
                                xmlDocWebServicesweb = new XmlDocument();
                                xmlDocWebServicesweb.Load(basePath);
                                if (xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']") != null)
                                {
                                    BasePathValue = xmlDocWebServicesweb.CreateNavigator().SelectSingleNode(@"configuration/appSettings/add [@key='SHAREDDRIVEROOT']").GetAttribute("value", "");
                                    if (String.IsNullOrEmpty(BasePathValue))
                                        return GetInstallationDir();

                                    return BasePathValue;
                                }
                            }
                            else
                                return GetInstallationDir();
                        }
                        else
                           return BasePathValue;
                    }
                }                

                // Fallback when no flag combination matched, or when every config tried lacked the
                // entry.
                return GetInstallationDir();
            }
            catch (Exception Exp)
            {
                // The failure is logged before it is rethrown, so each failed call leaves an error
                // file as well as the exception.
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw Exp;
            }
        }
        
        /// <summary>
        /// To Get IPv4 address of IP
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <returns></returns>
        public static string GetHostIPInIPv4Format(IPAddress IpAddress)
        {
            // Resolves the given address through Dns.GetHostAddresses and returns the first result
            // that is not IPv6 link-local and whose text contains a dot, which is treated as IPv4.
            // When no result qualifies, the input address is returned as text. Resolution failures
            // are logged and rethrown.
            string Address = null;
            IPAddress[] Host;
            try
            {
                Host = Dns.GetHostAddresses(IpAddress.ToString());

                for (Int32 count = 0; count < Host.Length; count++)
                {
                    if (Host[count].IsIPv6LinkLocal == false)
                    {
                        Address = Host[count].ToString();
                        if (Address.Contains("."))
                        {
                            IpAddress = Host[count];
                            break;
                        }
                    }
                }
                return IpAddress.ToString();
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw Exp;
            }
        }

        /// <summary>
        /// To Get IPv4 address of IP
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <returns></returns>
        public static void GetHostIPInIPv4Format(ref IPAddress IpAddress)
        {
            // Same search as the overload above, but the chosen address is written back through
            // the ref parameter, which is left unchanged when no dotted address is found.
            string Address = null;
            IPAddress[] Host;
            try
            {
                Host = Dns.GetHostAddresses(IpAddress.ToString());

                for (Int32 count = 0; count < Host.Length; count++)
                {
                    if (Host[count].IsIPv6LinkLocal == false)
                    {
                        Address = Host[count].ToString();
                        if (Address.Contains("."))
                        {
                            IpAddress = Host[count];
                            break;
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw Exp;
            }
        }        

        /// <summary>
        /// To Get IPv4 address of IP
        /// </summary>
        /// <param name="HostIpAddress"></param>
        /// <returns></returns>
        public static string GetHostIPInIPv4Format(IPAddress[] HostIpAddress)
        {
            // Picks from an already resolved list without a DNS call: the first non-link-local
            // entry containing a dot, otherwise the first entry. An empty array makes
            // HostIpAddress[0] throw IndexOutOfRangeException, and a null array throws
            // NullReferenceException; both are logged and rethrown.
            string Address = null;
            try
            {
                for (Int32 count = 0; count < HostIpAddress.Length; count++)
                {
                    if (HostIpAddress[count].IsIPv6LinkLocal == false)
                    {
                        Address = HostIpAddress[count].ToString();
                        if (Address.Contains("."))
                        {
                                return HostIpAddress[count].ToString();
                        }
                    }
                }//End For
                return HostIpAddress[0].ToString();                
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw Exp;
            }
        }

        /// <summary>
        /// To Get the XML Migration Config XML File Name
        /// </summary>
        /// <param name="xpTmpNav"></param>
        /// <returns></returns>
        public static string getXMLMigrationConfigXMLName(XPathNavigator xpTmpNav)
        {
            // Same scheme as getDataMigrationSolutionListConfigXMLName with the prefix
            // XMLMigrationUtility_From_, for example
            // XMLMigrationUtility_From_81_U2_HF0_To_82_U0_HF1.xml.
            string strFilename=null;
            strFilename = "XMLMigrationUtility_From_" +
                          xpTmpNav.GetAttribute("OldVersionMajorNumber", "") +
                          xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                          xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" +
                          xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");
            
            strFilename = strFilename + "_To_" +
                          xpTmpNav.GetAttribute("NewVersionMajorNumber", "") +
                          xpTmpNav.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                          xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") + "_HF" +
                          xpTmpNav.GetAttribute("NewVersionHotFixNumber", "") +
                          ".xml";
            return strFilename;
        }

        /// <summary>
        /// To Get the Restoration Config XML File Name
        /// </summary>
        /// <param name="xpTmpNav"></param>
        /// <returns></returns>
        public static string getNTFSMigrationConfigXMLName(XPathNavigator xpTmpNav)
        {
            // Builds the name from the static version properties, with major and minor joined
            // directly. Version 8, 2, update 3, hotfix 1 gives
            // NTFSRestorationConfiguration_82_U3_HF1.xml.
            string strFilename = null;
            strFilename = "NTFSRestorationConfiguration_" +
                          MajorNumber +
                          MinorNumber + "_U" +
                          UpdateNumber + "_HF" +
                          HotFixNumber +
                          ".xml";
            return strFilename;
        }

        /// <summary>
        /// To Reset the IIS on Local machine
        /// </summary>
        public static void ResetIISOnLocalMachine()
        {
            // Starts iisreset.exe through the normal executable search and blocks until it exits,
            // so IIS has restarted before this returns. A failure to start is logged, not thrown.
            Process IISProcess = null;
            try
            {
                IISProcess = new Process();
                IISProcess.StartInfo.FileName = "iisreset.exe";
                IISProcess.Start();
                IISProcess.WaitForExit();
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// To replace the special character in the string builder
        /// </summary>
        /// <param name="sb_InputString"></param>
        public static void ReplaceSpecialCharacters(ref StringBuilder sb_InputString)
        {
            // The ampersand must be replaced first. If the quote were replaced first, the
            // ampersand in its &quot; would then be turned into &amp;quot;. Example: a"b&c becomes
            // a&quot;b&amp;c.
            sb_InputString.Replace("&", "&amp;");
            sb_InputString.Replace("\"", "&quot;");
            sb_InputString.Replace("'", "&#39;");
        }

        /// <summary>
        /// To check whether the installed OS is Win2008 or not
        /// </summary>
        /// <returns></returns>
        public static bool IsInstalledOSWin2008()
        {
            // True only when GetOperatingSystemName reports WINDOWSSERVER2008, which it does for
            // NT versions 6.0 and 6.1. Every other version, including 6.2 and later, gives false.
            string OSName = null;
            OSName = GetOperatingSystemName();
            if (!String.IsNullOrEmpty(OSName) && OSName == "WINDOWSSERVER2008")
                return true;
            else
                return false;
        }

        /// <summary>
        /// To Get the file name
        /// </summary>
        /// <returns></returns>
        private static string getFileName()
        {
            // Timestamp of day, month, year, hour, minute and second joined by underscores,
            // without zero padding. It is used in error file names, so it has one-second
            // resolution.
            return DateTime.Now.Day.ToString() + '_' + DateTime.Now.Month.ToString() + '_' + DateTime.Now.Year.ToString() + '_' + DateTime.Now.Hour.ToString() + '_' + DateTime.Now.Minute.ToString() + '_' + DateTime.Now.Second.ToString();
        }

        /// <summary>
        /// To Get the Build number
        /// </summary>
        /// <returns></returns>
        private static string getBuildFormatting()
        {
            // Version tag used in folder and file names: version 8, 2, update 3, hotfix 1 gives
            // 8_2_U3_HF1.
            return MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber;
        }

        /// <summary>
        /// To Get the WS URL
        /// </summary>
        /// <param name="WSName"></param>
        /// <returns></returns>
        public static string GetWSURL(string WSName)
        {
            string WSIPAddress = null;
            try
            {
                // GetBasePath runs on every call and reads registry flags and config files. If the
                // installation directory is null, calling Equals on it throws
                // NullReferenceException, which is rethrown.
                if (GetInstallationDir().Equals(GetBasePath(), StringComparison.CurrentCultureIgnoreCase))
                {
                    WSIPAddress = ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices");
                }
                else
                {
                    WSIPAddress = ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServiceVirtualIP");
                }

                if (!String.IsNullOrEmpty(WSIPAddress))
                    return getWSURLWithPort("http://" + WSIPAddress + "/ALServices/" + WSName);//WSIPAddress = The Virtual IP of the WebServices
                else
                    return getWSURLWithPort("http://localhost/ALServices/" + WSName);
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }
        
        /// <summary>
        /// To Get the WS URL
        /// </summary>
        /// <param name="WSName"></param>
        /// <param name="WSMachineIP"></param>
        /// <returns></returns>
        private static string GetWSURL(string WSName, string WSMachineIP)
        {
            // Builds the same URL form from an explicit host, using localhost when the host is
            // null or empty. Within this class, only GetWebServiceMachineSharedDrivePath(string)
            // calls it.
            try
            {
                if (!String.IsNullOrEmpty(WSMachineIP))
                    return getWSURLWithPort("http://" + WSMachineIP + "/ALServices/" + WSName);//WSIPAddress = The Virtual IP of the WebServices
                else
                    return getWSURLWithPort("http://localhost/ALServices/" + WSName);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To Get the WS URL
        /// </summary>
        /// <param name="URL"></param>
        /// <returns></returns>
        private static string getWSURLWithPort(string URL)
        {
            string ThisMachinesPort = null;
            string strMachineName = null;
            bool isInstalled;

            ThisMachinesPort = ReadRegistryValue("SOFTWARE\\WELBEZA", "Port Number");
            if (!string.IsNullOrWhiteSpace(ThisMachinesPort))
            {
                if (ThisMachinesPort != "80" && ThisMachinesPort != "443")
                {
                    isInstalled = URL.Contains(":" + ThisMachinesPort);
                    if (!isInstalled) //setting port
                    {
                        // Uri.Host gives the host without scheme, port or path, so the replacement
                        // places the port directly after it. A URL that cannot be parsed throws
                        // UriFormatException to the caller.
                        strMachineName = new Uri(URL).Host;
                        URL = URL.Replace(strMachineName, strMachineName + ":" + ThisMachinesPort);
                    }
                }
            }
            return URL;
        }

        /// <summary>
        /// To Read the Registry key value
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="StringKey"></param>
        /// <returns></returns>
        public static string ReadRegistryValue(string Key, string StringKey)
        {
            // General reader under HKEY_LOCAL_MACHINE. Returns null for a null argument, a missing
            // subkey or a missing value. Otherwise it converts the stored object with
            // Convert.ToString, so DWORD and other non-string values come back as text instead of
            // throwing, unlike ReadWelbezaRegistry. Registry errors are rethrown, and the key is
            // closed in finally.
            RegistryKey RegKey = null;
            String RetValue = null;
            object Obj = null;
            try
            {
                if (Key == null || StringKey == null)
                    return null;

                RegKey = Registry.LocalMachine.OpenSubKey(Key);
                if (RegKey == null)
                    return null;

                Obj = RegKey.GetValue(StringKey);
                if (Obj == null)
                    return null;

                RetValue = Convert.ToString(Obj);
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
            finally
            {
                if (RegKey != null)
                    RegKey.Close();
            }
            return RetValue;
        }

        /// <summary>
        /// To Get the OS details
        /// </summary>
        /// <returns></returns>
        private static string GetOperatingSystemName()
        {
            // Maps Environment.OSVersion to a name for NT versions 5.0 (WINDOWS2000), 5.1
            // (WINDOWSXP), 5.2 (WINDOWSSERVER2003), and 6.0 or 6.1 (both WINDOWSSERVER2008). Every
            // other platform or version returns null.
            OperatingSystem OS = Environment.OSVersion;
            string sOperatingSystemName = null;
            PlatformID Platform = OS.Platform;
            switch (Platform)
            {
                case PlatformID.Win32NT:
                    switch (OS.Version.Major)
                    {
                        case 5: //This 5 is for all OS: Win2K,XP, Win2K3
                            {
                                switch (OS.Version.Minor)
                                {
                                    case 0:
                                        sOperatingSystemName = "WINDOWS2000";
                                        break;
                                    case 1:
                                        sOperatingSystemName = "WINDOWSXP";
                                        break;
                                    case 2:
                                        sOperatingSystemName = "WINDOWSSERVER2003";
                                        break;
                                }
                                break;
                            }
                        case 6:
                            {
                                switch (OS.Version.Minor)
                                {
                                    case 0:
                                        sOperatingSystemName = "WINDOWSSERVER2008";
                                        break;
                                    // Minor version 1 gets the same name as minor 0, so
                                    // IsInstalledOSWin2008 treats both alike.
                                    case 1:
                                        sOperatingSystemName = "WINDOWSSERVER2008";
                                        break;
                                    default:
                                        break;

                                }
                                break;
                            }
                    }
                    break;
            }
            return sOperatingSystemName;
        }

        /// <summary>
        /// To Check whether the given file is dropped by the current installer or not
        /// </summary>
        /// <param name="CompleteFilePath"></param>
        /// <returns></returns>
        public static bool IsFileDroppedByInstaller(string CompleteFilePath)
        {
            // Reports whether the installer's backup list, <installation
            // dir>ALBackupFileList_<version>.xml, for example ALBackupFileList_8_2_U3_HF1.xml,
            // names the given path. The list is searched as plain text for <File>path</File>,
            // ignoring case. The path must therefore match the stored text exactly apart from
            // case. A missing or empty list returns false.
            StreamReader objStrReader = null;
            string sInstallationDir = null;
            string sDropAttributeFile = null;
            string sFileContent = null;
            string sSearchFor = null;
            int iIndex = 0;

            sInstallationDir = GetInstallationDir();
            sDropAttributeFile = sInstallationDir + "ALBackupFileList_" + MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + ".xml";

            if (File.Exists(sDropAttributeFile))
            {
                objStrReader = new StreamReader(sDropAttributeFile);
                sFileContent = objStrReader.ReadToEnd();
                objStrReader.Close();
            }

            if (String.IsNullOrEmpty(sFileContent))
                return false;

            sSearchFor = "<File>" + CompleteFilePath + "</File>";
            // Example: with content <File>D:\App\ALServices\Web.Config</File>, the path
            // d:\app\alservices\web.config matches, but D:\App\ALServices\.\Web.Config does not.
            iIndex = sFileContent.IndexOf(sSearchFor, StringComparison.InvariantCultureIgnoreCase);
            if (iIndex >= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Get's the IP address of the local machine on which a Service is being hosted.
        /// </summary>
        /// <returns></returns>
        public static string GetLocalMachineIPAddress()
        {
            // Returns the first address DNS lists for this machine's host name. That address may
            // be IPv6, since no address family is filtered. Returns null when the list is empty
            // and an empty string when the lookup throws.
            string sIPAddress = null;
            IPAddress[] ipHostAddresses = null;

            try
            {
                ipHostAddresses = Dns.GetHostAddresses(Dns.GetHostName());
                if (!(ipHostAddresses == null || ipHostAddresses.Length <= 0))
                    sIPAddress = ipHostAddresses[0].ToString();
            }
            catch
            {
                sIPAddress = "";
            }

            return sIPAddress;
        }

        /// <summary>
        /// To Encrypt strings using AES256 implementation
        /// </summary>
        /// <param name="StringToEncrypt"></param>
        /// <returns></returns>
        public static string encryptStringUsingAES256(string StringToEncrypt)
        {
            // Appends the ENCRYPTION_PADDING marker, encodes the text as UTF-8 and encrypts it
            // with the Microsoft.Web.Services3 AES256 class, keyed by the UTF-8 bytes of the hash
            // key, then returns Base64. Null or empty input returns an empty string without
            // encrypting. The marker lets decryptStringUsingAES256 check that the current key
            // produced the text.
            string outStr = "";
            Microsoft.Web.Services3.Security.Cryptography.AES256 aes = null;            
            byte[] outData, inputDataBytes;

            // Reloads the key if none was loaded earlier, so a key written to the registry after
            // start-up is picked up here. decryptStringUsingAES256 does not reload it.
            if (String.IsNullOrEmpty(m_HashKey))
            {
                ReadNonAssetlnikRegistry("SOFTWARE\\WELBEZA\\BRALAVELEncryptionKey", "m_HashKey", out m_HashKey);
            }

            if (!String.IsNullOrEmpty(StringToEncrypt))
            {
                aes = new Microsoft.Web.Services3.Security.Cryptography.AES256();
                aes.KeyBytes = System.Text.Encoding.UTF8.GetBytes(m_HashKey);
                // Example: Secret becomes SecretNEWENC6X before encryption, and decryption with
                // the current key strips that suffix again.
                inputDataBytes = System.Text.Encoding.UTF8.GetBytes(StringToEncrypt + ENCRYPTION_PADDING);
                if (inputDataBytes.Length > 0)
                {
                    outData = aes.EncryptionFormatter.Encrypt(inputDataBytes);
                    if (outData.Length > 0)
                        return Convert.ToBase64String(outData, 0, outData.Length);
                }
            }
            return outStr;
        }

        /// <summary>
        /// To decrypt string using AES256 implementation
        /// </summary>
        /// <param name="StringToDecrypt"></param>
        /// <returns></returns>
        public static string decryptStringUsingAES256(string StringToDecrypt)
        {
            // Tries the current hash key first and accepts the result only if it ends with the
            // marker, which is then removed. Any failure in that attempt, including bad Base64, a
            // decryption error or a missing marker, moves to the catch. The catch reads the
            // m_Previous_HashKey value and decrypts again without checking or removing a marker.
            // Null or empty input, or zero decrypted bytes, returns an empty string.
            string outStr = "";
            string sPreviousHashKey = null;
            string sDecrypted = null;
            Microsoft.Web.Services3.Security.Cryptography.AES256 aes = null;
            byte[] inputDecryptedData, outData;
            int LastIndex;

            if (!String.IsNullOrEmpty(StringToDecrypt))
            {
                aes = new Microsoft.Web.Services3.Security.Cryptography.AES256();
                try
                {
                    aes.KeyBytes = System.Text.Encoding.UTF8.GetBytes(m_HashKey);
                    inputDecryptedData = Convert.FromBase64String(StringToDecrypt);
                    if (inputDecryptedData.Length > 0)
                    {
                        outData = aes.EncryptionFormatter.Decrypt(inputDecryptedData);
                        if (outData.Length > 0)
                        {
                            sDecrypted =System.Text.Encoding.UTF8.GetString(outData, 0, outData.Length);
                            // Throwing here sends a result without the marker to the previous-key
                            // path below.
                            if (!sDecrypted.EndsWith(ENCRYPTION_PADDING))
                                throw new Exception();
                            // LastIndexOf removes only the final marker, so text that itself ended
                            // with the marker keeps it: abcNEWENC6XNEWENC6X yields abcNEWENC6X.
                            LastIndex = sDecrypted.LastIndexOf(ENCRYPTION_PADDING);
                            if (LastIndex != -1)
                                sDecrypted = sDecrypted.Substring(0, LastIndex);

                            return sDecrypted;
                        }
                    }
                }
                catch
                {
                    // Exceptions inside this catch, such as a missing previous key or data that
                    // still cannot be decrypted, are not caught again and reach the caller.
                    HotFixCommonWorkSpace.HotFixCommon.ReadNonAssetlnikRegistry("SOFTWARE\\WELBEZA\\BRALAVELEncryptionKey", "m_Previous_HashKey", out sPreviousHashKey);
                    aes.KeyBytes = System.Text.Encoding.UTF8.GetBytes(sPreviousHashKey);
                    inputDecryptedData = Convert.FromBase64String(StringToDecrypt);
                    if (inputDecryptedData.Length > 0)
                    {
                        outData = aes.EncryptionFormatter.Decrypt(inputDecryptedData);
                        if (outData.Length > 0)
                            return System.Text.Encoding.UTF8.GetString(outData, 0, outData.Length);
                    }
                }
            }
            return outStr;
        }

        /// <summary>
        /// To impersonate the system user for the given tenant
        /// </summary>
        /// <param name="TenantName"></param>
        /// <param name="SessionID"></param>
        /// <param name="UserXML"></param>
        public static string ImpersonateUser(string TenantName, ref ulong SessionID, ref string UserXML)
        {
            // Logs in to the infrastructure service as the system user stored in the registry,
            // then impersonates the Admin user of TenantName. The name and password are encrypted
            // with encryptStringUsingAES256 and sent to SystemConnect to obtain a session GUID.
            // ImpersonateUser is called only when that step returns no error, and it fills
            // SessionID and UserXML. Returns the last service error text, which is null or empty
            // on success.
            string SystemUserName = null;
            string SystemUserPwd = null;
            string EncryptedUserName = null;
            string EncryptedUserPassword = null;
            string ErrorMessage = null;
            string SessionGUID = null;
            TorveRiaWS.InfrastructureService WebServiceObj = null;
            
            try
            {
                //Obtains the Machine User details present in the registry
                GetSystemUserDetails(out SystemUserName,out SystemUserPwd);

                //Encrypts the system user name and system user password.
                EncryptedUserName = encryptStringUsingAES256(SystemUserName);
                // A missing registry value becomes an empty encrypted string, which is still sent
                // to SystemConnect.
                EncryptedUserPassword = encryptStringUsingAES256(SystemUserPwd);

                //Creates an instance of the Web Service
                WebServiceObj = new TorveRiaWS.InfrastructureService();

                //Sets the WebService URL
                WebServiceObj.Url = GetWSURL("TorveRiaWS.asmx");

                //Makes call to the System Connect to obtain the SessionGUID
                ErrorMessage = WebServiceObj.SystemConnect(EncryptedUserName, EncryptedUserPassword, ref SessionGUID);
                // Both calls go through the same service object and URL, so the session GUID from
                // SystemConnect is used against the same host.
                if (String.IsNullOrEmpty(ErrorMessage))
                {
                    //If no error is obtained whilst logging in the system.
                    //Impersonates the user profile and obtains  the session ID (Ticket ID)
                    ErrorMessage = WebServiceObj.ImpersonateUser("Admin", 
                                                                 TenantName, 
                                                                 SessionGUID,
                                                                 GetLocalMachineIPAddress(), 
                                                                 "INTERNAL", 
                                                                 "MigrationCommonWorkspace",
                                                                 ref SessionID,
                                                                 ref UserXML);
                }
            }
            catch (Exception Exp)
            {
                // This writes a plain string, not PrepareErrorXML output, to the timestamped error
                // file before rethrowing.
                WriteErrorToNTFS("Exception In ImpersonateUser" + Exp.Message + Exp.StackTrace);
                throw Exp;
            }
            return ErrorMessage;
        }

        /// <summary>
        /// To get the value from the specified key.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="KeyName"></param>
        /// <param name="AttributeName"></param>
        /// <returns></returns>
        public static string getValueFromFile(string FilePath, string KeyName, string AttributeName)
        {
            // Like getValueFromBackupFile, but always reads the given path. A missing file is
            // reported to both the global log and an error file. Every failure returns an empty
            // string, the same result as a missing node.
            XPathDocument xpDocConfig = null;
            try
            {
                if (File.Exists(FilePath))
                {
                    xpDocConfig = new XPathDocument(FilePath);
                    if (xpDocConfig.CreateNavigator().SelectSingleNode(KeyName) != null)
                    {
                        if (!String.IsNullOrEmpty(AttributeName))
                            return xpDocConfig.CreateNavigator().SelectSingleNode(KeyName).GetAttribute(AttributeName, "");
                        else
                            return xpDocConfig.CreateNavigator().SelectSingleNode(KeyName).Value;
                    }
                    return "";
                }

                WriteToGlobalLog("File " + FilePath + " not found, hence cannot read value for the Key: " + KeyName);
                WriteErrorToNTFS(PrepareErrorXML(null, "File " + FilePath + " not found, hence cannot read value for the Key: " + KeyName, System.Reflection.MethodBase.GetCurrentMethod().Name));
                return "";
            }
            catch (Exception Exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(Exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                return "";
            }
        }

        /// <summary>
        /// To Set the Registry values in the Welbeza Registry
        /// </summary>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        public static string CreateRegistryKey(string KeyName, string KeyValue)
        {
            // Opens or creates the product subkey under HKEY_LOCAL_MACHINE for writing and stores
            // KeyValue as a string value named KeyName, replacing any existing value. Returns null
            // on success. Writing to this hive usually needs administrative rights, and a denied
            // write throws and is rethrown.
            Microsoft.Win32.RegistryKey RegValue = null;
            try
            {
                RegValue = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WELBEZA");
                if (RegValue == null)
                    return "Registry path not found.";
                RegValue.SetValue(KeyName, KeyValue);
                RegValue.Close();
                return null;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// To Obtain the System User Details present in the registry
        /// </summary>
        /// <param name="SystemUserName"></param>
        /// <param name="SystemUserPwd"></param>
        public static void GetSystemUserDetails(out string SystemUserName, out string SystemUserPwd)
        {
            // Both values come from the same subkey as the encryption keys and are returned as
            // text, or null when absent. ImpersonateUser encrypts them before sending them to the
            // service.
            SystemUserName = ReadRegistryValue("SOFTWARE\\WELBEZA\\BRALAVELEncryptionKey", "SystemUserName");
            SystemUserPwd = ReadRegistryValue("SOFTWARE\\WELBEZA\\BRALAVELEncryptionKey", "SystemUserPwd");
        }

        /// <summary>
        /// Error Type
        /// </summary>
        public enum ERRORTYPE
        {
            ERROR = 0,
            EXCEPTION
        }

        /// <summary>
        /// Error Type
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// DumpDataMigrationError writes the member name of this enum into each record. The
            /// values run from 0 to 3 in declaration order.
            /// </summary>
            Error = 0,
            Exception,
            FatalError,
            MajorError
        }
    }
}
