// Stand-in for the access rules of System.DirectoryServices (see DirectoryServices.csproj): the object's
// nTSecurityDescriptor, read from the directory and parsed into its access rules.
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace System.DirectoryServices
{
    [Flags]
    public enum ActiveDirectoryRights
    {
        CreateChild = 1, DeleteChild = 2, ListChildren = 4, Self = 8, ReadProperty = 16, WriteProperty = 32, DeleteTree = 64,
        ListObject = 128, ExtendedRight = 256, Delete = 65536, ReadControl = 131072, GenericExecute = 131076, GenericWrite = 131112,
        GenericRead = 131220, WriteDacl = 262144, WriteOwner = 524288, GenericAll = 983551, Synchronize = 1048576, AccessSystemSecurity = 16777216
    }

    public class ActiveDirectoryAccessRule
    {
        /// <summary>
        /// Internal here and fed only by the parser below, where the real ActiveDirectoryAccessRule
        /// has public constructors and also carries an object type GUID and inheritance settings,
        /// which these rules lack.
        /// </summary>
        internal ActiveDirectoryAccessRule(IdentityReference identity, ActiveDirectoryRights rights, AccessControlType type)
        {
            IdentityReference = identity;
            ActiveDirectoryRights = rights;
            AccessControlType = type;
        }

        public IdentityReference IdentityReference { get; private set; }
        public ActiveDirectoryRights ActiveDirectoryRights { get; private set; }
        public AccessControlType AccessControlType { get; private set; }
    }

    public class ActiveDirectorySecurity
    {
        private readonly RawSecurityDescriptor descriptor;

        internal ActiveDirectorySecurity(byte[] binary) { descriptor = new RawSecurityDescriptor(binary, 0); }

        /// <summary>The access rules of the DACL, explicit and/or inherited, with each SID translated where it can be.</summary>
        public List<ActiveDirectoryAccessRule> GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType)
        {
            // Returns a List, where the real GetAccessRules returns an
            // AuthorizationRuleCollection.
            var rules = new List<ActiveDirectoryAccessRule>();
            if (descriptor.DiscretionaryAcl == null) return rules;
            foreach (var ace in descriptor.DiscretionaryAcl.OfType<QualifiedAce>())
            {
                bool inherited = (ace.AceFlags & AceFlags.Inherited) != 0;
                if (inherited ? !includeInherited : !includeExplicit) continue;
                IdentityReference identity = ace.SecurityIdentifier;
                if (targetType != typeof(SecurityIdentifier))
                {
                    try { identity = ace.SecurityIdentifier.Translate(targetType); } catch { }
                }
                rules.Add(new ActiveDirectoryAccessRule(identity, (ActiveDirectoryRights)ace.AccessMask, ace.AceQualifier == AceQualifier.AccessDenied ? AccessControlType.Deny : AccessControlType.Allow));
            }
            return rules;
        }
    }
}
