/*
 * Disables each enabled user account of a clean-up schedule's domain whose expiry time has passed,
 * by searching the directory and handing each match to ADActionUtil.
 */
using System;
using System.DirectoryServices;
using CommonLibrary;
using GeneralLib.ADUtil;

namespace Helper
{
    /// <summary>The clean-up a schedule runs: the enabled accounts of its domain whose account has expired are disabled.</summary>
    public class ExpireCleanUpUtil
    {
        public void ExecuteScheduleCleanUp(ScheduleCleanUpInfo info)
        {
            var scope = ScopeMgmtUtil.GetScopeMgmtInstance(info.TargetDomain);
            // With no configured scope, the search binds to the machine's current domain;
            // otherwise it binds to the scope's controller with its credentials. accountExpires>=1
            // skips never-expiring accounts (0), and the bitwise rule skips disabled ones.
            using (var entry = scope == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scope.ConnectedDC, LDAPUtil.ParseDomainDnFromDN(scope.Scope)), scope.Username, scope.Password))
            using (var searcher = new DirectorySearcher(entry, string.Format("(&(objectCategory=person)(objectClass=user)(accountExpires>=1)(accountExpires<={0})(!(userAccountControl:1.2.840.113556.1.4.803:=2)))", DateTime.Now.ToFileTimeUtc()), new[] { "distinguishedName" }))
            {
                // Paging returns every match beyond one page.
                searcher.PageSize = 1000;
                foreach (SearchResult result in searcher.FindAll())
                {
                    string message;
                    // The leading false sends the account no notice; the message is ignored.
                    ADActionUtil.EnableDisableAcc(result.Properties["distinguishedName"][0].ToString(), false, scope, new object[] { false, null, null, null, null }, out message);
                }
            }
        }
    }
}
