<%@ WebService Language="C#" Class="TorveRiaWS" %>
<%@ Assembly Src="~/AES256.cs" %>
// Stand-in for the product's infrastructure web service (TorveRiaWS.asmx), served by Mono's ASP.NET host from
// stubs/ (see the README). Only the operations HotFixCommon calls, answered from App_Data/Tenants.xml
// and the appSettings of stubs/web.config: the tenant list, a tenant's configuration XML, a system
// session for the system user, a tenant session for that session, and the shared drive path.
// An operation returns null when it succeeds and an error text when it does not.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web.Hosting;
using System.Web.Services;
using System.Xml;
using Microsoft.Web.Services3.Security.Cryptography;

[WebService(Namespace = "http://tempuri.org/")]
public class TorveRiaWS : WebService
{
    private static readonly HashSet<string> systemSessions = new HashSet<string>();
    private static long lastSessionID;

    private static XmlNodeList Tenants()
    {
        XmlDocument tenants = new XmlDocument();
        tenants.Load(HostingEnvironment.MapPath("~/App_Data/Tenants.xml"));
        return tenants.SelectNodes("Tenants/Tenant");
    }

    private static XmlElement FindTenant(string tenantName)
    {
        foreach (XmlElement tenant in Tenants())
            if (tenant.GetAttribute("Name") == tenantName)
                return tenant;
        return null;
    }

    // The caller encrypts with encryptStringUsingAES256: the text and a fixed suffix, under the hash key.
    private static string Decrypt(string encrypted)
    {
        const string padding = "NEWENC6X";
        AES256 aes = new AES256 { KeyBytes = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["HashKey"]) };
        string text = Encoding.UTF8.GetString(aes.EncryptionFormatter.Decrypt(Convert.FromBase64String(encrypted)));
        return text.EndsWith(padding) ? text.Substring(0, text.Length - padding.Length) : null;
    }

    [WebMethod]
    public string GetAllTenants(ref string TenantListXML)
    {
        StringBuilder list = new StringBuilder("<TenantList>");
        foreach (XmlElement tenant in Tenants())
            list.Append("<Tenant Name=\"" + System.Security.SecurityElement.Escape(tenant.GetAttribute("Name")) + "\"/>");
        TenantListXML = list.Append("</TenantList>").ToString();
        return null;
    }

    [WebMethod]
    public string GetTenantXml(string TenantName, ref string TenantXml)
    {
        XmlElement tenant = FindTenant(TenantName);
        if (tenant == null)
            return "Tenant (" + TenantName + ") does not exist.";
        TenantXml = tenant.SelectSingleNode("CONFIGURATION").OuterXml;
        return null;
    }

    [WebMethod]
    public string GetWebServiceSharedDrivePath()
    {
        return ConfigurationManager.AppSettings["SharedDrivePath"];
    }

    [WebMethod]
    public string SystemConnect(string LoginName, string UserPassword, ref string SessionGUID)
    {
        try
        {
            if (Decrypt(LoginName) != ConfigurationManager.AppSettings["SystemUserName"]
                || Decrypt(UserPassword) != ConfigurationManager.AppSettings["SystemUserPwd"])
                return "Invalid system user name or password.";
        }
        catch (Exception)
        {
            return "Invalid system user name or password.";
        }
        SessionGUID = Guid.NewGuid().ToString();
        lock (systemSessions)
            systemSessions.Add(SessionGUID);
        return null;
    }

    [WebMethod]
    public string ImpersonateUser(string LoginName, string TenantName, string SessionGUID, string IPAddress, string Mode, string CallerIdentity, ref ulong SessionID, ref string UserInfoXML)
    {
        lock (systemSessions)
            if (SessionGUID == null || !systemSessions.Contains(SessionGUID))
                return "Invalid session.";
        if (FindTenant(TenantName) == null)
            return "Tenant (" + TenantName + ") does not exist.";
        SessionID = (ulong)System.Threading.Interlocked.Increment(ref lastSessionID);
        XmlDocument user = new XmlDocument();
        XmlElement info = (XmlElement)user.AppendChild(user.CreateElement("USER"));
        info.SetAttribute("LoginName", LoginName);
        info.SetAttribute("TenantName", TenantName);
        info.SetAttribute("IPAddress", IPAddress);
        info.SetAttribute("Mode", Mode);
        UserInfoXML = user.OuterXml;
        return null;
    }
}
