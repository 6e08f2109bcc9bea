using System;
using System.Net.Sockets;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Reflection;
using System.Net;

using Microsoft.Win32;
using HotFixCommonWorkSpace;
namespace PostInstallationUpdateForHotFix
{
    /// <summary>
    /// Keeps the component flags as instance state. CheckForInstalledComponents fills them, and
    /// every branch of ExecuteUpdatesForHotFix and both media helper methods read them. Those
    /// methods therefore give the intended result only after that call has run on the same
    /// instance; AddImpersonationTag is the exception, because it reads its own flags from the
    /// registry.
    /// </summary>
    class ExecutePostInstallationUpdateForHotFix
    {
        // Installed Components Flags
        private string IsBussinessEventsServerInstalled = null;
        /// <summary>
        /// Each flag holds the ToString of the matching entry from
        /// HotFixCommon.GetComponentsInstalled and is tested against the strings "1" and "0". A
        /// component with no entry leaves its flag null, which matches neither string. As a result,
        /// an if / else-if chain on "0" and "1" does nothing for that component, while a plain if /
        /// else on "1" falls to its else branch.
        /// </summary>
        private string IsCatalogerInstalled = null;
        private string IsFLVGeneratorInstalled = null;
        private string IsImageProcessorMediaPRocessorInstalled = null;
        private string IsIndesignMediaProcessorInstalled = null;
        private string IsMediaServerInstalled = null;
        private string IsMSOfficeProcessorInstalled = null;
        /// <summary>
        /// Set twice in a normal run: first from the SolutionsInstalled registry value by
        /// CreateRegistryKeyForExternalAccess, then overwritten by CheckForInstalledComponents when
        /// the component table contains a SolutionsInstalled entry. If the table lacks that entry,
        /// the registry value read earlier stays in force for every Solutions test below.
        /// </summary>
        private string IsSolutionInstalled = null;
        private string IsWebServiceInstalled = null;

        /// <summary>
        /// Version parts filled once by the constructor through getInstallationVersion and
        /// published on HotFixCommon's static fields; nothing else in this class reads them.
        /// </summary>
        private string MajorNumber = null;
        private string MinorNumber = null;
        private string UpdateNumber = null;
        private string HotFixNumber = null;

