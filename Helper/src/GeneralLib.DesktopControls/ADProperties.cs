/*
 * Lists the attribute names of the current domain's schema, read once in the constructor through
 * RootDSE. Each name is wrapped as an ADPropertyParameters value that compares and hashes by its
 * LDAP display name, so names can be matched or looked up.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace GeneralLib.DesktopControls
{
    /// <summary>An attribute that a property sheet can show, by its LDAP display name.</summary>
    public class ADPropertyParameters
    {
        public string PropertyName { get; set; }

        public override string ToString()
        {
            return PropertyName;
        }

        public override bool Equals(object obj)
        {
            // The comparison is ordinal and case-sensitive, and two parameters with null names are
            // equal.
            return obj is ADPropertyParameters other && other.PropertyName == PropertyName;
        }

        public override int GetHashCode()
        {
            // A null name hashes like an empty string, which keeps the hash consistent with
            // Equals.
            return (PropertyName ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>The attributes of the directory's schema, read from the current domain when made.</summary>
    public class ADProperties : IDisposable
    {
        public List<ADPropertyParameters> Keys { get; } = new List<ADPropertyParameters>();

        public ADProperties()
        {
            // Binds to the schema naming context that RootDSE reports, so any directory error
            // surfaces from the constructor.
            using (var rootDse = new DirectoryEntry("LDAP://RootDSE"))
            using (var schema = new DirectoryEntry("LDAP://" + rootDse.Properties["schemaNamingContext"].Value))
            using (var searcher = new DirectorySearcher(schema, "(objectClass=attributeSchema)", new[] { "lDAPDisplayName" }, SearchScope.OneLevel) { PageSize = 1000 })
            using (SearchResultCollection found = searcher.FindAll())
            {
                // The OneLevel search reads only the attributeSchema objects directly under the
                // schema container. Each result's first lDAPDisplayName becomes one key.
                foreach (SearchResult attribute in found)
                    Keys.Add(new ADPropertyParameters { PropertyName = attribute.Properties["lDAPDisplayName"][0].ToString() });
            }
        }

        /// <summary>
        /// Nothing is held open after construction, because the constructor disposes each directory
        /// object.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
