using System;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml;
namespace BRALAVEL.Solutions.Pages
{
    /// <summary>
    /// Class used to load Cross domain configuration settings
    /// from the application configuration file.
    /// </summary>
    public class CrossDomainConfig : IConfigurationSectionHandler
    {
        /// <summary>
        /// Pattern of allowed cross domains from the configuration file
        /// </summary>
        static string AllowedHostPattern = null;
        static XmlNode CrossDomainPolicyNode = null;
        /// <summary>
        /// Default constructor
        /// </summary>
        public CrossDomainConfig()
        {
        }

        /// <summary>
        /// IConfigurationSectionHandler interface function implementation
        /// </summary>
        /// <param name="parent">parent element</param>
        /// <param name="configContext">HttpConfigurationContext</param>
        /// <param name="section">XML section for this configuration section</param>
        /// <returns>XML node with configuration settings</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            if (section != null)
                CrossDomainPolicyNode = section;
            if (CrossDomainPolicyNode != null)
            {
                string _Partial = "";
                foreach (XmlNode _eachNode in CrossDomainPolicyNode.SelectNodes("AllowAccess"))
                { 
                    _Partial = _eachNode.Attributes["Domain"].Value.Trim();
                    if (_Partial == "*") { AllowedHostPattern = ""; break; }
                    _Partial = Regex.Escape(_Partial);
                    if (AllowedHostPattern == null) AllowedHostPattern = _Partial;
                    else AllowedHostPattern = AllowedHostPattern + "|" + _Partial;
                }
            }
            return CrossDomainPolicyNode;
        }

        /// <summary>
        /// Returns Regular expression output with list of allowed cross domains. It loads the value from configuration
        /// file only once per application. 
        /// </summary>
        /// <returns>string containing domains separated by | character</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string GetAllowDomainRegulareExpression()
        {
            if (AllowedHostPattern == null)
            {
                ConfigurationManager.GetSection("SASMMOMCrossDomainConfig/CrossDomainPolicy");
                if (CrossDomainPolicyNode == null)
                    AllowedHostPattern = "NULL";
                if (string.IsNullOrEmpty(AllowedHostPattern))
                    AllowedHostPattern = "";
                else
                    AllowedHostPattern = "(^|\\.)(" + AllowedHostPattern + ")$";
            }
            return AllowedHostPattern;
        }
    }
}
