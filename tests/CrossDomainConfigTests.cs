/*
 * Checks that the regular expression built from the configured cross-domain policy accepts the
 * allowed domains and their subdomains and rejects all others.
 */
using System.Text.RegularExpressions;
using BRALAVEL.Solutions.Pages;

namespace HotFix.Tests
{
    public static class CrossDomainConfigTests
    {
        /// <summary>The CrossDomainPolicy of App.config, read through its section handler, allows its domains and no other.</summary>
        public static void AllowedDomainsComeFromTheConfigSection()
        {
            // The pattern is built from App.config, so these expectations hold only for the
            // domains that file lists.
            string pattern = CrossDomainConfig.GetAllowDomainRegulareExpression();
            Runner.Assert(Regex.IsMatch("www.example.com", pattern, RegexOptions.IgnoreCase), "subdomain of an allowed domain: " + pattern);
            Runner.Assert(Regex.IsMatch("partner.org", pattern, RegexOptions.IgnoreCase), "second allowed domain: " + pattern);
            Runner.Assert(!Regex.IsMatch("evil-example.net", pattern, RegexOptions.IgnoreCase), "foreign domain: " + pattern);
            // Because this lookalike must fail, the dots in the pattern have to match only a
            // literal dot.
            Runner.Assert(!Regex.IsMatch("www.examplezcom", pattern, RegexOptions.IgnoreCase), "lookalike of an allowed domain: " + pattern);
        }
    }
}
