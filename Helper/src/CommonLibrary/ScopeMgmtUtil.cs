using System;
using GeneralLib;

namespace CommonLibrary
{
    public static class ConstantValue
    {
        public const string DistinguishedName = "distinguishedName";
    }

    public static class ScopeMgmtUtil
    {
        /// <summary>The configured scope of the domain, or null when the domain has none (the machine's own domain).</summary>
        public static ScopeManagement GetScopeMgmtInstance(string domain)
        {
            return DomainSettings.Load().Scopes.Find(s => string.Equals(s.DomainName, domain, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
