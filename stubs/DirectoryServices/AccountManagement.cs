// Stand-in for System.DirectoryServices.AccountManagement (see DirectoryServices.csproj), absent from Mono:
// finding a group and listing its members, directly or through nested groups.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine = 0, Domain = 1, ApplicationDirectory = 2 }

    public enum IdentityType { SamAccountName = 0, Name = 1, UserPrincipalName = 2, DistinguishedName = 3, Sid = 4, Guid = 5 }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null) { }

        public PrincipalContext(ContextType contextType, string name)
        {
            // The context type is only stored: every context reads the directory over LDAP, where
            // the real Machine context uses the local computer's accounts.
            ContextType = contextType;
            Name = name;
            Ldap.DefaultNamingContext(Ldap.DefaultServer, 389, Ldap.DefaultUser, Ldap.DefaultPassword);
        }

        public ContextType ContextType { get; private set; }
        public string Name { get; private set; }

        /// <summary>The controller the context talks to.</summary>
        public string ConnectedServer { get { return Ldap.DefaultServer; } }

        internal DirectoryEntry Entry(string dn)
        {
            return new DirectoryEntry(string.IsNullOrEmpty(Name) ? "LDAP://" + dn : "LDAP://" + Name + "/" + dn);
        }

        public void Dispose() { }
    }

    public class Principal : IDisposable
    {
        internal Principal(PrincipalContext context, DirectoryEntry entry)
        {
            Context = context;
            DistinguishedName = entry.Properties["distinguishedName"].Value as string;
            StructuralObjectClass = entry.SchemaClassName;
            Members = entry.Properties["member"].Cast<object>().Select(m => m.ToString()).ToList();
        }

        internal PrincipalContext Context { get; private set; }
        internal List<string> Members { get; private set; }

        public string DistinguishedName { get; private set; }
        public string StructuralObjectClass { get; private set; }

        public void Dispose() { }
    }

    public class GroupPrincipal : Principal
    {
        internal GroupPrincipal(PrincipalContext context, DirectoryEntry entry) : base(context, entry) { }

        /// <summary>The group by its DN, or null when there is none.</summary>
        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            // Only DN lookups work here; the real method also accepts the other identity types.
            if (identityType != IdentityType.DistinguishedName) throw new NotSupportedException(identityType + " identities are not supported.");
            using (var entry = context.Entry(identityValue))
            {
                if (!DirectoryEntry.Exists(entry.Path)) return null;
                return entry.SchemaClassName == "group" ? new GroupPrincipal(context, entry) : null;
            }
        }

        /// <summary>Direct members; with recursive, the non-group members of this group and of every nested group, each once.</summary>
        public PrincipalSearchResult<Principal> GetMembers(bool recursive)
        {
            var found = new List<Principal>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { DistinguishedName };
            var pending = new Queue<string>(Members);
            while (pending.Count > 0)
            {
                string dn = pending.Dequeue();
                if (!seen.Add(dn)) continue;
                using (var entry = Context.Entry(dn))
                {
                    // Members come back as plain Principal objects, not the user, computer or
                    // group subclasses the real method returns.
                    var member = new Principal(Context, entry);
                    if (recursive && member.StructuralObjectClass == "group")
                    {
                        foreach (var m in member.Members) pending.Enqueue(m);
                    }
                    else
                    {
                        found.Add(member);
                    }
                }
            }
            return new PrincipalSearchResult<Principal>(found);
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        private readonly List<T> items;

        internal PrincipalSearchResult(List<T> items) { this.items = items; }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

        public void Dispose() { }
    }
}