        /// <summary>
        /// This is Constructor of ExecutePostInstallationUpdateForHotFix class
        /// </summary>
        public ExecutePostInstallationUpdateForHotFix()
        {
            // Runs at construction, so the version parts are placed on HotFixCommon before
            // ExcuteUpdates or any other method of this instance calls into that class.
            // Constructing a second instance reads the version again and overwrites the same
            // static fields with the newly read values.
            HotFixCommon.getInstallationVersion(out MajorNumber, out MinorNumber, out UpdateNumber, out HotFixNumber);
            HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
        }
        /// <summary>
        /// This method will execute all updates related to installation
        /// </summary>
        public void ExcuteUpdates()
        {
            string InstallationDir = null;
            string BaseDir = null;
            try
            {

                HotFixCommon.WriteToGlobalLog("**************************Execute Post Installation Updates for HotFix****************************");
                HotFixCommon.WriteToGlobalLog("Execution of Post Installation updates for HotFixes started.");
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Execution of HotFixes started.");
                // Both directories are fetched here for the run; the methods called below fetch
                // the installation directory again themselves rather than receiving these values.
                InstallationDir = HotFixCommon.GetInstallationDir();
                BaseDir = HotFixCommon.GetBasePath();

                // The registry step runs before the file updates, and it also seeds
                // IsSolutionInstalled from the registry. CheckForInstalledComponents, called first
                // inside ExecuteUpdatesForHotFix, may then replace that value with the one from
                // the installed component table.
                CreateRegistryKeyForExternalAccess();
                ExecuteUpdatesForHotFix();


                HotFixCommon.WriteToGlobalLog("Execution of Post Installation updates for HotFixes completed.");
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Execution of Post Installation updates for HotFixes completed.");


            }
            catch (Exception exc)
            {
                // Any exception that escapes the two steps above ends here. The error goes to NTFS
                // through PrepareErrorXML with this method's name, and AbortInstaller receives the
                // exception message, so the post-install step stops instead of finishing normally
                // after a partial run.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing Post Installation updates for HotFixes." +
                    "Hence, aborting installer.");
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                HotFixCommon.AbortInstaller(exc.Message);
            }
        }
        /// <summary>
        /// This method will execute updates for HotFix
        /// </summary>
        public void ExecuteUpdatesForHotFix()
        {
            // One reader and one writer variable are reused by every block below. Each block
            // closes the reader explicitly before opening the same path for writing, and closes
            // the writer before logging. Without the close after reading, the StreamWriter on the
            // same path could fail to open while the reader still held the file.
            StreamReader streamReaderObj = null;
            StreamWriter streamWriterObj = null;
            // ipAddrs holds every address DNS returns for this machine's name, from which
            // GetHostIPInIPv4Format picks the IPv4 form. ipAddress serves only as the out target
            // of IPAddress.TryParse; each protocol choice below depends on the boolean result
            // alone.
            IPAddress[] ipAddrs = null;
            IPAddress ipAddress = null;
            string sFileData = null;
            string sConfigFilePath = null;
            string sInstallationDir = null;
            // sIsPrimaryCataloger later receives the IsPrimaryCataloger registry value and
            // chooses between the primary and secondary cataloger addresses. sHostIP is this
            // machine's address and serves as the default for services and queues hosted here.
            string sHostIP = null, sIsPrimaryCataloger = null;
            string sHostName = null;
            // The two shared drive roots are normalised to "" when the migration configuration has
            // no value. This lets the IsNullOrEmpty tests and folder concatenations below use them
            // without null checks.
            string sSolutionsSharedDrivePath = null;
            string sWebservicesSharedDrivePath = null;
            // These deployment values come straight from ReadMigrationConfiguration and are not
            // normalised. A null value passed to string.Replace as the new text removes the
            // placeholder, and IPAddress.TryParse(null) returns false, which selects the OS
            // protocol wherever one is chosen.
            string sBusinessEventsServerIP = null;
            string sCatalogerIP = null;
            string sSecondaryCatalogerIP = null;
            string sFLVGeneratorIP = null;
            string sMediaIP = null;
            string sDesignIP = null;
            string sMediaServerIP = null;
            string sMSOfficeIP = null;
            string sSolutionIP = null;
            string sInternetAccessibleName = null;

            string sWebServiceIP = null;
            string sVirtualIP = null;
            string sCommunicationProtocol = null;
            string sASPNETStateServiceIP = null;

            try
            {
                // Must run first, because every component test below reads the flag fields it
                // fills. If it throws, its own catch aborts the installer before any file here is
                // touched.
                CheckForInstalledComponents();

                sInstallationDir = HotFixCommon.GetInstallationDir();
                // The local address comes from the machine's DNS name; for example, a name that
                // resolves to several addresses still yields the single IPv4 string chosen by
                // GetHostIPInIPv4Format.
                sHostName = Dns.GetHostName();
                ipAddrs = Dns.GetHostAddresses(sHostName);
                sHostIP = HotFixCommon.GetHostIPInIPv4Format(ipAddrs);

                // Each root is read twice, once to test for null and once to keep it. With no
                // entry the root becomes "", which later means "no shared drive configured" for
                // the choices between local and shared paths.
                if (HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_Solutions") != null)
                    sSolutionsSharedDrivePath = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_Solutions");
                else
                    sSolutionsSharedDrivePath = "";

                if (HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_WebServices") != null)
                    sWebservicesSharedDrivePath = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_WebServices");
                else
                    sWebservicesSharedDrivePath = "";

                // Each value may be a dotted IPv4 literal or a host name. Protocol tokens below
                // are TCP for a value that IPAddress.TryParse accepts and OS for any other, so a
                // host name such as mp01 gives OS.
                sBusinessEventsServerIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/BusinessEventsServer");

                sCatalogerIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/Cataloger");
                sSecondaryCatalogerIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SecondaryCataloger");
                sFLVGeneratorIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator");
                sMediaIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaGenerator");
                sDesignIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/InDesign");
                sMediaServerIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaServer");

                sMSOfficeIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MSOfficeProcessor");
                sSolutionIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/Solutions");
                sInternetAccessibleName = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/InternetAccessibleNameforWebserver");

                // When the installation directory differs from the base path, the web service
                // virtual IP is used; when they are equal, the WebServices machine entry is used.
                // sWebServiceIP then replaces "localhost" in most service configs, so this one
                // choice reaches most files below.
                if (!HotFixCommon.GetInstallationDir().Equals(HotFixCommon.GetBasePath()))
                {
                    sWebServiceIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServiceVirtualIP");
                }
                else
                {
                    sWebServiceIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices");
                }
                sVirtualIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SolutionVirtualIP");
                sCommunicationProtocol = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/CommunicationProtocol");
                sASPNETStateServiceIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/ASPNETSessionStateService");

                // Solutions group. Each file is rewritten only when IsFileDroppedByInstaller
                // accepts its path, and each has its own try and catch. A failing file is logged
                // to the post-installation log and to NTFS, and the remaining files still run.
                if (IsSolutionInstalled == "1")
                {
                    try
                    {
                        // Pattern used throughout: read the whole file as text, apply plain
                        // Replace calls, and write the text back over the same path. "localhost"
                        // is replaced wherever it occurs, not only inside URLs, so any other text
                        // containing that word changes as well.
                        sConfigFilePath = sInstallationDir + @"Binaries\DAMJobCopy.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();
                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            // The upload assembly token receives the full path of
                            // ALCommonExtension.dll. An installation directory ending in a
                            // backslash, such as D:\App\, gives
                            // D:\App\Binaries\ALCommonExtension.dll. Every path in this method is
                            // built by direct concatenation, so it relies on GetInstallationDir
                            // returning that trailing separator.
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            // Solutions-side files take the Solutions shared drive root. When none
                            // is configured, the root is "" and the token simply disappears from
                            // the text.
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // ReplicationAgent receives the same address and assembly tokens as
                        // DAMJobCopy. It also takes the installation directory under its own token
                        // name, $AL$INSTALLDIR$AL$, and a deployment mode.
                        sConfigFilePath = sInstallationDir + @"Binaries\ReplicationAgent.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            sFileData = sFileData.Replace("$AL$INSTALLDIR$AL$", sInstallationDir);
                            // Mode is SINGLE only when Solutions, Cataloger and Web Services are
                            // all "1" on this machine. For example, a Solutions plus Web Services
                            // machine without the cataloger gets MULTI. The first operand holds
                            // throughout this block because the enclosing test already requires
                            // Solutions.
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")

                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            else
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // This file uses $AL$ALINSTALLATIONPATH$AL$ for the installation directory
                        // rather than ReplicationAgent's $AL$INSTALLDIR$AL$. Replace matches
                        // exactly, including case, so each file's own token spelling must be used.
                        sConfigFilePath = sInstallationDir + @"Binaries\Color Configuration Migration.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);


                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // FormatWatcher gets the same three-flag deployment mode rule as
                        // ReplicationAgent, and in addition the Solutions shared drive root.
                        sConfigFilePath = sInstallationDir + @"Binaries\FormatWatcher.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            else
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");

                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // Unlike the other Solutions files, this path is built from GetBasePath.
                        // When the base path and installation directory differ, it is a different
                        // Assetlink.xml from the one filled later under the installation
                        // directory.
                        sConfigFilePath = HotFixCommon.GetBasePath() + @"Configuration\XML\Assetlink.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            // The WebDAV location is restored from the backed-up value only when
                            // no Solutions shared drive is configured. Otherwise the token stays
                            // in the text, yet the file is still written back and logged as
                            // updated.
                            if (string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                                sFileData = sFileData.Replace("$WEBDAVLOCATION$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "Assetlink/Settings/add [@name='WEBDAVLOCATION']", "value"));


                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The WebDAV service configuration needs only its "localhost" occurrences
                        // pointed at the chosen web service address.
                        sConfigFilePath = sInstallationDir + @"Binaries\ALWebDAVService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);
                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // ClientTemplate web.config. The business events address is chosen in two
                        // steps. With the business events component here and no configured
                        // address, the local IP is used; otherwise the configured value is used.
                        // The protocol token follows whichever value was chosen.
                        sConfigFilePath = sInstallationDir + @"ClientTemplate\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            // this change has been done as new param <InternetAccessibleNameforWebserver> is introduced in migartionconfig.xml ,
                            // in Single server InternetAccessibleNameforWebserver=internetaccessiblename(user entered internet accessible name) 
                            // in multiserver InternetAccessibleNameforWebserver=Fully Qulified name of WebServerMachine

                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                // Example: the component is installed locally and the
                                // BusinessEventsServer entry is empty, so the token gets this
                                // machine's IPv4 address, which parses and yields TCP. A
                                // configured host name such as be01 would instead be written as is
                                // and yield OS.
                                if (string.IsNullOrEmpty(sBusinessEventsServerIP))
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                                    if (!IPAddress.TryParse(sHostIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                                else
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                    if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                            }
                            else
                            {
                                // Without the business events component here, the configured value
                                // is used unchanged. If that value is null, the address token is
                                // removed, and TryParse on null fails, so the protocol becomes OS.
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                else
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                            }

                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            if (!string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                                sFileData = sFileData.Replace("$ASPNETSTATESERVICEIP$", sASPNETStateServiceIP);
                            else
                                sFileData = sFileData.Replace("$ASPNETSTATESERVICEIP$", "127.0.0.1");
                            if (!string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                                sFileData = sFileData.Replace("$SHAREDRIVEHTTPPATH$", "ALDATA");
                            else
                                sFileData = sFileData.Replace("$SHAREDRIVEHTTPPATH$", "");

                            // Both tokens come from the migration configuration: the internet
                            // accessible name for the web server and the Solutions machine
                            // address.
                            sFileData = sFileData.Replace("$AL$INTERNETADDRESS$AL$", sInternetAccessibleName);
                            sFileData = sFileData.Replace("$AL$SOLUTIONMACHINEIP$AL$", sSolutionIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // ALServices\Web.Config is rewritten by up to five groups in this method:
                        // Solutions, Web Services, Cataloger, the shared ALServices group and
                        // Business Events. Each pass can fill only tokens still present after
                        // earlier passes. On a Solutions machine, therefore, this pass decides the
                        // share root and business events values, and later passes find nothing
                        // left for those tokens.
                        sConfigFilePath = sInstallationDir + @"ALServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                if (string.IsNullOrEmpty(sBusinessEventsServerIP))
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                                    if (!IPAddress.TryParse(sHostIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                                else
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                    if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                            }
                            else
                            {
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                else
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                            }

                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);

                            // The session validation token is cleared here only when Web Services
                            // is "0". When it is "1", the token is left for the later shared
                            // ALServices pass, which inserts the SessionValidation httpModules
                            // element instead.
                            if (IsWebServiceInstalled == "0")
                            {
                                sFileData = sFileData.Replace("$AL$SESSIONVALIDATION$AL$", "");
                            }

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // TenantCreation uses a simpler rule than the web configs. It takes the
                        // local IP whenever the business events component is here, even if an
                        // address is configured. It has no protocol token.
                        sConfigFilePath = sInstallationDir + @"Tenant Creation\TenantCreation.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            if (IsBussinessEventsServerInstalled == "1")
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                            else
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);

                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // This file uses $WSMACHINEIP$ instead of "localhost". Its deployment mode
                        // ignores the cataloger, so a Solutions plus Web Services machine gets
                        // SINGLE here, while ReplicationAgent on that same machine gets MULTI when
                        // the cataloger is absent.
                        sConfigFilePath = sInstallationDir + @"ALIntegrationServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$WSMACHINEIP$", sWebServiceIP);

                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            else
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");

                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // First of three passes over ALCleanup.exe.config. A Web Services flag of
                        // "0" or "1" fills the share root with the Solutions root. A null Web
                        // Services flag matches neither test and leaves the token for a later
                        // pass, if one runs.
                        sConfigFilePath = sInstallationDir + @"Binaries\ALCleanup.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();


                            if (IsWebServiceInstalled == "0")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            else if (IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);

                            // This runs after the share root is inserted, so a root whose text
                            // contains "localhost" would have that part rewritten to the web
                            // service address too.
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The outer try only surrounds the start and completion log lines. The
                        // inner catch handles errors from the file work itself, logs the exception
                        // message rather than the usual line, and prints nothing to the console.
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Method (" + MethodBase.GetCurrentMethod().Name + ") started.");

                        try
                        {
                            sConfigFilePath = sInstallationDir + @"Binaries\ALNTFSMonitoringService.exe.config";
                            if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                            {
                                // A path accepted by IsFileDroppedByInstaller is checked again
                                // with File.Exists. A file missing from disk is skipped silently,
                                // with no update logged.
                                if (System.IO.File.Exists(sConfigFilePath))
                                {
                                    streamReaderObj = new StreamReader(sConfigFilePath);
                                    sFileData = streamReaderObj.ReadToEnd();

                                    streamReaderObj.Close();
                                    sFileData = sFileData.Replace("localhost", sWebServiceIP);
                                    sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                                    streamWriterObj = new StreamWriter(sConfigFilePath);
                                    streamWriterObj.Write(sFileData);
                                    streamWriterObj.Close();
                                    HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                                }

                            }
                        }
                        catch (Exception exc)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Exception Occured while updating ALNTFSMonitoringService exe config file. Exception -> " + exc.Message);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        }

                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Method (" + MethodBase.GetCurrentMethod().Name + ") completed.");
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Exception Occured while updating ALNTFSMonitoringService exe config file. Exception-> " + ex.Message);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodBase.GetCurrentMethod().Name));
                    }
                }


                // Web Services group. These configs take the Web Services shared drive root rather
                // than the Solutions one, and they have the same per-file try and catch.
                if (IsWebServiceInstalled == "1")
                {
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\DashboardService.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            // The second operand repeats the enclosing test, so the result depends
                            // only on Solutions: "1" gives Single and anything else, including
                            // null, gives Multi. These services use the title-case values and the
                            // token $AL$INSTALLATIONMODE$AL$, unlike the uppercase DEPLOYMENTMODE
                            // values elsewhere.
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$INSTALLATIONMODE$AL$", "Single");
                            else
                                sFileData = sFileData.Replace("$AL$INSTALLATIONMODE$AL$", "Multi");
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\ALNotificationService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$INSTALLATIONMODE$AL$", "Single");
                            else
                                sFileData = sFileData.Replace("$AL$INSTALLATIONMODE$AL$", "Multi");

                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The back-office service gets the web service address, the Web Services
                        // root and the installation directory.
                        sConfigFilePath = sInstallationDir + @"Binaries\ALBackOfficeService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\AL_DAMBackGroundRequestHandler.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The XMP data utility under MigrationBinaries takes the
                        // TenantCreation-style business events rule: the local IP when the
                        // component is here, the configured value otherwise, with no protocol
                        // token.
                        sConfigFilePath = sInstallationDir + @"MigrationBinaries\XMPDataPoplulationUtility.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            if (IsBussinessEventsServerInstalled == "1")
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                            else
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The text cataloger has no "localhost" replacement, only the assembly,
                        // installation path, media server and share root tokens.
                        sConfigFilePath = sInstallationDir + @"Binaries\ALTextCataloger.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\AP_MigrationUtility.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // Second ALServices pass. On a Solutions plus Web Services machine, the
                        // first pass has already used the business events and share root tokens,
                        // so only the remaining ones change here. Without Solutions, this pass is
                        // the first one and also fills the share root, with the Web Services root.
                        sConfigFilePath = sInstallationDir + @"ALServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                if (string.IsNullOrEmpty(sBusinessEventsServerIP))
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                                    if (!IPAddress.TryParse(sHostIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                                else
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                    if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                            }
                            else
                            {
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                else
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                            }

                            // Fixed TRUE values. With Web Services on this machine, the image and
                            // MS Office processors are treated as on the same network. This
                            // matches the TRUE that the PluginService and MSMQ manager rules give
                            // when Web Services is "1".
                            sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");

                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$SOLUTIONMACHINEIP$AL$", sSolutionIP);
                            sFileData = sFileData.Replace("$AL$MSOfficeProcessorIP$AL$", sMSOfficeIP);


                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // Second ALCleanup pass. Solutions "0" picks the Web Services root and "1"
                        // the Solutions root. With Solutions "1" on a Web Services machine, the
                        // first pass has already filled the token, so this choice only takes
                        // effect when Solutions is "0".
                        sConfigFilePath = sInstallationDir + @"Binaries\ALCleanup.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            if (IsSolutionInstalled == "0")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            else if (IsSolutionInstalled == "1")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The security policy service gets the web service address and the Web
                        // Services root. An unset root leaves the token empty.
                        sConfigFilePath = sInstallationDir + @"Binaries\SecurityPolicyService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            if (string.IsNullOrEmpty(sWebservicesSharedDrivePath))
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", "");
                            else
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\ALImportInvoiceUtility.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            if (string.IsNullOrEmpty(sWebservicesSharedDrivePath))
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", "");
                            else
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The report scheduler also receives the MS Office processor address along
                        // with the usual path tokens.
                        sConfigFilePath = sInstallationDir + @"Binaries\ALReportScheduler.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            if (string.IsNullOrEmpty(sWebservicesSharedDrivePath))
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", "");
                            else
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$MSOfficeProcessorIP$AL$", sMSOfficeIP);



                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // First of two passes over the InDesign CS3 configuration. On a Web
                        // Services machine, $SANSUI_WS_IP$ gets the InDesign entry. The InDesign
                        // group further down sets it to the local IP only if this pass has not
                        // already replaced it.
                        sConfigFilePath = sInstallationDir + @"Configuration\XML\InDesignCS3_Config.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir);
                            sFileData = sFileData.Replace("$SANSUI_WS_IP$", sDesignIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\DamVaultUserAccess.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            if (string.IsNullOrEmpty(sWebservicesSharedDrivePath))
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", "");
                            else
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The diagnostic settings file only needs the media server address.
                        sConfigFilePath = sInstallationDir + @"Binaries\MOMDiagnosticUtilitySettings.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }

                #region 2.6.12 <MediaProcessorInfo> & Web Service

                // 40) Update "MediaRequestRouter.xml" with data, need  to read values from MigrationConfig.xml
                #endregion
                if (IsSolutionInstalled == "1" || IsWebServiceInstalled == "1")
                {
                    try
                    {
                        // On Solutions or Web Services machines, MediaRequestRouter.xml is rebuilt
                        // in two stages. First an XmlDocument edits two known nodes and saves;
                        // then a text pass over the saved file replaces the remaining tokens. If
                        // either node is missing, SelectSingleNode returns null and the access
                        // throws, and the catch skips the whole file.
                        sConfigFilePath = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            #region Reading Medai Processors

                            XmlDocument MediaRouterDoc = new XmlDocument();
                            MediaRouterDoc.Load(@sConfigFilePath);
                            // The undelivered queue is set to this machine whatever the node held
                            // before. For example, a local address h gives
                            // FormatName:DIRECT=TCP:h\Private$\UndeliveredQ.
                            MediaRouterDoc.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH").InnerText = "FormatName:DIRECT=TCP:" + sHostIP + "\\Private$\\UndeliveredQ";
                            // Only the $LOCALMACHINEIP$ inside the output queue path is replaced
                            // through XML. The text pass below replaces the same token everywhere
                            // else in the file.
                            string outputQPath = MediaRouterDoc.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH").InnerText;
                            outputQPath = outputQPath.Replace("$LOCALMACHINEIP$", sHostIP);
                            MediaRouterDoc.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH").InnerText = outputQPath;
                            MediaRouterDoc.Save(sConfigFilePath);

                            // The file is read back as text after Save, so the text pass works on
                            // the XML writer's output rather than the originally dropped
                            // formatting.
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();
                            streamReaderObj.Close();

                            // The WebServices entry is read directly rather than through
                            // sWebServiceIP, so a virtual IP chosen above does not reach this
                            // file. Both protocol tokens follow that one entry, TCP if it parses
                            // as an address and OS otherwise, including the token for the local
                            // machine.
                            sFileData = sFileData.Replace("$WSMACHINEIP$", HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices"));
                            sFileData = sFileData.Replace("$LOCALMACHINEIP$", sHostIP);
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices"), out ipAddress))
                            {
                                sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "OS");
                                sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "TCP");
                                sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "TCP");
                            }
                            sFileData = sFileData.Replace("$WS_INDESIGN_MACHINEIP$", sDesignIP);
                            sFileData = sFileData.Replace("$WS_FLVGENERATOR_MACHINEIP$", sFLVGeneratorIP);
                            sFileData = sFileData.Replace("$MEDIASERVERIP$", sMediaServerIP);
                            // The protocol for the media server, InDesign and FLV generator tokens
                            // is decided by the raw migration entry, not by the variable used for
                            // the address text. Both come from the same entry, so they agree.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaServer"), out ipAddress))
                                sFileData = sFileData.Replace("$MEDIASERVERIP_PROTOCOL$", "OS");
                            else
                                sFileData = sFileData.Replace("$MEDIASERVERIP_PROTOCOL$", "TCP");
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/InDesign"), out ipAddress))
                                sFileData = sFileData.Replace("$MP_INDESIGN_MACHINEIP_PROTOCOL$", "OS");
                            else
                                sFileData = sFileData.Replace("$MP_INDESIGN_MACHINEIP_PROTOCOL$", "TCP");
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator"), out ipAddress))
                                sFileData = sFileData.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "OS");
                            else
                                sFileData = sFileData.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "TCP");


                            // $INSTALLATIONDIR$ gets the installation directory without its last
                            // character, which drops the trailing backslash: D:\App\ becomes
                            // D:\App. An empty directory string would make Substring throw, and
                            // the catch would skip this file.
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir.Substring(0, sInstallationDir.Length - 1));
                            sFileData = sFileData.Replace("$SOLUTIONMACHINEIP$", sSolutionIP);
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/Solutions"), out ipAddress))
                                sFileData = sFileData.Replace("$SOLUTIONMACHINEIP_PROTOCOL$", "OS");
                            else
                                sFileData = sFileData.Replace("$SOLUTIONMACHINEIP_PROTOCOL$", "TCP");


                            // Queue paths for the three processors follow one pattern. A migration
                            // entry that parses as an IP address puts the queue on that machine,
                            // as in TCP:<mediaIP>\Private$\. An entry that does not parse, such as
                            // a host name or null, puts it on this machine's address instead.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaGenerator"), out ipAddress))
                                sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                            else
                                sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sMediaIP + "\\Private$\\");

                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MSOfficeProcessor"), out ipAddress))
                                sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                            else
                                sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sMSOfficeIP + "\\Private$\\");

                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator"), out ipAddress))
                                sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                            else
                                sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sFLVGeneratorIP + "\\Private$\\");

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                            #endregion
                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }

                #region 2.6.12 <MediaProcessorInfo> & Web Service

                // 48) Replace localhost in PluginService.exe.Config with webservice Ip
                // 48) Replace "$AL$UPLOADASSEMBLYNAME$AL$" in PluginService.exe.Config with img dll
                #endregion
                if (IsWebServiceInstalled == "1" || IsMediaServerInstalled == "1")
                {
                    // Runs on Web Services or Media Server machines. Each same-network token is
                    // TRUE when Web Services or that processor is here. Otherwise the previous
                    // setting is carried over from the backup copy's appSettings key,
                    // IMAGEPROCESSOR_ISONSAMENETWORK or MSOFFICEPROCESSOR_ISONSAMENETWORK.
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\PluginService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();

                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");

                            if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            else
                                sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value"));

                            if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            else
                                sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value"));

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);
                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                    // On a media server, the same-network values come from the backed-up
                    // MediaRequestRouter.xml rather than from a backup of each config. A processor
                    // that the helper leaves out of the table yields null after the cast, and
                    // Replace with a null value deletes the token.
                    if (IsMediaServerInstalled == "1")
                    {
                        string[] mediaprocessors = { "IMAGEPROCESSOR", "MSOFFICEPROCESSOR" };
                        Hashtable mediaprocessoronsamenetwork = new Hashtable();
                        IsMediaProcessorOnSameNetwork(mediaprocessors, ref mediaprocessoronsamenetwork);
                        try
                        {
                            // First of two passes over AL_MSMQManagerService.exe.config. The later
                            // pass, which runs for any installed component, fills what is left
                            // here, such as the deployment mode, share root and business events
                            // tokens.
                            sConfigFilePath = sInstallationDir + @"Binaries\AL_MSMQManagerService.exe.config";
                            if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                            {
                                streamReaderObj = new StreamReader(sConfigFilePath);
                                sFileData = streamReaderObj.ReadToEnd();

                                streamReaderObj.Close();
                                sFileData = sFileData.Replace("localhost", sWebServiceIP);
                                sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");

                                if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", (string)mediaprocessoronsamenetwork["IMAGEPROCESSOR"]);

                                if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", (string)mediaprocessoronsamenetwork["MSOFFICEPROCESSOR"]);


                                streamWriterObj = new StreamWriter(sConfigFilePath);
                                streamWriterObj.Write(sFileData);
                                streamWriterObj.Close();
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                                Console.WriteLine("Updated file " + sConfigFilePath);
                            }
                        }
                        catch (Exception exc)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                            Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                        }

                        try
                        {
                            // In this media services web.config, "localhost" is redirected only
                            // when Web Services is here, so a media server only machine keeps its
                            // local references.
                            sConfigFilePath = sInstallationDir + @"ALMediaServices\Web.config";
                            if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                            {
                                streamReaderObj = new StreamReader(sConfigFilePath);
                                sFileData = streamReaderObj.ReadToEnd();

                                streamReaderObj.Close();
                                if (IsWebServiceInstalled == "1")
                                    sFileData = sFileData.Replace("localhost", sWebServiceIP);

                                sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");

                                if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", (string)mediaprocessoronsamenetwork["IMAGEPROCESSOR"]);

                                if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", (string)mediaprocessoronsamenetwork["MSOFFICEPROCESSOR"]);

                                // Order matters. "localporthost" does not contain "localhost", so
                                // the earlier Replace leaves it alone; turning it into "localhost"
                                // only afterwards keeps that reference local even after the other
                                // "localhost" occurrences were redirected. Doing this first would
                                // let the web service address replace it too.
                                sFileData = sFileData.Replace("localporthost", "localhost");

                                streamWriterObj = new StreamWriter(sConfigFilePath);
                                streamWriterObj.Write(sFileData);
                                streamWriterObj.Close();
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                                Console.WriteLine("Updated file " + sConfigFilePath);
                            }
                        }
                        catch (Exception exc)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                            Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                        }

                    }
                }
                if (IsCatalogerInstalled == "1")
                {
                    // The IsPrimaryCataloger registry value picks the cataloger address for both
                    // files below. "1" uses the Cataloger entry; any other value, including a
                    // missing one, uses SecondaryCataloger.
                    HotFixCommon.ReadWelbezaRegistry("IsPrimaryCataloger", out sIsPrimaryCataloger);

                    #region 2.6.10 <<ADCataloger MachineIP>> tag

                    // 41) Replace "localhost" with WebService IP in FileWatcher.exe.config in post script
                    // 41) Replace "$AL$CatalogerMachineIP$AL$" with CatalogerMachineIP in FileWatcher.exe.config in post script
                    #endregion
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\FileWatcher.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();
                            streamReaderObj.Close();

                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            if (sIsPrimaryCataloger == "1")
                                sFileData = sFileData.Replace("$AL$CatalogerMachineIP$AL$", sCatalogerIP);
                            else
                                sFileData = sFileData.Replace("$AL$CatalogerMachineIP$AL$", sSecondaryCatalogerIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }

                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // Cataloger.exe.Config. When Web Services is here, every same-network
                        // token becomes TRUE. Otherwise each flag is carried over from the
                        // backed-up copy of this same file under its own appSettings key.
                        sConfigFilePath = sInstallationDir + @"Binaries\Cataloger.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            else
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");

                            if (IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", "TRUE");
                            else
                                sFileData = sFileData.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value"));

                            if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            else
                                sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value"));

                            if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            else
                                sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value"));

                            if (sIsPrimaryCataloger == "1")
                                sFileData = sFileData.Replace("$AL$CatalogerMachineIP$AL$", sCatalogerIP);
                            else
                                sFileData = sFileData.Replace("$AL$CatalogerMachineIP$AL$", sSecondaryCatalogerIP);
                            // The FLV generator flag is TRUE when it is installed here. Otherwise
                            // the backup value is used, and an empty or missing backup value also
                            // yields TRUE, so the token never ends up empty.
                            if (IsFLVGeneratorInstalled == "1")
                                sFileData = sFileData.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                            else
                            {
                                string sFLVFlag = HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='FLVGENERATOR_ISONSAMENETWORK']", "value");
                                if (!string.IsNullOrEmpty(sFLVFlag))
                                    sFileData = sFileData.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", sFLVFlag);
                                else
                                    sFileData = sFileData.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                            }
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // Third ALCleanup pass. The share root is cleared only on a cataloger
                        // machine where Solutions and Web Services are both exactly "0". If either
                        // flag is null, the token stays.
                        sConfigFilePath = sInstallationDir + @"Binaries\ALCleanup.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            if (IsSolutionInstalled == "0" && IsWebServiceInstalled == "0")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", "");
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // Third ALServices pass. It clears any share root token still present. On
                        // a machine that also has Solutions or Web Services, an earlier pass
                        // already filled that token, so in practice this affects cataloger
                        // machines without either.
                        sConfigFilePath = sInstallationDir + @"ALServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", "");

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    try
                    {
                        // The plugin list's token is replaced with the full installation
                        // directory, trailing backslash kept, unlike the trimmed $INSTALLATIONDIR$
                        // in MediaRequestRouter.xml.
                        sConfigFilePath = sInstallationDir + @"Binaries\CatalogerPlugins.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$AL$INSTALATIONDIR$AL$", sInstallationDir);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }

                if (IsMediaServerInstalled == "1")
                {
                    try
                    {
                        // Second pass over the media services web.config. The share root is
                        // restored from the SHAREDDRIVEROOT key of this file's backup rather than
                        // from the migration configuration.
                        sConfigFilePath = sInstallationDir + @"ALMediaServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$AL$INTERNETADDRESS$AL$", sInternetAccessibleName);
                            sFileData = sFileData.Replace("$AL$SOLUTIONMACHINEIP$AL$", sSolutionIP);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            sFileData = sFileData.Replace("$AL$WEBSERVICEIP$AL$", sWebServiceIP);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='SHAREDDRIVEROOT']", "value"));
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }

                // The test covers every tracked component except business events. This second MSMQ
                // manager pass fills the tokens the media server pass left, and on other machines
                // it is the only pass.
                if (IsWebServiceInstalled == "1" || IsIndesignMediaProcessorInstalled == "1" || IsFLVGeneratorInstalled == "1" || IsCatalogerInstalled == "1" || IsSolutionInstalled == "1" || IsMediaServerInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                {
                    #region 2.6.12 <MediaProcessorInfo> tag

                    // 43) Replace "$AL$DEPLOYMENTMODE$AL$" in AL_MSMQManagerService.exe.config with installation mode path for mediaprocessor
                    // 43) Replace "$AL$ALINSTALLATIONPATH$AL$" in AL_MSMQManagerService.exe.config with installation path for mediaprocess
                    #endregion
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Binaries\AL_MSMQManagerService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("localhost", sWebServiceIP);
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");

                            // Like ALIntegrationServices, this mode ignores the cataloger:
                            // Solutions and Web Services both "1" give SINGLE.
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            else
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                if (string.IsNullOrEmpty(sBusinessEventsServerIP))
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                                    if (!IPAddress.TryParse(sHostIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                                else
                                {
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                    if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                    else
                                        sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                                }
                            }
                            else
                            {
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                else
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                            }

                            // The share root comes from the backed-up value in this same file, so
                            // a machine keeps the root it had before the hot fix.
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "configuration/appSettings/add [@key='SHAREDDRIVEROOT']", "value"));
                            sFileData = sFileData.Replace("$AL$MSOfficeProcessorIP$AL$", sMSOfficeIP);
                            // Only on a cataloger machine are the same-network tokens filled here,
                            // from the Cataloger.exe.Config backup. On a media server the first
                            // pass already set them; elsewhere they remain as placeholders in this
                            // file.
                            if (IsCatalogerInstalled == "1")
                            {
                                string sCatalogexeConfigFilePath = sInstallationDir + @"Binaries\Cataloger.exe.Config";
                                if (IsWebServiceInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sCatalogexeConfigFilePath, "configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value"));

                                if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sCatalogexeConfigFilePath, "configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value"));

                                if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                else
                                    sFileData = sFileData.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sCatalogexeConfigFilePath, "configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value"));

                                if (IsFLVGeneratorInstalled == "1")
                                    sFileData = sFileData.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                                else
                                {
                                    string sFLVFlag = HotFixCommon.getValueFromBackupFile(sCatalogexeConfigFilePath, "configuration/appSettings/add [@key='FLVGENERATOR_ISONSAMENETWORK']", "value");
                                    if (!string.IsNullOrEmpty(sFLVFlag))
                                        sFileData = sFileData.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", sFLVFlag);
                                    else
                                        sFileData = sFileData.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                                }
                            }
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }

                #region 2.6.13 <Cataloger> tag
                // Cataloger machines without Web Services route queues by two tests. A processor
                // installed here gets a local queue; otherwise the same-network settings in the
                // Cataloger.exe.Config backup decide. TRUE gives a direct TCP path, and any other
                // value gives an HTTP path through /msmq/.
                if (IsCatalogerInstalled == "1" && IsWebServiceInstalled == "0")
                {
                    // 60)  update  MediaRequestRouter.xml with data, need  to read values from MigrationConfig.xml for cataloger 
                    try
                    {
                        XmlDocument MediaRouterDoc = null;
                        sConfigFilePath = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            MediaRouterDoc = new XmlDocument();
                            MediaRouterDoc.Load(@sConfigFilePath);
                            // Only the undelivered queue node is set through XML here. The output
                            // queue's $LOCALMACHINEIP$ is left to the text pass, which replaces
                            // that token throughout the file.
                            MediaRouterDoc.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH").InnerText = "FormatName:DIRECT=TCP:" + sHostIP + "\\Private$\\UndeliveredQ";
                            MediaRouterDoc.Save(sConfigFilePath);


                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();
                            streamReaderObj.Close();

                            if (IsImageProcessorMediaPRocessorInstalled == "1")
                                sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                            else
                            {
                                string IsImageProcessorOnSameNetwork = null;
                                IsImageProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(HotFixCommon.GetInstallationDir() + @"Binaries\Cataloger.exe.Config", "configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value");
                                if (!string.IsNullOrEmpty(IsImageProcessorOnSameNetwork) && IsImageProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaGenerator"), out ipAddress))
                                        sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                                    else
                                        sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sMediaIP + "\\Private$\\");
                                }
                                else
                                    sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "HTTP://" + sMediaIP + "/msmq/Private$/");
                            }




                            sFileData = sFileData.Replace("$WS_FLVGENERATOR_MACHINEIP$", sFLVGeneratorIP);
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator"), out ipAddress))
                                sFileData = sFileData.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "OS");
                            else
                                sFileData = sFileData.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "TCP");

                            // The FLV generator is local here, so its queue is on this machine.
                            // Otherwise an empty backup value counts as TRUE and gives a TCP queue
                            // on the FLV generator address. An explicit non-TRUE value gives the
                            // HTTP form on that address.
                            if (IsFLVGeneratorInstalled == "1")
                                sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                            else
                            {
                                string IsFLVProcessorOnSameNetwork = null;
                                IsFLVProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(HotFixCommon.GetInstallationDir() + @"Binaries\Cataloger.exe.Config", "configuration/appSettings/add [@key='FLVGENERATOR_ISONSAMENETWORK']", "value");
                                if (string.IsNullOrEmpty(IsFLVProcessorOnSameNetwork))
                                    IsFLVProcessorOnSameNetwork = "TRUE";

                                if (!string.IsNullOrEmpty(IsFLVProcessorOnSameNetwork) && IsFLVProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator"), out ipAddress))
                                        sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sFLVGeneratorIP + "\\Private$\\");
                                    else
                                        sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sFLVGeneratorIP + "\\Private$\\");
                                }
                                else
                                    sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "HTTP://" + sFLVGeneratorIP + "/msmq/Private$/");
                            }
                            // The MS Office processor follows the image processor's pattern with
                            // its own backup key and address.
                            if (IsMSOfficeProcessorInstalled == "1")
                                sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                            else
                            {
                                string IsMSOfficeProcessorOnSameNetwork = null;
                                IsMSOfficeProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(HotFixCommon.GetInstallationDir() + @"Binaries\Cataloger.exe.Config", "configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value");
                                if (!string.IsNullOrEmpty(IsMSOfficeProcessorOnSameNetwork) && IsMSOfficeProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MSOfficeProcessor"), out ipAddress))
                                        sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sHostIP + "\\Private$\\");
                                    else
                                        sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sMSOfficeIP + "\\Private$\\");
                                }
                                else
                                    sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "HTTP://" + sMSOfficeIP + "/msmq/Private$/");
                            }

                            // The cataloger's ISMEDIAPROCESSORONSAMENETWORK backup setting decides
                            // how the web service and local queues are reached. For a non-TRUE
                            // value, tokens followed by \Private$\ become
                            // //<address>/msmq/Private$/ before the bare tokens are replaced
                            // further down. If the order were reversed, the bare replacement would
                            // consume those tokens first and no HTTP path would be formed.
                            string IsWebServiceOnSameNetwork = null;
                            IsWebServiceOnSameNetwork = HotFixCommon.getValueFromBackupFile(HotFixCommon.GetInstallationDir() + @"Binaries\Cataloger.exe.Config", "configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value");
                            if (!string.IsNullOrEmpty(IsWebServiceOnSameNetwork) && IsWebServiceOnSameNetwork.ToUpper() == "TRUE")
                            {
                                sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "TCP");
                                sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "TCP");
                            }
                            else
                            {
                                sFileData = sFileData.Replace("$WSMACHINEIP$\\Private$\\", "//" + sWebServiceIP + "/msmq/Private$/");
                                sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "HTTP");
                                sFileData = sFileData.Replace("$LOCALMACHINEIP$\\Private$\\", "//" + sHostIP + "/msmq/Private$/");
                                sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "HTTP");
                            }
                            // The trailing backslash is trimmed as in the Solutions pass. The bare
                            // address tokens are replaced last, so only occurrences not already
                            // turned into HTTP paths receive plain addresses.
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir.Substring(0, sInstallationDir.Length - 1));
                            sFileData = sFileData.Replace("$WSMACHINEIP$", sWebServiceIP);
                            sFileData = sFileData.Replace("$LOCALMACHINEIP$", sHostIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                }
                #endregion
                #region 2.6.14
                // Runs only on a media server with neither Web Services nor Cataloger. The helper
                // builds its own target path, which may lie under the share root found in the
                // backed-up media services config rather than the path tested here. It rethrows on
                // failure, and that failure is logged again in this catch.
                if (IsMediaServerInstalled == "1" && IsWebServiceInstalled != "1" && IsCatalogerInstalled != "1")
                {
                    // 62)  update  MediaRequestRouter.xml with data, need  to read values from MigrationConfig.xml for media server
                    try
                    {
                        sConfigFilePath = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            processMediaRequestRouterXMLForMediaServer(sHostIP);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }
                #endregion
                #region 2.6.6.1 <SharedDriveRoot_Solutions> tag
                // Any component except the image, MS Office and business events ones triggers this
                // file. Its $INSTALLATIONDIR$ is the installation directory without the trailing
                // backslash, matching MediaRequestRouter.xml. The path comes from GetBasePath.
                if (IsWebServiceInstalled == "1" || IsIndesignMediaProcessorInstalled == "1" || IsFLVGeneratorInstalled == "1" || IsCatalogerInstalled == "1" || IsSolutionInstalled == "1" || IsMediaServerInstalled == "1")
                {
                    // 19) Update Assetlink Queue Manager Config.xml with installation path
                    try
                    {
                        sConfigFilePath = HotFixCommon.GetBasePath() + "Configuration\\XML\\Assetlink Queue Manager Config.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir.Substring(0, sInstallationDir.Length - 1));
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }
                #endregion

                #region 2.6.6.1 <SharedDriveRoot_Solutions> tag
                // Shared ALServices pass. It fills the installation path, a fixed default folder,
                // a fixed timeout value, the upload assembly, the three-flag deployment mode and
                // the media server address. The session validation token becomes the
                // SessionValidation httpModules element with Web Services "1", and a single space
                // otherwise.
                if (IsWebServiceInstalled == "1" || IsCatalogerInstalled == "1" || IsMediaServerInstalled == "1")
                {
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"ALServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            sFileData = sFileData.Replace("$AL$DEFAULTPATH$AL$", @"C:\Temp");
                            sFileData = sFileData.Replace("$AL$MEDIAPROCESSINGTIMEOUT$AL$", "3600000");
                            sFileData = sFileData.Replace("$AL$UPLOADASSEMBLYNAME$AL$", sInstallationDir + @"Binaries\ALCommonExtension.dll");
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            else
                                sFileData = sFileData.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");

                            sFileData = sFileData.Replace("$AL$MEDIASERVERIP$AL$", sMediaServerIP);
                            if (IsWebServiceInstalled == "1")
                                sFileData = sFileData.Replace("$AL$SESSIONVALIDATION$AL$", @"<httpModules><add name=""SessionValidation"" type=""SessionValidation.SessionValidation, SessionValidation"" /></httpModules>");
                            else
                                sFileData = sFileData.Replace("$AL$SESSIONVALIDATION$AL$", " ");

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }

                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }
                #endregion

                #region 2.6.12 <MediaProcessorInfo> tag
                // Second InDesign pass. $SANSUI_WS_IP$ receives the local address only if the Web
                // Services pass did not already replace it. $INDESIGNSERVERPATH$ is carried over
                // from the backup only when neither shared drive root is configured; otherwise
                // that token stays.
                if (IsIndesignMediaProcessorInstalled == "1")
                {
                    // Migrate the values from the backed up config file
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Configuration\XML\InDesignCS3_Config.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir);
                            sFileData = sFileData.Replace("$SANSUI_WS_IP$", sHostIP);
                            if (string.IsNullOrEmpty(sSolutionsSharedDrivePath) && string.IsNullOrEmpty(sWebservicesSharedDrivePath))
                                sFileData = sFileData.Replace("$INDESIGNSERVERPATH$", HotFixCommon.getValueFromBackupFile(sConfigFilePath, "INDESIGNCS3/SERVERCONFIGURATION/SERVERPATH", null));
                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }
                }
                #endregion

                #region 2.6.5 <BusinessEventsServer> tag
                if (IsBussinessEventsServerInstalled == "1")
                {
                    // 46) Update BusinessEventsService.exe.config with sharedriveroot path in post script
                    // 46) Update BusinessEventsService.exe.config with installation path in post script
                    // 46) Update BusinessEventsService.exe.config with webservices Ip in post script
                    try
                    {
                        // The business events service config gets the untrimmed installation
                        // directory, the Solutions root and the web service address.
                        sConfigFilePath = sInstallationDir + @"Binaries\BusinessEventsService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            sFileData = sFileData.Replace("$WSMACHINEIP$", sWebServiceIP);

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                    #region 2.6.6.1 <SharedDriveRoot_Solutions> tag
                    // 35) Replace "$SHAREDRIVEROOT$" in ALServices/Web.config with Solutionssharedrive
                    #endregion
                    try
                    {
                        // Last ALServices pass. Any session validation token still present
                        // receives the SessionValidation module whatever the Web Services flag is.
                        // The address rule here skips the installed-component test because this
                        // block already requires business events.
                        sConfigFilePath = sInstallationDir + @"ALServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();

                            streamReaderObj.Close();
                            sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir);
                            sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            sFileData = sFileData.Replace("$AL$SESSIONVALIDATION$AL$", @"<httpModules><add name=""SessionValidation"" type=""SessionValidation.SessionValidation, SessionValidation"" /></httpModules>");
                            sFileData = sFileData.Replace("$AL$ALINSTALLATIONPATH$AL$", sInstallationDir);
                            if (string.IsNullOrEmpty(sBusinessEventsServerIP))
                            {
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sHostIP);
                                if (!IPAddress.TryParse(sHostIP, out ipAddress))
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                else
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                            }
                            else
                            {
                                sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP$", sBusinessEventsServerIP);
                                if (!IPAddress.TryParse(sBusinessEventsServerIP, out ipAddress))
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "OS");
                                else
                                    sFileData = sFileData.Replace("$BUSINESSEVENTSSERVERIP_PROTOCOL$", "TCP");
                            }

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                    }

                }
                #endregion

                #region 2.6.6.1 <SharedDriveRoot_Solutions> tag
                // The condition reduces to Solutions "1", or Web Services "1" with Solutions
                // exactly "0". A Web Services machine whose Solutions flag is null is not covered.
                if ((IsWebServiceInstalled == "1" && IsSolutionInstalled == "1") || (IsWebServiceInstalled == "1" && IsSolutionInstalled == "0") || (IsSolutionInstalled == "1"))
                {
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        // 64) modify  Assetlink.xml with data, need  to read values from MigrationConfig.xml
                        try
                        {
                            // The file is read as text and three tokens are filled. Deployment
                            // mode is Not LoadBalance when both roots are empty and LoadBalance
                            // when both are set. With exactly one root set, the deployment mode
                            // token is left in place.
                            sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink.xml";
                            streamReaderObj = new StreamReader(sConfigFilePath);
                            sFileData = streamReaderObj.ReadToEnd();
                            streamReaderObj.Close();

                            #region 2.2 <DeploymentMode> tag

                            // 13) Update Assetlink.xml with deployment mode
                            if (string.IsNullOrEmpty(sWebservicesSharedDrivePath) && string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                                sFileData = sFileData.Replace("$DEPLOYMENTMODE$", "Not LoadBalance");
                            else if (!string.IsNullOrEmpty(sWebservicesSharedDrivePath) && !string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                                sFileData = sFileData.Replace("$DEPLOYMENTMODE$", "LoadBalance");
                            #endregion
                            #region 2.6.6.1 <SharedDriveRoot_Solutions> tag

                            // Share root choice: with Solutions "1" and Web Services "1" or "0",
                            // the Solutions root is used; with Web Services "1" and Solutions "0",
                            // the Web Services root. Any other combination leaves the token.
                            if (IsWebServiceInstalled == "1" && IsSolutionInstalled == "1")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            else if (IsWebServiceInstalled == "0" && IsSolutionInstalled == "1")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sSolutionsSharedDrivePath);
                            else if (IsWebServiceInstalled == "1" && IsSolutionInstalled == "0")
                                sFileData = sFileData.Replace("$SHAREDRIVEROOT$", sWebservicesSharedDrivePath);
                            #endregion
                            #region 2.6.10 <ASPNETSessionStateService> tag

                            sFileData = sFileData.Replace("$ASPNETSTATESERVICEIP$", sASPNETStateServiceIP);
                            #endregion

                            streamWriterObj = new StreamWriter(sConfigFilePath);
                            streamWriterObj.Write(sFileData);
                            streamWriterObj.Close();
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                            Console.WriteLine("Updated file " + sConfigFilePath);

                        }
                        catch (Exception exc)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                            Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                        }


                        // Tenant restore sits outside the per-file try above. A missing or
                        // unreadable backup Assetlink.xml therefore reaches the outer catch and
                        // aborts the installer.
                        XmlDocument docAssetlinkUpgrade = null;
                        XmlDocument docAssetlinkHotFix = null;
                        XPathNodeIterator tenantIterator = null;
                        string TenantListXML = null;
                        sConfigFilePath = HotFixCommon.CreateBackupFolderPath() + @"\Configuration\XML\Assetlink.xml";
                        docAssetlinkUpgrade = new XmlDocument();
                        docAssetlinkUpgrade.Load(@sConfigFilePath);
                        // Selects every Tenant element under TenantList in the backup copy. Only
                        // each tenant's Name attribute is read, so any other attribute or child of
                        // a backed-up tenant is not carried over.
                        tenantIterator = docAssetlinkUpgrade.CreateNavigator().Select("Assetlink/TenantList/Tenant");
                        TenantListXML = null;
                        while (tenantIterator.MoveNext())
                        {
                            // TenantListXML starts null, and concatenating onto null yields just the
                            // right-hand text. Two tenants named A and B give <Tenant Name="A"
                            // /><Tenant Name="B" />.
                            TenantListXML = TenantListXML + "<Tenant Name=\"" + System.Security.SecurityElement.Escape(tenantIterator.Current.GetAttribute("Name", "")) + "\" />";
                        }
                        // No tenants in the backup leaves TenantListXML null, so the hot-fixed file
                        // keeps its own TenantList untouched.
                        if (!string.IsNullOrEmpty(TenantListXML))
                        {
                            docAssetlinkHotFix = new XmlDocument();
                            docAssetlinkHotFix.Load(sInstallationDir + @"\Configuration\XML\Assetlink.xml");
                            // Setting InnerXml replaces every existing child of TenantList with
                            // the restored list, so tenants present only in the newly dropped file
                            // are removed. A missing TenantList node makes SelectSingleNode return
                            // null and the assignment throws, which aborts the installer.
                            docAssetlinkHotFix.SelectSingleNode("Assetlink/TenantList").InnerXml = TenantListXML;
                            docAssetlinkHotFix.Save(sInstallationDir + @"\Configuration\XML\Assetlink.xml");
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Following Tenants are added in Assetlink.xml \n" + TenantListXML);
                            Console.WriteLine("Following Tenants are added in Assetlink.xml \n" + TenantListXML);
                        }
                        else
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "No Tenants were created in previous system, hence unable to populate Tenant list.");
                            Console.WriteLine("No Tenants were created in previous system, hence unable to populate Tenant list.");
                        }
                    }
                }
                #endregion

                #region 2.6.6.1 <SharedDriveRoot_Solutions> tag
                // Builds the folder layout on the Solutions root and copies the installed XML
                // files there. Folder names are appended directly, so the root is expected to end
                // with a separator. File.Copy overwrites a copy that an earlier install left on
                // the share.
                if (!string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                {
                    if (!System.IO.Directory.Exists(sSolutionsSharedDrivePath + "DashboardImages"))
                    {
                        System.IO.Directory.CreateDirectory(sSolutionsSharedDrivePath + "DashboardImages");
                    }
                    if (!System.IO.Directory.Exists(sSolutionsSharedDrivePath + @"Configuration"))
                    {
                        System.IO.Directory.CreateDirectory(sSolutionsSharedDrivePath + @"Configuration");
                    }
                    if (!System.IO.Directory.Exists(sSolutionsSharedDrivePath + @"Configuration\XML"))
                    {
                        System.IO.Directory.CreateDirectory(sSolutionsSharedDrivePath + @"Configuration\XML");
                    }
                    if (!System.IO.Directory.Exists(sSolutionsSharedDrivePath + "Temp"))
                    {
                        System.IO.Directory.CreateDirectory(sSolutionsSharedDrivePath + "Temp");
                    }

                    sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\Assetlink.xml", sSolutionsSharedDrivePath + @"Configuration\XML\Assetlink.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Assetlink.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\Assetlink.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\ALCleanUp.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\ALCleanUp.xml", sSolutionsSharedDrivePath + @"Configuration\XML\ALCleanUp.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'ALCleanUp.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\ALCleanUp.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink Queue Manager Config.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\Assetlink Queue Manager Config.xml", sSolutionsSharedDrivePath + @"Configuration\XML\Assetlink Queue Manager Config.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Assetlink Queue Manager Config.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\Assetlink Queue Manager Config.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\MediaRequestRouter.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\MediaRequestRouter.xml", sSolutionsSharedDrivePath + @"Configuration\XML\MediaRequestRouter.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'MediaRequestRouter.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\MediaRequestRouter.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\FrameWork_Tree.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\FrameWork_Tree.xml", sSolutionsSharedDrivePath + @"Configuration\XML\FrameWork_Tree.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'FrameWork_Tree.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\FrameWork_Tree.xml");
                    }
                }

                #endregion
                #region 2.6.6.2 <SharedDriveRoot_WebServices> tag
                // The same folder layout, minus DashboardImages, and the same copies are made on
                // the Web Services root under the same conditions.
                if (!string.IsNullOrEmpty(sWebservicesSharedDrivePath))
                {
                    if (!System.IO.Directory.Exists(sWebservicesSharedDrivePath + @"Configuration"))
                    {
                        System.IO.Directory.CreateDirectory(sWebservicesSharedDrivePath + @"Configuration");
                    }
                    if (!System.IO.Directory.Exists(sWebservicesSharedDrivePath + @"Configuration\XML"))
                    {
                        System.IO.Directory.CreateDirectory(sWebservicesSharedDrivePath + @"Configuration\XML");
                    }
                    if (!System.IO.Directory.Exists(sWebservicesSharedDrivePath + "Temp"))
                    {
                        System.IO.Directory.CreateDirectory(sWebservicesSharedDrivePath + "Temp");
                    }

                    sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\Assetlink.xml", sWebservicesSharedDrivePath + @"Configuration\XML\Assetlink.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Assetlink.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\Assetlink.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\ALCleanUp.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\ALCleanUp.xml", sWebservicesSharedDrivePath + @"Configuration\XML\ALCleanUp.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'ALCleanUp.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\ALCleanUp.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink Queue Manager Config.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\Assetlink Queue Manager Config.xml", sWebservicesSharedDrivePath + @"Configuration\XML\Assetlink Queue Manager Config.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Assetlink Queue Manager Config.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\Assetlink Queue Manager Config.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\MediaRequestRouter.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\MediaRequestRouter.xml", sWebservicesSharedDrivePath + @"Configuration\XML\MediaRequestRouter.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'MediaRequestRouter.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\MediaRequestRouter.xml");

                    }
                    sConfigFilePath = sInstallationDir + @"Configuration\XML\FrameWork_Tree.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                    {
                        System.IO.File.Copy(sInstallationDir + @"Configuration\XML\FrameWork_Tree.xml", sWebservicesSharedDrivePath + @"Configuration\XML\FrameWork_Tree.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'FrameWork_Tree.xml' to " + sSolutionsSharedDrivePath + @"Configuration\XML\FrameWork_Tree.xml");
                    }
                }

                // Without a Solutions shared drive, dashboard images live under the installation
                // directory. The folder is created only on a Solutions machine whose Web Services
                // flag is exactly "0".
                if (string.IsNullOrEmpty(sSolutionsSharedDrivePath))
                {
                    try
                    {
                        if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "0")
                        {
                            if (!System.IO.Directory.Exists(sInstallationDir + "DashboardImages"))
                            {
                                System.IO.Directory.CreateDirectory(sInstallationDir + "DashboardImages");
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Created directory DashboardImages");
                                Console.WriteLine("Created directory DashboardImages");
                            }

                        }
                    }
                    catch (Exception ex)
                    {

                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to create directory DashboardImages");
                        Console.WriteLine("Unable to create directory DashboardImages");
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodBase.GetCurrentMethod().Name));
                    }
                }


                #endregion
                #region 2.6.6.1 <SharedDriveRoot_Solutions> tag

                // The WebDAV folder is recreated from the WEBDAVLOCATION value in the backed-up
                // Assetlink.xml. It is skipped when that value is still the literal placeholder. A
                // null value makes Directory.Exists return false and CreateDirectory throw, which
                // the catch logs.
                if (IsSolutionInstalled == "1")
                {
                    string sWebDAVPath = null;
                    string asWebAccessFolderName = null;
                    try
                    {
                        sConfigFilePath = sInstallationDir + @"Configuration\XML\Assetlink.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(sConfigFilePath))
                        {
                            sWebDAVPath = HotFixCommon.getValueFromBackupFile(sInstallationDir + @"Configuration\XML\Assetlink.xml", "Assetlink/Settings/add [@name='WEBDAVLOCATION']", "value");
                            asWebAccessFolderName = sInstallationDir;
                            if (!System.IO.Directory.Exists(sWebDAVPath))
                            {
                                if (sWebDAVPath != "$WEBDAVLOCATION$")
                                {
                                    System.IO.Directory.CreateDirectory(sWebDAVPath);
                                    HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Created directory " + sWebDAVPath);
                                    Console.WriteLine("Created directory " + sWebDAVPath);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to create directory " + sWebDAVPath);
                        Console.WriteLine("Unable to create directory " + sWebDAVPath);
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodBase.GetCurrentMethod().Name));
                    }
                }

                #endregion
            }
            catch (Exception exc)
            {
                // Reached for errors outside the per-file blocks, such as DNS lookup, the tenant
                // restore or the shared drive copies. It records the error and aborts the
                // installer.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing " + MethodBase.GetCurrentMethod().Name +
                    ".Hence, aborting installer.");
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);
                HotFixCommon.AbortInstaller(exc.Message);

            }
        }
        /// <summary>
        /// This method will check for installed components and set corresponding global variables
        /// </summary>
        public void CheckForInstalledComponents()
        {
            //1. Get the list of components installed.
            //2. Parse through this list and set the values of the installed component flags.
            //      These flags are declared globally in this class and are used in the hot fix context.

            Hashtable htInstalledComponents = null;
            // The component names are joined with ";" and split back into an array of 11 names.
            // The switch has cases for 9 of them; the Illustrator and media streaming names pass
            // through without setting anything.
            string[] Components = null;
            try
            {
                htInstalledComponents = HotFixCommon.GetComponentsInstalled();

                string strComponentString = "BusinessEventsServer Installed" + ";" +
                    "CatalogerInstalled" + ";" +
                    "FLVGenerator MediaProcessor Installed" + ";" +
                    "Illustrator MediaProcessor Installed" + ";" +
                    "ImageProcessor MediaProcessor Installed" + ";" +
                    "InDesign MediaProcessor Installed" + ";" +
                    "MediaServer Installed" + ";" +
                    "MediaStreamingInstalled" + ";" +
                    "MSOfficeProcessor MediaProcessor Installed" + ";" +
                    "SolutionsInstalled" + ";" +
                    "WebServicesInstalled";

                Components = strComponentString.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Components.Length; i++)
                {
                    switch (Components[i])
                    {
                        #region IsBussinessEventsServerInstalled
                        case "BusinessEventsServer Installed":
                            // A name missing from the table leaves its flag unchanged: null for
                            // most flags, but IsSolutionInstalled may already hold the registry
                            // value. A present entry whose value is null would make ToString throw
                            // and abort the installer.
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsBussinessEventsServerInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsCatalogerInstalled
                        case "CatalogerInstalled":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsCatalogerInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsFLVGeneratorInstalled
                        case "FLVGenerator MediaProcessor Installed":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsFLVGeneratorInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsImageProcessorMediaPRocessorInstalled
                        case "ImageProcessor MediaProcessor Installed":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsImageProcessorMediaPRocessorInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsIndesignMediaProcessorInstalled
                        case "InDesign MediaProcessor Installed":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsIndesignMediaProcessorInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsMediaServerInstalled
                        case "MediaServer Installed":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsMediaServerInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsMSOfficeProcessorInstalled
                        case "MSOfficeProcessor MediaProcessor Installed":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsMSOfficeProcessorInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsSolutionInstalled
                        case "SolutionsInstalled":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsSolutionInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                        #region IsWebServiceInstalled
                        case "WebServicesInstalled":
                            if (htInstalledComponents.ContainsKey(Components[i]))
                                IsWebServiceInstalled = htInstalledComponents[Components[i]].ToString();
                            break;
                        #endregion
                    }
                }
            }
            catch (Exception exc)
            {
                // Failure here ends the run. The flags may be only partly set, and every decision
                // below depends on them.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing " + MethodBase.GetCurrentMethod().Name +
                   ".Hence, aborting installer. \n Exception: " + exc.Message);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);
                HotFixCommon.AbortInstaller(exc.Message);
            }
        }
        /// <summary>
        /// This function will check whether media processor and IIS media route are installed on same network
        /// </summary>
        /// <param name="MediaProcessors">This is of type string array contains media processor names </param>
        /// <param name="MediaProcessorOnSameNetwork">This will contains Media processor name as key and TRUE/FALSE as Value.</param>
        private void IsMediaProcessorOnSameNetwork(string[] MediaProcessors, ref Hashtable MediaProcessorOnSameNetwork)
        {
            string sConfigFilePath = null;
            XPathDocument xPathDocument = null;
            XPathNavigator xPathNavigator = null;
            XPathNavigator applicationNavigator = null;
            string mediaProcessorQPath = null;
            try
            {
                // The ref parameter is replaced with a new table, so the caller receives this
                // table and anything it passed in is discarded.
                MediaProcessorOnSameNetwork = new Hashtable();
                // Reads the backed-up MediaRequestRouter.xml, so the result reflects routing
                // before the hot fix rather than the newly dropped file.
                sConfigFilePath = string.Format("{0}\\Configuration\\XML\\MediaRequestRouter.xml", HotFixCommon.CreateBackupFolderPath());
                xPathDocument = new XPathDocument(sConfigFilePath);
                xPathNavigator = xPathDocument.CreateNavigator();
                foreach (string MediaProcessor in MediaProcessors)
                {
                    // Repeated processor names in the array are looked up once; the check also
                    // keeps Add from throwing on a duplicate key.
                    if (!MediaProcessorOnSameNetwork.ContainsKey(MediaProcessor))
                    {
                        // For IMAGEPROCESSOR the query is
                        // MEDIAPROCESSORS/MEDIAPROCESSOR[@SOLUTIONNAME='DAM']/APPLICATION[@TYPE='IMAGEPROCESSOR'].
                        // A processor with no such element gets no entry.
                        applicationNavigator = xPathNavigator.SelectSingleNode(string.Format("MEDIAPROCESSORS/MEDIAPROCESSOR[@SOLUTIONNAME='DAM']/APPLICATION[@TYPE='{0}']", MediaProcessor));
                        if (applicationNavigator != null)
                        {
                            // Classification by queue format. A path containing
                            // FormatName:DIRECT=TCP: or FormatName:DIRECT=OS: counts as same
                            // network (TRUE), and FormatName:DIRECT=HTTP: as not (FALSE). A path
                            // with none of these adds no entry. A missing MEDIAPROCESSORQPATH
                            // child throws and falls to the catch.
                            mediaProcessorQPath = applicationNavigator.SelectSingleNode("MEDIAPROCESSORQPATH").Value;
                            if (mediaProcessorQPath.Contains("FormatName:DIRECT=TCP:"))
                                MediaProcessorOnSameNetwork.Add(MediaProcessor, "TRUE");
                            else if (mediaProcessorQPath.Contains("FormatName:DIRECT=OS:"))
                                MediaProcessorOnSameNetwork.Add(MediaProcessor, "TRUE");
                            else if (mediaProcessorQPath.Contains("FormatName:DIRECT=HTTP:"))
                                MediaProcessorOnSameNetwork.Add(MediaProcessor, "FALSE");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // After any failure, such as a missing backup or a malformed node, every processor
                // not yet classified is set to TRUE. Entries already added before the failure keep
                // their values.
                foreach (string MediaProcessor in MediaProcessors)
                {
                    if (!MediaProcessorOnSameNetwork.ContainsKey(MediaProcessor))
                        MediaProcessorOnSameNetwork.Add(MediaProcessor, "TRUE");
                }
            }
        }
        /// <summary>
        /// This method will process media request Xml for mediaserver installed machine.
        /// MediaRequestRouter.xml file will get overwritten when user upgrade media server.
        /// Hence, we need to overwrite the configuration with correct configuration.
        /// </summary>
        /// <param name="LocalMachineIP">This is of type string and contains local system ip</param>
        private void processMediaRequestRouterXMLForMediaServer(string LocalMachineIP)
        {
            string sConfigFilePath = null;
            string sInstallationDir = null;
            string sShareDriveFolder = null, sWebServiceConfigFilePath = null;
            StreamReader streamReaderObj = null;
            StreamWriter streamWriterObj = null;
            string sFileData = null;
            IPAddress ipAddress = null;
            string sMediaGeneratorIP = null;
            string sMediaGenerator_UNC_Accessible = null;
            string sMSOfficeIP = null;
            string sMSOffice_UNC_Accessible = null;
            string sFLVGeneratorIP = null;
            string sFLVGenerator_UNC_Accessible = null;
            string sWebServiceIP = null;

            try
            {
                sInstallationDir = HotFixCommon.GetInstallationDir();
                ///Reading WebService Config file where the IO has been installed
                sWebServiceConfigFilePath = sInstallationDir + @"ALMediaServices\Web.Config";
                // Reads SHAREDDRIVEROOT from the backup of the media services web.config. A
                // non-empty value moves both the target file and the $INSTALLATIONDIR$ value onto
                // that shared drive.
                sShareDriveFolder = HotFixCommon.getValueFromBackupFile(@sWebServiceConfigFilePath, @"configuration/appSettings/add [@key='SHAREDDRIVEROOT']", "value");
                ///Setting the Media Server Configuration Path as the shared drive of Web Service
                if (!string.IsNullOrEmpty(sShareDriveFolder))
                {
                    sInstallationDir = sShareDriveFolder;
                }

                // With no shared drive, this is the same MediaRequestRouter.xml under the
                // installation directory that the caller tested.
                sConfigFilePath = sInstallationDir + "Configuration\\XML\\MediaRequestRouter.xml";

                sMediaGeneratorIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaGenerator");

                // The three _UNCAccessible entries are compared with the exact string "TRUE", so
                // "true" or a missing entry count as not accessible and lead to HTTP paths.
                sMediaGenerator_UNC_Accessible = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaGenerator_UNCAccessible");

                sMSOfficeIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MSOfficeProcessor");

                sMSOffice_UNC_Accessible = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MSOfficeProcessor_UNCAccessible");
                sFLVGeneratorIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator");
                sFLVGenerator_UNC_Accessible = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator_UNCAccessible");


                sWebServiceIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices");


                streamReaderObj = new StreamReader(sConfigFilePath);
                sFileData = streamReaderObj.ReadToEnd();
                streamReaderObj.Close();

                if (IsImageProcessorMediaPRocessorInstalled == "1")
                {
                    if (!IPAddress.TryParse(sMediaGeneratorIP, out ipAddress))
                        sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "OS:" + sMediaGeneratorIP + "\\Private$\\");
                    else
                        sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sMediaGeneratorIP + "\\Private$\\");
                }
                else
                {
                    if (sMediaGenerator_UNC_Accessible == "TRUE")
                        if (!IPAddress.TryParse(sMediaGeneratorIP, out ipAddress))
                            sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "OS:" + sMediaGeneratorIP + "\\Private$\\");
                        else
                            sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + sMediaGeneratorIP + "\\Private$\\");
                    else
                        sFileData = sFileData.Replace("$MP_MEDIAGENERATOR_QPATH$", "HTTP://" + sMediaGeneratorIP + "/msmq/Private$/");
                }
                if (IsMSOfficeProcessorInstalled == "1")
                {
                    if (!IPAddress.TryParse(sMSOfficeIP, out ipAddress))
                        sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "OS:" + sMSOfficeIP + "\\Private$\\");
                    else
                        sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sMSOfficeIP + "\\Private$\\");
                }
                else
                {
                    if (sMSOffice_UNC_Accessible == "TRUE")
                        if (!IPAddress.TryParse(sMSOfficeIP, out ipAddress))
                            sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "OS:" + sMSOfficeIP + "\\Private$\\");
                        else
                            sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + sMSOfficeIP + "\\Private$\\");
                    else
                        sFileData = sFileData.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "HTTP://" + sMSOfficeIP + "/msmq/Private$/");
                }
                if (IsFLVGeneratorInstalled == "1")
                {
                    if (!IPAddress.TryParse(sFLVGeneratorIP, out ipAddress))
                        sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "OS:" + sFLVGeneratorIP + "\\Private$\\");
                    else
                        sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sFLVGeneratorIP + "\\Private$\\");
                }
                else
                {
                    if (sFLVGenerator_UNC_Accessible == "TRUE")
                        if (!IPAddress.TryParse(sFLVGeneratorIP, out ipAddress))
                            sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "OS:" + sFLVGeneratorIP + "\\Private$\\");
                        else
                            sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + sFLVGeneratorIP + "\\Private$\\");
                    else
                        sFileData = sFileData.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "HTTP://" + sFLVGeneratorIP + "/msmq/Private$/");
                }
                // ProcessWebServiceMachineIP = true, ProcessLocalMachineIP = true
                if (sMediaGenerator_UNC_Accessible == "TRUE")
                {
                    // The media generator's UNC flag alone decides how the web service and local
                    // machine queues are reached; the MS Office and FLV flags play no part here.
                    if (!IPAddress.TryParse(sWebServiceIP, out ipAddress))
                        sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "OS");
                    else
                        sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "TCP");

                    sFileData = sFileData.Replace("$LOCALMACHINEIP$", LocalMachineIP);
                    if (!IPAddress.TryParse(LocalMachineIP, out ipAddress))
                        sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "OS");
                    else
                        sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "TCP");
                }
                else
                {
                    // The HTTP rewrite of the tokens followed by \Private$\ must run before
                    // $WSMACHINEIP$ is replaced below, or the plain address would already have
                    // consumed the token.
                    sFileData = sFileData.Replace("$WSMACHINEIP_PROTOCOL$", "HTTP");
                    sFileData = sFileData.Replace("$WSMACHINEIP$\\Private$\\", "//" + sWebServiceIP + "/msmq/Private$/");

                    sFileData = sFileData.Replace("$LOCALMACHINEIP_PROTOCOL$", "HTTP");
                    sFileData = sFileData.Replace("$LOCALMACHINEIP$\\Private$\\", "//" + LocalMachineIP + "/msmq/Private$/");
                }
                // Unlike the other MediaRequestRouter passes, $INSTALLATIONDIR$ here is not
                // trimmed, and it may be the shared drive root rather than the installation
                // directory.
                sFileData = sFileData.Replace("$INSTALLATIONDIR$", sInstallationDir);
                sFileData = sFileData.Replace("$WSMACHINEIP$", sWebServiceIP);


                streamWriterObj = new StreamWriter(sConfigFilePath);
                streamWriterObj.Write(sFileData);
                streamWriterObj.Close();

                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + sConfigFilePath);
                Console.WriteLine("Updated file " + sConfigFilePath);
            }
            catch (Exception exc)
            {
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + sConfigFilePath);
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                Console.WriteLine("\n Unable to update file " + sConfigFilePath);
                // The caller catches this rethrow and logs the same failure a second time.
                throw exc;

            }

        }
        /// <summary>
        /// This method will add impersonation tag into web.config files of ALServices, ClientTemplate, ALIntegration services, ADCataloger and ALMediaServices post hot fix installation.
        /// </summary>
        private void AddImpersonationTag()
        {
            string sIsSolutionInstalled = null;
            string sIsWebServiceInstalled = null;
            string sIsCatalogerInstalled = null;
            string sIsMediaServerInstalled = null;
            string sInstallationDir = null;
            string sImpersonateTag = null;
            string sFilePath = null;
            XmlDocument docWebConfig = null;
            XPathNavigator docNavigator = null;
            string sBasePath = null;
            bool bWinOsFlag = false;
            try
            {
                XmlNode systemWebNode = null;

                // Flags are read from the registry here rather than taken from the instance
                // fields, so this method does not depend on CheckForInstalledComponents having
                // run.
                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out sIsSolutionInstalled);
                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", out sIsWebServiceInstalled);
                HotFixCommon.ReadWelbezaRegistry("CatalogerInstalled", out sIsCatalogerInstalled);
                HotFixCommon.ReadWelbezaRegistry("MediaServer Installed", out sIsMediaServerInstalled);
                sInstallationDir = HotFixCommon.GetInstallationDir();
                sBasePath = HotFixCommon.GetBasePath();
                bWinOsFlag = Convert.ToBoolean(HotFixCommon.IsInstalledOSWin2008());

                // Check whether this is a solution 
                if (sIsSolutionInstalled == "1")
                {
                    //Update ALService web.config File  
                    try
                    {
                        //Check whether ALServices file exists or not
                        //If no file then dont do anything .

                        sFilePath = sInstallationDir + @"ALServices\Web.Config";
                        // Same pattern for each web.config below. Load the XML and find or create
                        // configuration/system.web. Then append an identity element only if none
                        // exists, so running it twice leaves one identity element. Each file has
                        // its own try, so a file that fails to load or save is logged and the
                        // others still run.
                        if (HotFixCommon.IsFileDroppedByInstaller(sFilePath))
                        {
                            
                            //  If exception of type XMLException thrown it means web.config is corrupt in ALServices
                            //  so no need to insert impersonation tag  

                            docWebConfig = new XmlDocument();
                            docWebConfig.Load(@sFilePath);

                            // Check whether system.web tag exists,if it doesnt exists,add system.web tag.
                            docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");

                            // Form the impersonation tag , which needs to be added in web.config.

                            sImpersonateTag = getIdentityTag(sFilePath);

                            if (docNavigator == null)
                            {
                                // A new system.web element is appended as the last child of
                                // configuration. If configuration itself is missing,
                                // SelectSingleNode returns null and the append throws into this
                                // file's catch.
                                systemWebNode = docWebConfig.CreateNode(XmlNodeType.Element, "system.web", "");
                                docWebConfig.SelectSingleNode("configuration").AppendChild(systemWebNode);
                                docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            // Check whether impersonation tag already exists , if exists 
                            // it should not be added again.
                            if (docNavigator.SelectSingleNode("identity") == null)
                            {
                                //Add IIS impersonate tag to existing list of tags

                                sImpersonateTag = docNavigator.InnerXml + sImpersonateTag;
                                // Assigning the existing InnerXml plus the tag reparses the
                                // combined text, which places the identity element after every
                                // current child of system.web.
                                docNavigator.InnerXml = sImpersonateTag;
                                docWebConfig.Save(@sFilePath);
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag added in " + sFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag already present in " + sFilePath);
                                Console.WriteLine("Impersonation tag already present in " + sFilePath);
                            }

                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);

                    }

                }
                if (sIsWebServiceInstalled == "1")
                {
                    //Update ClientTemplate web.config File  
                    try
                    {
                        //Check whether Client Template file exists or not
                        //If no file then dont do anything .

                        sFilePath = sInstallationDir + @"ClientTemplate\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sFilePath))
                        {
                            
                            //  If exception of type XMLException thrown it means web.config is corrupt in ClientTemplate
                            //  so no need to insert impersonation tag  

                            docWebConfig = new XmlDocument();
                            docWebConfig.Load(@sFilePath);

                            // Check whether system.web tag exists,if it doesnt exists,add system.web tag.
                            docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");

                            // Form the impersonation tag , which needs to be added in web.config.

                            sImpersonateTag = getIdentityTag(sFilePath);

                            if (docNavigator == null)
                            {
                                systemWebNode = docWebConfig.CreateNode(XmlNodeType.Element, "system.web", "");
                                docWebConfig.SelectSingleNode("configuration").AppendChild(systemWebNode);
                                docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            // Check whether impersonation tag already exists , if exists 
                            // it should not be added again.
                            if (docNavigator.SelectSingleNode("identity") == null)
                            {
                                //Add IIS impersonate tag to existing list of tags
                                sImpersonateTag = docNavigator.InnerXml + sImpersonateTag;
                                docNavigator.InnerXml = sImpersonateTag;
                                docWebConfig.Save(@sFilePath);
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag added in " + sFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag already present in " + sFilePath);
                                Console.WriteLine("Impersonation tag already present in " + sFilePath);
                            }
                        }                        
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);
                    }



                    //Update ALIntegrationServices web.config File  
                    try
                    {
                        //Check whether ALIntegration Services file exists or not
                        //If no file then dont do anything .

                        sFilePath = sInstallationDir + @"ALIntegrationServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sFilePath))
                        {
                            
                            //  If exception of type XMLException thrown it means web.config is corrupt in ALIntegration Services
                            //  so no need to insert impersonation tag  

                            docWebConfig = new XmlDocument();
                            docWebConfig.Load(@sFilePath);

                            // Check whether system.web tag exists,if it doesnt exists,add system.web tag.
                            docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");

                            // Form the impersonation tag , which needs to be added in web.config.

                            sImpersonateTag = getIdentityTag(sFilePath);

                            if (docNavigator == null)
                            {
                                systemWebNode = docWebConfig.CreateNode(XmlNodeType.Element, "system.web", "");
                                docWebConfig.SelectSingleNode("configuration").AppendChild(systemWebNode);
                                docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            // Check whether impersonation tag already exists , if exists 
                            // it should not be added again.
                            if (docNavigator.SelectSingleNode("identity") == null)
                            {
                                //Add IIS impersonate tag to existing list of tags
                                sImpersonateTag = docNavigator.InnerXml + sImpersonateTag;
                                docNavigator.InnerXml = sImpersonateTag;
                                docWebConfig.Save(@sFilePath);
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag added in " + sFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag already present in " + sFilePath);
                                Console.WriteLine("Impersonation tag already present in " + sFilePath);
                            }

                        }
                        
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);

                    }

                }
                // The ADCataloger web.config is handled when the cataloger flag in the registry is
                // "1", independent of the other components.
                if (sIsCatalogerInstalled == "1")
                {
                    //Update ADCataloger web.config File
                    try
                    {
                        //Check whether ADCataloger file exists or not
                        //If no file then dont do anything .

                        sFilePath = sInstallationDir + @"ADCataloger\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sFilePath))
                        {
                            docWebConfig = new XmlDocument();
                            docWebConfig.Load(@sFilePath);

                            // Check whether system.web tag exists,if it doesnt exists,add system.web tag.
                            docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");

                            // Form the impersonation tag , which needs to be added in web.config.

                            sImpersonateTag = getIdentityTag(sFilePath);

                            if (docNavigator == null)
                            {
                                systemWebNode = docWebConfig.CreateNode(XmlNodeType.Element, "system.web", "");
                                docWebConfig.SelectSingleNode("configuration").AppendChild(systemWebNode);
                                docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            // Check whether impersonation tag already exists , if exists 
                            // it should not be added again.
                            if (docNavigator.SelectSingleNode("identity") == null)
                            {
                                //Add IIS impersonate tag to existing list of tags
                                sImpersonateTag = docNavigator.InnerXml + sImpersonateTag;
                                docNavigator.InnerXml = sImpersonateTag;
                                docWebConfig.Save(@sFilePath);
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag added in " + sFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag already present in " + sFilePath);
                                Console.WriteLine("Impersonation tag already present in " + sFilePath);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);

                    }

                }
                // The media services web.config follows the same steps when the MediaServer
                // Installed registry value is "1".
                if (sIsMediaServerInstalled == "1")
                {
                    //Update ALMediaServices web.config File  
                    try
                    {
                        //Check whether ALMediaServices file exists or not
                        //If no file then dont do anything .

                        sFilePath = sInstallationDir + @"ALMediaServices\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(sFilePath))
                        {
                            docWebConfig = new XmlDocument();
                            docWebConfig.Load(@sFilePath);

                            // Check whether system.web tag exists,if it doesnt exists,add system.web tag.
                            docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");

                            // Form the impersonation tag , which needs to be added in web.config.
                            sImpersonateTag = getIdentityTag(sFilePath);

                            if (docNavigator == null)
                            {
                                systemWebNode = docWebConfig.CreateNode(XmlNodeType.Element, "system.web", "");
                                docWebConfig.SelectSingleNode("configuration").AppendChild(systemWebNode);
                                docNavigator = docWebConfig.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            // Check whether impersonation tag already exists , if exists 
                            // it should not be added again.
                            if (docNavigator.SelectSingleNode("identity") == null)
                            {
                                //Add IIS impersonate tag to existing list of tags
                                sImpersonateTag = docNavigator.InnerXml + sImpersonateTag;
                                docNavigator.InnerXml = sImpersonateTag;
                                docWebConfig.Save(@sFilePath);
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag added in " + sFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag already present in " + sFilePath);
                                Console.WriteLine("Impersonation tag already present in " + sFilePath);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);

                    }
                }
            }
            catch (Exception exc)
            {
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(exc, null, MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", exc.Message);

            }

        }
        /// <summary>
        /// This method forms the Identity tag required to enable impersonation and returns the identity tag.
        /// </summary>
        /// <param name="FilePath">Path of the web.config file whose backup holds the identity tag</param>
        /// <returns></returns>
        private string getIdentityTag(string FilePath)
        {
            string PassWord = null;
            // The password is taken from the backed-up identity element that has
            // impersonate='true'. When that element or its password is missing, the ALUserPassword
            // deployment entry is tried next.
            PassWord = HotFixCommon.getValueFromBackupFile(FilePath, "configuration/system.web/identity [@impersonate='true']", "password");

            if (string.IsNullOrEmpty(PassWord))
            {
                if (HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/ALUserPassword") != null)
                    PassWord = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/ALUserPassword");

            }

            if (string.IsNullOrEmpty(PassWord))
            {
                // Builds the backup file path for the message by swapping the installation
                // directory prefix for the backup folder. For example,
                // <install>ALServices\Web.Config becomes <backup>\ALServices\Web.Config.
                string strWebConfigFilePath = FilePath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.CreateBackupFolderPath() + "\\");
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Identity tag not present in backup file " + strWebConfigFilePath +
                    ". Please manually add the password for \"ALUser\" in the file " + FilePath, MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Identity tag not present in backup file " + strWebConfigFilePath +
                    "Please manually add the password for \"ALUser\" in the file " + FilePath);
            }
            // The tag is returned even when no password was found, in which case the password
            // attribute is empty and the logged message asks for it to be set by hand. The value
            // is inserted without escaping.
            return "<identity impersonate=\"true\" userName=\"ALUser\" password=\"" + PassWord + "\"/>";
        }

        /// <summary>
        /// This method creates registry keys required for the application
        /// </summary>
        private void CreateRegistryKeyForExternalAccess()
        {
            // This overwrites the IsSolutionInstalled field with the registry value before the
            // component table is read. A missing registry value leaves the flag as returned by
            // ReadWelbezaRegistry, and only "1" creates the key.
            HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", out IsSolutionInstalled);
            if (IsSolutionInstalled == "1")
                HotFixCommon.CreateRegistryKey("CommunicationProtocol_For_ExternalAccess", "HTTP://");

        }
    }
}
