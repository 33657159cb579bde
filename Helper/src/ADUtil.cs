using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using GeneralLib;
using GeneralLib.DesktopControls;

namespace Helper
{
    public class ADUtil
    {
        /// <summary>
        /// Get the group members
        /// </summary>
        /// <param name="groupDn">group distinguishedname</param>
        /// <param name="loadNested">True:will get all the members includes the member in nested group, otherwise retrun the user direct member</param>
        /// <param name="objType">The member of object type which should be returned</param>
        /// <returns></returns>
        public static List<string> GetGroupMembers(string groupDn, bool loadNested, ObjectType objType)
        {
            List<string> lstMembers = new List<string>();

            // Binds to the current machine's domain, whatever domain the group DN names. If no
            // group matches, there are no members.
            using PrincipalContext pc = new PrincipalContext(ContextType.Domain);
            using GroupPrincipal gp = GroupPrincipal.FindByIdentity(pc, IdentityType.DistinguishedName, groupDn);
            if (gp == null)
                return lstMembers;

            using PrincipalSearchResult<Principal> members = gp.GetMembers(loadNested);
            foreach (var user in members)
            {
                // Filters by structural object class compared with the enum name,
                // case-insensitively. The enum names must match LDAP class names such as user or
                // group.
                if (string.Equals(user.StructuralObjectClass, objType.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    lstMembers.Add(user.DistinguishedName);
                }
            }

            return lstMembers;
        }

        /// <summary>
        /// Get the organization container members
        /// </summary>
        /// <param name="containerDn">container distinguishedname</param>
        /// <param name="loadNested">True:will get all the members includes the member in nested OU, otherwise retrun the object direct member</param>
        /// <param name="objType">The member of object type which should be returned</param>
        /// <returns></returns>
        public static List<string> GetContainerMembers(string containerDn, bool loadNested, ObjectType objType)
        {
            List<string> lstMembers = new List<string>();

            // The enum name is placed into the LDAP filter unescaped, so its text must be a valid
            // objectClass value. The category keeps computers, whose class derives from user, out
            // of the users.
            string strFilter = String.Format("(&(objectClass={0})(objectCategory={0}))", objType.ToString());
            DirectoryEntry root = new DirectoryEntry(String.Format("LDAP://{0}", containerDn));
            using (DirectorySearcher searcher = new DirectorySearcher(root, strFilter, new[] { "distinguishedname" }))
            {
                // A non-zero page size makes the search page through results; without it, the
                // server's size limit would cut off large containers.
                searcher.PageSize = 1000;

                // Subtree includes all nested containers. OneLevel returns only direct children
                // and not the container itself.
                searcher.SearchScope = loadNested ? SearchScope.Subtree : SearchScope.OneLevel;

                using SearchResultCollection resultCol = searcher.FindAll();

                foreach (SearchResult result in resultCol)
                {
                    // Assumes every result carries distinguishedname, which was requested as the
                    // only loaded property.
                    lstMembers.Add(result.Properties["distinguishedname"][0].ToString());
                }
            }

            return lstMembers;
        }

        /// <summary>
        /// Get the first alive DC in the scope
        /// </summary>
        /// <param name="scopeMgmt">The scope</param>
        /// <returns>The first alive dc name, if no any dc alive, return empty string</returns>
        public static string GetConnectedDNS(ScopeManagement scopeMgmt)
        {
            string strDNS = string.Empty;

            // Dictionary order is not guaranteed, so "first" alive means the first in enumeration
            // order, not any preferred controller.
            foreach (var kvp in GetDomainControllers(scopeMgmt))
            {
                if (kvp.Value)
                {
                    strDNS = kvp.Key;
                    break;
                }
            }

            return strDNS;
        }

        /// <summary>
        /// Get DC available status
        /// </summary>
        /// <param name="scopeMgmt">The scope dc located (Null:on Current domain)</param>
        /// <returns>Key: The DC name, Value: Online true or false </returns>
        public static Dictionary<string, bool> GetDomainControllers(ScopeManagement scopeMgmt)
        {
            Dictionary<string, bool> dic = new Dictionary<string, bool>();

            // A null scope means the current domain, probed with the process credentials.
            // Otherwise the scope's stored DC and credentials are used.
            if (scopeMgmt == null)
            {
                using (var domain = Domain.GetCurrentDomain())
                {
                    foreach (DomainController dc in domain.DomainControllers)
                    {
                        try
                        {
                            DirectoryEntry de = dc.GetDirectoryEntry();
                            // Reading NativeObject forces a bind, so an unreachable controller
                            // throws here and is recorded as offline.
                            object nativeObject = de.NativeObject;
                            dic.Add(dc.Name, true);
                        }
                        catch
                        {
                            dic.Add(dc.Name, false);
                        }
                    }
                }
            }
            else
            {
                try
                {

                    // Any failure reaching the scope's connected DC is swallowed, and an empty
                    // dictionary is returned.
                    using (DirectoryEntry de = new DirectoryEntry(String.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password))
                    {
                        // primaryGroupID 516 selects computer accounts whose primary group is
                        // Domain Controllers.
                        string strFilter = "(&(objectClass=computer)(primaryGroupID=516))";
                        using (DirectorySearcher searcher = new DirectorySearcher(de, strFilter, new[] { "cn" }))
                        {
                            searcher.PageSize = 10000;
                            using SearchResultCollection resultCol = searcher.FindAll();

                            foreach (SearchResult result in resultCol)
                            {
                                // The DC's cn is used as the LDAP host name, so it must resolve by
                                // that short name.
                                string strDCName = result.Properties["cn"][0].ToString();
                                try
                                {
                                    DirectoryEntry deTemp = new DirectoryEntry(String.Format("LDAP://{0}/{1}", strDCName, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password);
                                    object nativeObject = deTemp.NativeObject;
                                    //No exceptions were thrown, so add the server to the list
                                    dic.Add(strDCName, true);
                                }
                                catch
                                {
                                    // Dictionary.Add throws on a duplicate cn, and such an
                                    // exception would escape to the outer catch and end the
                                    // listing early.
                                    dic.Add(strDCName, false);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    //NO-OP
                }
            }

            return dic;
        }
    }
}
