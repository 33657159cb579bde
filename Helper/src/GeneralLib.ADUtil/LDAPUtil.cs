using System;
using System.Linq;

namespace GeneralLib.ADUtil
{
    public static class LDAPUtil
    {
        /// <summary>The domain part of a DN: its DC= components, e.g. "DC=sample,DC=test" for "OU=Staff,DC=sample,DC=test".</summary>
        public static string ParseDomainDnFromDN(string dn)
        {
            return string.Join(",", (dn ?? string.Empty).Split(',').Select(p => p.Trim()).Where(p => p.StartsWith("DC=", StringComparison.OrdinalIgnoreCase)));
        }
    }
}
