// Stand-in for System.DirectoryServices.Protocols (see DirectoryServices.csproj), whose LdapConnection throws
// under Mono: a connection, a bind and a modify request with its controls.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Novell.Directory.Ldap;
using NovellConnection = Novell.Directory.Ldap.LdapConnection;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// Imitates a small part of System.DirectoryServices.Protocols: LdapConnection binds on its
    /// first SendRequest, through Ldap.Connect to the identifier's first server on port 389, sends
    /// each ModifyRequest with its controls as one modify call, and Dispose closes through
    /// Ldap.Close.
    /// </summary>
    public class LdapDirectoryIdentifier
    {
        public LdapDirectoryIdentifier(string server) { Servers = new[] { server }; }

        public string[] Servers { get; private set; }
    }

    public class LdapSessionOptions
    {
        public int ProtocolVersion { get; set; } = 3;
    }

    public enum ResultCode { Success = 0, OperationsError = 1, ProtocolError = 2, NoSuchAttribute = 16, NoSuchObject = 32, InvalidCredentials = 49, InsufficientAccessRights = 50, UnwillingToPerform = 53, EntryAlreadyExists = 68, Other = 80 }

    public enum DirectoryAttributeOperation { Add = 0, Delete = 1, Replace = 2 }

    public class DirectoryControl
    {
        public DirectoryControl(string type, byte[] value, bool isCritical, bool serverSide)
        {
            Type = type;
            IsCritical = isCritical;
            Value = value;
        }

        public string Type { get; private set; }
        public bool IsCritical { get; set; }
        internal byte[] Value { get; private set; }
    }

    public class ShowDeletedControl : DirectoryControl
    {
        public ShowDeletedControl() : base(Ldap.ShowDeletedOid, null, true, true) { }
    }

    public class DirectoryAttributeModification
    {
        internal readonly List<string> Values = new List<string>();

        public string Name { get; set; }
        public DirectoryAttributeOperation Operation { get; set; }

        public int Add(string value)
        {
            Values.Add(value);
            return Values.Count - 1;
        }
    }

    public abstract class DirectoryRequest
    {
        public List<DirectoryControl> Controls { get; } = new List<DirectoryControl>();
    }

    public class ModifyRequest : DirectoryRequest
    {
        public ModifyRequest(string distinguishedName, params DirectoryAttributeModification[] modifications)
        {
            DistinguishedName = distinguishedName;
            Modifications = modifications.ToList();
        }

        public string DistinguishedName { get; set; }
        public List<DirectoryAttributeModification> Modifications { get; private set; }
    }

    public abstract class DirectoryResponse
    {
        public ResultCode ResultCode { get; internal set; }
        public string ErrorMessage { get; internal set; }
    }

    public class ModifyResponse : DirectoryResponse { }

    public class DirectoryOperationException : Exception
    {
        public DirectoryOperationException(string message) : base(message) { }
    }

    public class LdapConnection : IDisposable
    {
        private readonly LdapDirectoryIdentifier identifier;
        private readonly NetworkCredential credential;
        private NovellConnection connection;

        public LdapConnection(LdapDirectoryIdentifier identifier) : this(identifier, null) { }

        public LdapConnection(LdapDirectoryIdentifier identifier, NetworkCredential credential)
        {
            this.identifier = identifier;
            this.credential = credential;
        }

        public LdapSessionOptions SessionOptions { get; } = new LdapSessionOptions();

        /// <summary>Binds with the given credential (DOMAIN\user or user@domain), else with the machine's account.</summary>
        public void Bind()
        {
            string user = Ldap.DefaultUser, password = Ldap.DefaultPassword;
            if (credential != null && !string.IsNullOrEmpty(credential.UserName))
            {
                user = string.IsNullOrEmpty(credential.Domain) || credential.UserName.Contains("@") || credential.UserName.Contains("\\") ? credential.UserName
                    : credential.Domain.Contains(".") ? credential.UserName + "@" + credential.Domain : credential.Domain + "\\" + credential.UserName;
                password = credential.Password;
            }
            // This is a simple bind, always LDAP version 3 whatever SessionOptions holds, whereas
            // the real connection defaults to Negotiate.
            connection = Ldap.Connect(identifier.Servers[0], 389, user, password);
        }

        public DirectoryResponse SendRequest(DirectoryRequest request)
        {
            if (connection == null) Bind();
            // Only modify requests work, since any other request fails this cast, while the real
            // SendRequest also takes search, add, delete and other requests; a failed modify
            // throws with a message only, lacking the response the real exception carries.
            var modify = (ModifyRequest)request;
            var mods = modify.Modifications.Select(m => new LdapModification(
                m.Operation == DirectoryAttributeOperation.Add ? LdapModification.ADD : m.Operation == DirectoryAttributeOperation.Delete ? LdapModification.DELETE : LdapModification.REPLACE,
                m.Values.Count == 0 ? new LdapAttribute(m.Name) : new LdapAttribute(m.Name, m.Values.ToArray()))).ToArray();
            var cons = new LdapConstraints();
            cons.setControls(request.Controls.Select(c => new LdapControl(c.Type, c.IsCritical, c.Value == null ? null : Ldap.ToSBytes(c.Value))).ToArray());
            try
            {
                connection.Modify(modify.DistinguishedName, mods, cons);
            }
            catch (LdapException ex)
            {
                throw new DirectoryOperationException(ex.Message + " " + ex.LdapErrorMessage);
            }
            return new ModifyResponse { ResultCode = ResultCode.Success, ErrorMessage = string.Empty };
        }

        public void Dispose()
        {
            if (connection != null) Ldap.Close(connection);
            connection = null;
        }
    }
}
