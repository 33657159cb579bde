/*
 * Reads domain and forest facts from Active Directory. Each read of DomainInfo or ForestInfo
 * builds a new object whose constructor queries the directory again. Both constructors use RootDse
 * to read naming contexts and levels.
 */
using System;
using System.DirectoryServices;
using System.Linq;

namespace GeneralLib.SystemWide
{
    /// <summary>The domain and the forest this machine works in, read from the directory.</summary>
    public static class ADFactory
    {
        public static DomainInfo DomainInfo
        {
            get { return new DomainInfo(); }
        }

        public static ForestInfo ForestInfo
        {
            get { return new ForestInfo(); }
        }

        internal static string DnsName(string dn)
        {
            // Keeps the text after the first '=' of each comma-separated part, so
            // "DC=corp,DC=example,DC=com" gives "corp.example.com". A part with no '=' is kept
            // whole.
            return string.Join(".", dn.Split(',').Select(part => part.Substring(part.IndexOf('=') + 1)));
        }

        internal static object RootDse(string attribute)
        {
            // Binds to RootDSE anew on each call and returns the attribute's value, which is null
            // when the attribute is absent.
            using (var rootDse = new DirectoryEntry("LDAP://RootDSE"))
                return rootDse.Properties[attribute].Value;
        }
    }

    public class DomainInfo
    {
        public DomainInfo()
        {
            Name = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
            // accountExpires is expensive to search by when the schema does not index it (searchFlags bit 1).
            using (var schema = new DirectoryEntry("LDAP://" + ADFactory.RootDse("schemaNamingContext")))
            using (var searcher = new DirectorySearcher(schema, "(lDAPDisplayName=accountExpires)", new[] { "searchFlags" }, SearchScope.OneLevel))
            {
                var found = searcher.FindOne();
                // True when the accountExpires schema entry is not found, has no searchFlags, or
                // has bit 1 clear; for example, searchFlags 0 gives true and 1 gives false.
                ExpensiveAttributeUsed = found == null || !found.Properties.Contains("searchFlags") || (Convert.ToInt32(found.Properties["searchFlags"][0]) & 1) == 0;
            }
        }

        public string Name { get; private set; }
        public bool ExpensiveAttributeUsed { get; private set; }
    }

    public class ForestInfo
    {
        public ForestInfo()
        {
            Name = ADFactory.DnsName(ADFactory.RootDse("rootDomainNamingContext").ToString());
            int level;
            // A forest level that is not a number, or that has no matching ApltType member,
            // becomes Undefined.
            APltype = int.TryParse(Convert.ToString(ADFactory.RootDse("forestFunctionality")), out level) && Enum.IsDefined(typeof(ADAccountTracker.ApltType), level) ? (ADAccountTracker.ApltType)level : ADAccountTracker.ApltType.Undefined;
            // A trust that goes one way only (inbound 1 or outbound 2, not both 3).
            using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry())
            using (var searcher = new DirectorySearcher(domain, "(&(objectClass=trustedDomain)(|(trustDirection=1)(trustDirection=2)))", new[] { "cn" }))
                DirectionalTrust = searcher.FindAll().Count > 0;
        }

        public string Name { get; private set; }
        /// <summary>
        /// True when the current domain holds at least one trustedDomain object whose direction is
        /// one-way.
        /// </summary>
        public bool DirectionalTrust { get; private set; }
        public ADAccountTracker.ApltType APltype { get; private set; }
    }
}
