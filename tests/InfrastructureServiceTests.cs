/*
 * Drives HotFixCommon's service calls against the web service that SampleInstallation serves on
 * loopback. UseSample runs first so that the registry holds the port and keys the calls are
 * expected to use, and the service is started once per process.
 */
using HotFixCommonWorkSpace;

namespace HotFix.Tests
{
    public static class InfrastructureServiceTests
    {
        /// <summary>On the sample installation, HotFixCommon reaches the web-service stand-in through the real client for the tenants, a tenant's setting and a session.</summary>
        public static void TenantsSettingAndSessionFromTheService()
        {
            SampleInstallation.UseSample();
            SampleInstallation.StartService();

            string[] tenants;
            Runner.Assert(HotFixCommon.GetTenantList(out tenants) == null, "GetTenantList failed");
            Runner.Assert(string.Join(",", tenants) == "TenantA,TenantB", "tenants: " + string.Join(",", tenants));

            // The setting comes back encrypted and is decrypted with the m_HashKey that UseSample
            // wrote.
            string connection = null;
            Runner.Assert(HotFixCommon.GetTenantSettings("TenantB", "DATABASE/CONNECTIONSTRING", ref connection) == null, "GetTenantSettings failed");
            Runner.Assert(HotFixCommon.decryptStringUsingAES256(connection).Contains("Initial Catalog=TenantB"), "setting: " + connection);
            // An unknown tenant is reported as a returned message, not as an exception.
            Runner.Assert(HotFixCommon.GetTenantSettings("NoSuchTenant", "DATABASE/CONNECTIONSTRING", ref connection) == "Tenant (NoSuchTenant) does not exist.", "unknown tenant");

            // Zero is the unset value; the assertion below needs a positive ID.
            ulong sessionID = 0;
            string userXml = null;
            Runner.Assert(HotFixCommon.ImpersonateUser("TenantA", ref sessionID, ref userXml) == null, "ImpersonateUser failed");
            Runner.Assert(sessionID > 0 && userXml.Contains("TenantName=\"TenantA\""), "session: " + sessionID + " " + userXml);
        }
    }
}
