/*
 * Builds LDAP filters from per-object-type search settings and runs Active Directory searches with
 * them: it lists an entry's direct children, streams matching objects row by row to callbacks, and
 * counts user accounts. When no ScopeManagement is given, each search binds serverless to the DN
 * (or to the current domain); otherwise it binds through the scope's ConnectedDC with its Username
 * and Password. GetADobjProperties loads the SearchSetting of CurrentSettings._currentScope and
 * gets its filter from GetFilterQueryString. That filter is built through GetDisplayContent,
 * GetFilterQueryProps and GetSearchModeOptListFromEnum. Failures are written to the console or
 * ignored, leaving empty or partial results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using GeneralLib;
using GeneralLib.DesktopControls;
using CommonLibrary;


namespace Helper
{
    public class ObjectPickerUtil
    {
        public static Dictionary<string, string> ScopesWithConnectedDC = new Dictionary<string, string>();

        /// <summary>
        /// Returns the DistinguishedName of each entry directly below distinguishedName, of any
        /// object class. On a bind or search failure the message goes to the console and the list
        /// holds whatever was read before the failure.
        /// </summary>
        public static List<string> GetOUAndContainerObjPropertiesFromDN(string distinguishedName, ScopeManagement scopeMgmt)
        {
        
            List<String> retList = new List<string>();
            try
            {

                using DirectoryEntry parentEntry = 
                    scopeMgmt == null? 
                    new DirectoryEntry(
                        string.Format("LDAP://{0}", distinguishedName)):
                new DirectoryEntry(
                    string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, distinguishedName), 
                    scopeMgmt.Username, scopeMgmt.Password);

                using DirectorySearcher childSearcher = new DirectorySearcher(parentEntry);
                // Any value of name matches, and OneLevel leaves out both the base entry and
                // deeper descendants.
                childSearcher.Filter = "(name=*)";
                childSearcher.SearchScope = SearchScope.OneLevel;
            
                using SearchResultCollection children = childSearcher.FindAll();

                foreach (SearchResult s in children)
                {
                            retList.Add(s.Properties["DistinguishedName"][0].ToString());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return retList;
        }

        /// <summary>
        /// For each matching object, passes update one string per configured column and reports
        /// progress in Chinese messages. state is read through the ref before every result, so the
        /// caller's variable turning true during the loop stops the run after an interruption
        /// message. Exceptions, including a missing setting for objectType, go to the console and
        /// end the run without the closing message.
        /// </summary>
        public static void GetADobjProperties(
            string scopeDN, 
            ObjectType objectType, 
            ScopeManagement scopeMgmt, 
            string keyword, 
            ProgressDelegate progress, AddRecordDelegate update, ref bool state) 
        {
            try
            {
                string strDomainURL = string.Format("LDAP://{0}", scopeDN);

                using (DirectoryEntry entry = scopeMgmt == null ? new DirectoryEntry(strDomainURL) : 
                        new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeDN), scopeMgmt.Username, scopeMgmt.Password))
                {
                    DirectorySearcher searcher = new DirectorySearcher(entry);
                    // A non-zero page size makes the search paged, so results beyond the server's
                    // per-query limit still arrive.
                    searcher.PageSize = 1000;
                    // Columns and filter come from the shared CurrentSettings._currentScope, not
                    // from the scopeMgmt parameter.
                    SearchSetting searchPar = SearchSetting.Load(CurrentSettings._currentScope);
                    Dictionary<ObjectType, ObjTypeSearchSetting> searchParsForUserType = searchPar.searchPars;
                    searcher.Filter = GetFilterQueryString(searchParsForUserType[objectType], keyword);
                    searcher.SearchScope = SearchScope.Subtree;

                    using (SearchResultCollection p = searcher.FindAll())
                    {
                        int count = p.Count;
                        progress(string.Format("初步统计您的查询共匹配到{0}个项目,可能需要较长时间,请您耐心等待...", count));
                        int i = 1;
                        foreach (SearchResult result in p)
                        {
                            // i is the 1-based position of the result not yet handled, so stopping
                            // before the third result reports 3/count.
                            if (state)
                            {
                                progress(string.Format("查询中断 - {0}/总共{1}项数据", i, count));
                                return;
                            }

                            List<string> prop = new List<string>();

                            // Values follow the key order of propColList, so every row has the
                            // same layout; an attribute the result lacks leaves an empty string in
                            // its slot.
                            foreach (string key in searchParsForUserType[objectType].propColList.Keys.ToList<string>())
                            {
                                string tmpVal = string.Empty;
                                if (result.Properties.Contains(key))
                                {
                                    // objectSid holds a binary SID, turned into its S-1-... text;
                                    // other attributes give only their first value.
                                    if (key.ToLower().Equals("objectsid"))
                                    {
                                        byte[] sid = (byte[])result.Properties["objectSid"][0];
                                        tmpVal = new System.Security.Principal.SecurityIdentifier(sid, 0).ToString();
                                    }
                                    else
                                    {
                                        tmpVal = result.Properties[key][0].ToString();
                                    }
                                }

                                prop.Add(tmpVal);
                            }

                            update(prop, count);

                            progress(string.Format("查询进度 - {0}/{1} {2}", i, count, result.Path));

                            i++;
                        }

                        progress(string.Format("查询总共匹配到{0}个结果...", count));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Builds (&amp;(objectClass=type)(objectCategory=type)(property conditions)(name=*keyword*)). The keyword is
        /// escaped first, so parentheses or backslashes in it cannot change the filter.
        /// </summary>
        public static string GetFilterQueryString(ObjTypeSearchSetting objsearchSetting, string keyword)
        {
            string sitem = string.Empty;

            sitem = "(&(objectClass=" + objsearchSetting.objType + ")(objectCategory=" + objsearchSetting.objType + ")";

            // The property conditions still hold {0}, so the Format below puts the same escaped
            // keyword into each of them as well as into the name test. Example: objType user, one
            // property mail with Include, keyword ab gives
            // (&(objectClass=user)(objectCategory=user)(mail=*ab*)(name=*ab*)).
            sitem += GetDisplayContent(objsearchSetting);

            sitem += "(name=*{0}*))";

            sitem = string.Format(sitem, EscapeFilterValue(keyword));

            return sitem;
        }

        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Backslash goes first; done later, it would double the backslashes the other
            // replacements add, so a(b becomes a\28b rather than a\5c28b.
            return value.Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>
        /// Builds a filter for one attribute: the conditions for each mode set in code sit directly
        /// in the outer &amp;, so all of them must hold. keyWord fills every {0} as passed.
        /// </summary>
        public static string GetQueryStrForAttribute(string attr, int code, string keyWord,ObjectType objType)
        {
            string sitem = string.Empty;

            sitem = "(&(objectClass=" + objType + ")(objectCategory=" + objType + ")";

            sitem += GetFilterQueryProps(attr, code);

            sitem += ")";

            return string.Format(sitem, keyWord);
        }

        /// <summary>
        /// Emits one condition per mode set in code, in enum order, each with a {0} for the
        /// keyword. The conditions are concatenated with no operator, so the enclosing filter
        /// decides how they combine. Example: Exclude on sn gives (!(sn=*{0}*)).
        /// </summary>
        private static string GetFilterQueryProps(string attr, int code)
        {
            string strRet = string.Empty;

            List<string> list = GetSearchModeOptListFromEnum(code);

            foreach (string tmpSrchMode in list)
            {
                if (tmpSrchMode.Equals(SearchMode.Equal.ToString()))
                {
                    strRet += "(" + attr + "={0}" + ")";
                }
                else if (tmpSrchMode.Equals(SearchMode.StartWith.ToString()))
                {
                    strRet += "(" + attr + "={0}*" + ")";
                }
                else if (tmpSrchMode.Equals(SearchMode.EndWith.ToString()))
                {
                    strRet += "(" + attr + "=*{0}" + ")";
                }
                else if (tmpSrchMode.Equals(SearchMode.Include.ToString()))
                {
                    strRet += "(" + attr + "=*{0}*" + ")";
                }
                else if (tmpSrchMode.Equals(SearchMode.Exclude.ToString()))
                {
                    strRet += "(!(" + attr + "=*{0}*))";
                }
            }

            return strRet;
        }

        /// <summary>
        /// With two or more properties, their conditions are wrapped in (&amp; or (| according to
        /// isNeedAnd. With one property they go straight into the outer &amp;, and with none
        /// nothing is added. Inside (| every mode condition is its own alternative. Example: mail
        /// Include and sn StartWith, isNeedAnd false, give (|(mail=*{0}*)(sn={0}*)).
        /// </summary>
        private static string GetDisplayContent(ObjTypeSearchSetting o)
        {
            string strRet = string.Empty;

            strRet += o.propertyWidSearchMode.Count > 1 ? "(" + (o.isNeedAnd ? "&" : "|") : string.Empty;

            foreach (string tmpKey in o.propertyWidSearchMode.Keys)
            {
                strRet += GetFilterQueryProps(tmpKey, o.propertyWidSearchMode[tmpKey]);
            }

            strRet += o.propertyWidSearchMode.Count > 1 ? ")" : string.Empty;

            return strRet;
        }

        /// <summary>
        /// Returns the names of SearchMode members whose bits are all set in code; a member with
        /// value 0 passes for any code. An exception leaves the list as built so far.
        /// </summary>
        public static List<string> GetSearchModeOptListFromEnum(int code)
        {
            List<string> retList = new List<string>();
            try
            {
                foreach (int current in Enum.GetValues(typeof(SearchMode)))
                {
                    if ((code & current) == current)
                    {
                        retList.Add(((SearchMode)current).ToString());
                    }
                }
            }
            catch (Exception)
            {
            }

            return retList;
        }

        /// <summary>
        /// Counts Person/user entries in the current domain or under scopeMgmt.Scope. Any failure
        /// yields 0, the same as an empty directory.
        /// </summary>
        public static int GetADUsersCount(ScopeManagement scopeMgmt)
        {
            int groupCount = 0;

            try
            {
            using (DirectoryEntry de = scopeMgmt == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() :
                    new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope),
        scopeMgmt.Username, scopeMgmt.Password))                
            using (DirectorySearcher theSearcher = new DirectorySearcher(de, "(&(objectCategory=Person)(objectClass=user))", new string[] { "distinguishedName" }))
            {
                       // Paging lets the count pass the per-query cap; only attribute names are
                       // returned and nothing is cached.
                       theSearcher.PageSize = 1000;
                        theSearcher.CacheResults = false;
                        theSearcher.PropertyNamesOnly = true;

                using (SearchResultCollection resultEntries = theSearcher.FindAll())
                {
	                groupCount = resultEntries.Count; 
                }
            }

            }
            catch (Exception)
            {
            }

            return groupCount;
        }
    }
}
