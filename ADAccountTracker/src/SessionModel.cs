using System.Configuration;
using System.DirectoryServices;

namespace ADAccountTracker
{
    /// <summary>The session: the directory account the program runs as, and whether the schedules list works on its test store.</summary>
    public class SessionModel
    {
        public SessionModel(string account)
        {
            LoggedInUser = new LoggedInUser(account);
            bool testMode;
            TestMode = bool.TryParse(ConfigurationManager.AppSettings["TestMode"], out testMode) && testMode;
        }

        public LoggedInUser LoggedInUser { get; private set; }
        public bool TestMode { get; set; }
    }

    /// <summary>A directory account: its name, the name the directory gives it, and whether it is a domain administrator.</summary>
    public class LoggedInUser
    {
        public LoggedInUser(string account)
        {
            Username = account;
            string sam = account.Contains("@") ? account.Substring(0, account.IndexOf('@')) : account.Substring(account.IndexOf('\\') + 1);
            using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry())
            {
                string domainDn = domain.Properties["distinguishedName"].Value.ToString();
                string who = string.Format("(&(objectCategory=person)(|(userPrincipalName={0})(sAMAccountName={1})))", account, sam);
                using (var searcher = new DirectorySearcher(domain, who, new[] { "displayName", "name" }))
                {
                    var found = searcher.FindOne();
                    FullName = found == null ? account : (found.Properties.Contains("displayName") ? found.Properties["displayName"][0] : found.Properties["name"][0]).ToString();
                }
                // Domain Admins directly or through nested groups.
                string admin = string.Format("(&{0}(memberOf:1.2.840.113556.1.4.1941:=CN=Domain Admins,CN=Users,{1}))", who, domainDn);
                using (var searcher = new DirectorySearcher(domain, admin, new[] { "cn" }))
                    IsAdmin = searcher.FindOne() != null;
            }
        }

        public string Username { get; private set; }
        public string FullName { get; private set; }
        public bool IsAdmin { get; private set; }
    }
}
