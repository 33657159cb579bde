using System.Collections.Generic;

namespace GeneralLib
{
    /// <summary>
    /// A managed scope: the domain, the container the program works in, the controller it talks to and
    /// the account it binds with. No scope (null) means the machine's own domain and identity.
    /// </summary>
    public class ScopeManagement
    {
        public string DomainName { get; set; }
        public string Scope { get; set; }
        public string ConnectedDC { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>The scope definitions, in their priority order.</summary>
        public List<ScopeType> Scopes { get; } = new List<ScopeType>();
    }

    /// <summary>One scope definition: the container a managed scope covers, and its domain.</summary>
    public class ScopeType
    {
        public string DomainName { get; set; }
        public string Scope { get; set; }

        public override string ToString()
        {
            return Scope + " (" + DomainName + ")";
        }
    }
}
