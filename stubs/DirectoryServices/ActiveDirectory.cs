// Stand-in for System.DirectoryServices.ActiveDirectory (see DirectoryServices.csproj): the machine's domain
// is the one whose controller App.config names, as a domain-joined machine would find it.
using System.Collections;
using System.Linq;
using Novell.Directory.Ldap;

namespace System.DirectoryServices.ActiveDirectory
{
    public class Domain : IDisposable
    {
        private readonly string dn;

        private Domain(string dn)
        {
            this.dn = dn;
            Name = Ldap.DnToDnsName(dn);
        }

        public static Domain GetCurrentDomain()
        {
            return new Domain(Ldap.DefaultNamingContext(Ldap.DefaultServer, 389, Ldap.DefaultUser, Ldap.DefaultPassword));
        }

        /// <summary>The domain's DNS name.</summary>
        public string Name { get; private set; }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry("LDAP://" + Name + "/" + dn);
        }

        /// <summary>The domain's controllers: the computer accounts with the server-trust flag, by DNS host name.</summary>
        public DomainControllerCollection DomainControllers
        {
            get
            {
                using (var root = GetDirectoryEntry())
                {
                    var found = Ldap.Search(root.Connection, dn, LdapConnection.SCOPE_SUB, "(&(objectCategory=computer)(userAccountControl:1.2.840.113556.1.4.803:=8192))", new[] { "dNSHostName" }, false, 1000, false, 0)
                        .Select(e => new DomainController(e.getAttribute("dNSHostName").StringValue, e.DN));
                    return new DomainControllerCollection(found.ToArray());
                }
            }
        }

        public void Dispose() { }
    }

    public class DomainController
    {
        private readonly string dn;

        internal DomainController(string name, string dn)
        {
            Name = name;
            this.dn = dn;
        }

        public string Name { get; private set; }

        /// <summary>The controller's own account, read from that controller.</summary>
        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry("LDAP://" + Name + "/" + dn);
        }
    }

    public class DomainControllerCollection : ReadOnlyCollectionBase
    {
        internal DomainControllerCollection(DomainController[] controllers) { InnerList.AddRange(controllers); }

        public DomainController this[int index] { get { return (DomainController)InnerList[index]; } }
    }
}
