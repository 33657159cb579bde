/*
 * Reads password and account-lockout policies from Active Directory into PasswordPolicyInfo
 * objects. Fine-grained policies come from msDS-PasswordSettings objects; for a user without one,
 * the domain's own policy is read from attributes of the domain object. GetPolicies and
 * GetPasswordPolicyInfoFromDN map the same msDS- attributes by walking each result's property
 * table. GetPasswordPolicyForUser reads the user's msDS-ResultantPSO and passes that DN to
 * GetPasswordPolicyInfoFromDN, or falls back to the domain attributes. GetPolicies takes its
 * ScopeManagement as an argument; the other methods bind through the shared
 * CurrentSettings.currentScopeMgmt, serverless when it is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

using GeneralLib;
using CommonLibrary;
namespace Helper
{
    public class PasswordPolicyUtil
    {
        /// <summary>
        /// Returns one PasswordPolicyInfo per msDS-PasswordSettings object under the scope root,
        /// which is the current domain when scopeMgmt is null. Attributes a policy lacks keep the
        /// PasswordPolicyInfo defaults. Bind and search failures are not caught and reach the
        /// caller.
        /// </summary>
        public static List<CommonLibrary.PasswordPolicyInfo> GetPolicies(ScopeManagement scopeMgmt)
        {
            List<CommonLibrary.PasswordPolicyInfo> ret = new List<PasswordPolicyInfo>();
            TimeSpan interval = new TimeSpan();
            DirectoryEntry de = scopeMgmt == null ?
                System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() :
                new DirectoryEntry(
                    string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope),
                    scopeMgmt.Username, scopeMgmt.Password);

            string filterStr = "(objectClass=msDS-PasswordSettings)";


            using (DirectorySearcher search = new DirectorySearcher(de, filterStr))
            {
                // Paging keeps policies past the server's per-query limit in the result.
                search.PageSize = 10000;

                SearchResultCollection policyList = search.FindAll();

                foreach (SearchResult s in policyList)
                {
                    CommonLibrary.PasswordPolicyInfo info = new CommonLibrary.PasswordPolicyInfo();

                    IDictionaryEnumerator enumerator = s.Properties.GetEnumerator();
                    // The loop ends only through the catch. Once MoveNext has passed the last
                    // property it returns false, reading Key then throws, and break leaves the
                    // loop. A conversion error on any property ends the loop the same way, so
                    // properties later in enumeration order keep their defaults.
                    for (; ; )
                    {

                        try
                        {
                            enumerator.MoveNext();


                            switch (enumerator.Key.ToString().ToLower())
                            {
                                // objectClass is skipped explicitly; any other attribute without a
                                // case falls through and sets nothing.
                                case "objectclass":
                                    break;
                                case "msds-maximumpasswordage":
                                    interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);
                                    // Math.Pow(-2, 63) is -9223372036854775808, long.MinValue,
                                    // which a double holds exactly, so the comparison catches the
                                    // stored never-expires value.
                                    double neverExpiresTicks = Math.Pow(-2, 63);

                                    if (interval.Ticks == neverExpiresTicks)//maxpwdage value of "0x8000000000000000" equivalent to 0 - this means never expires.
                                    {
                                        info.MaxPasswordAge = 0;
                                    }
                                    else
                                    {
                                        // Days truncates toward zero. Example: -36288000000000
                                        // ticks is -42 days, stored as 42; -36 hours gives 1.
                                        if (interval.Days < 0) //If maxPwdAge less than zero, convert first
                                            info.MaxPasswordAge = -interval.Days;
                                        else
                                            info.MaxPasswordAge = interval.Days;
                                    }
                                    break;
                                case "msds-lockoutduration":
                                    // Example: -18000000000 ticks is -30 minutes, stored as 30;
                                    // seconds past whole minutes are dropped by the int cast.
                                    interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);

                                    if (interval.Ticks == 0)//lockoutDuration value of 0 -indicate will have to reset the lockout manually before the builtin account is unlocked
                                    {
                                        info.LockoutDuration = 0;
                                    }
                                    else
                                    {
                                        // The whole interval in minutes: a 2-hour duration gives 120.
                                        if (interval.TotalMinutes < 0)
                                            info.LockoutDuration = -(int)interval.TotalMinutes;
                                        else
                                            info.LockoutDuration = (int)interval.TotalMinutes;
                                    }
                                    break;
                                case "msds-lockoutobservationwindow":
                                    interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);

                                    // A zero observation window is kept as 0, like a zero lockout
                                    // duration.
                                    if (interval.Ticks == 0)
                                    {
                                        info.LockoutObservation = 0;
                                    }
                                    else
                                    {
                                        // The whole interval in minutes, as for the lockout
                                        // duration.
                                        if (interval.TotalMinutes < 0)
                                            info.LockoutObservation = -(int)interval.TotalMinutes;
                                        else
                                            info.LockoutObservation = (int)interval.TotalMinutes;
                                    }
                                    break;
                                case "msds-minimumpasswordage":
                                    interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);

                                    if (interval.Ticks == 0)//MinPwdAge value of 0 -the same as no limit
                                    {
                                        info.MinPasswordAge = 0;
                                    }
                                    else
                                    {
                                        // Example: -864000000000 ticks is one day back, stored as
                                        // 1.
                                        if (interval.Days < 0) //If minPwdAge less than zero, convert first
                                            info.MinPasswordAge = -interval.Days;
                                        else
                                            info.MinPasswordAge = interval.Days;
                                    }
                                    break;
                                case "cn":
                                    // cn, the policy object's relative name, becomes PolicyName.
                                    info.PolicyName = ((ResultPropertyValueCollection)enumerator.Value)[0].ToString();
                                    break;
                                case "msds-passwordcomplexityenabled":

                                    // Boolean and integer attributes are converted from their
                                    // first value as stored.
                                    info.PasswordComplexity = Convert.ToBoolean(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                    break;
                                case "msds-passwordhistorylength":
                                    info.PasswordHistoryLength = Convert.ToInt32(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                    break;
                                case "msds-passwordreversibleencryptionenabled":
                                    info.ReversibleEncryption = Convert.ToBoolean(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                    break;
                                case "msds-lockoutthreshold":
                                    info.LockoutThreshold = Convert.ToInt32(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                    break;

                            }
                        }
                        catch
                        {
                            break;
                        }

                    }
                    // info is added even when the walk stopped early on a conversion error, so
                    // such a policy still appears with its partly filled fields.
                    ret.Add(info);

                }
                return ret;
            }
        }

      

        /// <summary>
        /// Returns every value of the object's msDS-PSOAppliesTo attribute as a string. On a
        /// password settings object these values are the DNs of the users and groups it is linked
        /// to. An object without the attribute gives an empty list.
        /// </summary>
        public static List<string> GetAppliedPolicies(string objDn)
        {
            List<string> appliedPoliciesList = new List<string>();
            // Binds through the scope's controller and credentials when a scope is set.
            DirectoryEntry d = CommonLibrary.CurrentSettings.currentScopeMgmt == null ? new DirectoryEntry(
                              string.Format("LDAP://{0}", objDn)) :
                new DirectoryEntry(string.Format("LDAP://{0}/{1}", CommonLibrary.CurrentSettings.currentScopeMgmt.ConnectedDC, objDn), CommonLibrary.CurrentSettings.currentScopeMgmt.Username, CommonLibrary.CurrentSettings.currentScopeMgmt.Password);

            // Reading Properties makes the entry bind and load its attributes, so a bad DN or a
            // failed bind throws here to the caller.
            if (d.Properties.Contains("msDS-PSOAppliesTo"))
            {
                int count = d.Properties["msDS-PSOAppliesTo"].Count;

                for (int i = 0; i < count; ++i)
                {
                    appliedPoliciesList.Add(d.Properties["msDS-PSOAppliesTo"][i].ToString());
                }
            }
            return appliedPoliciesList;
        }

        /// <summary>
        /// Returns the first Description value of the object at objDn, or an empty string when it
        /// has none.
        /// </summary>
        public static string GetResolvedPolicy(string objDn)
        {
            string retStr = string.Empty;
            DirectoryEntry d = CommonLibrary.CurrentSettings.currentScopeMgmt == null?
                new DirectoryEntry(string.Format("LDAP://{0}", objDn)):
                new DirectoryEntry(string.Format("LDAP://{0}/{1}",
                CommonLibrary.CurrentSettings.currentScopeMgmt.ConnectedDC, objDn), 
        CommonLibrary.CurrentSettings.currentScopeMgmt.Username, 
        CommonLibrary.CurrentSettings.currentScopeMgmt.Password);

            // Only Description is loaded. A failed bind here is outside the try and reaches the
            // caller; the try below only absorbs a missing value.
            d.RefreshCache(new string[] { "Description" });
            try
            {
                retStr = d.Properties["Description"][0].ToString();
            }
            catch { }

            return retStr;
        }

        /// <summary>
        /// The policy that applies to the user: its resultant fine-grained policy (msDS-ResultantPSO)
        /// when it has one, else the domain's own policy, read from the domain object.
        /// </summary>
        public static CommonLibrary.PasswordPolicyInfo GetPasswordPolicyForUser(string objDn)
        {
            CommonLibrary.PasswordPolicyInfo retInfo = null;
            ScopeManagement scopeMgmt = CommonLibrary.CurrentSettings.currentScopeMgmt;
            // bind applies the same choice of controller and credentials to both the user lookup
            // and the domain lookup below.
            Func<string, DirectoryEntry> bind = dn => scopeMgmt == null ? new DirectoryEntry(string.Format("LDAP://{0}", dn)) :
                new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, dn), scopeMgmt.Username, scopeMgmt.Password);

            using (DirectoryEntry user = bind(objDn))
            {
                // msDS-ResultantPSO is a constructed attribute, not part of the default load, so
                // it has to be requested by name. It holds the DN of the fine-grained policy in
                // effect for the user and is absent when none applies.
                user.RefreshCache(new string[] { "msDS-ResultantPSO" });
                if (user.Properties.Contains("msDS-ResultantPSO"))
                {
                    // The policy is then searched by DN under the scope root rather than read from
                    // this entry.
                    return GetPasswordPolicyInfoFromDN(user.Properties["msDS-ResultantPSO"][0].ToString());
                }
            }

            // The fallback reads the domain object whose DN ParseDomainDnFromDN returns for objDn.
            // There is no try here, so a missing attribute or a failed cast throws to the caller.
            using (DirectoryEntry domain = bind(GeneralLib.ADUtil.LDAPUtil.ParseDomainDnFromDN(objDn)))
            {
                // Ages are negative intervals in ticks; pwdProperties bit 1 is complexity, bit 16
                // reversible encryption.
                Func<string, TimeSpan> interval = name => TimeSpan.FromTicks(-(long)domain.Properties[name].Value);
                // Example: pwdProperties 17 sets both bits, giving complexity and reversible
                // encryption; 1 gives complexity alone.
                int pwdProperties = (int)domain.Properties["pwdProperties"].Value;
                retInfo = new CommonLibrary.PasswordPolicyInfo
                {
                    PolicyName = "Default Domain Policy",
                    MaxPasswordAge = (int)interval("maxPwdAge").TotalDays,
                    MinPasswordAge = (int)interval("minPwdAge").TotalDays,
                    LockoutDuration = (int)interval("lockoutDuration").TotalMinutes,
                    LockoutObservation = (int)interval("lockOutObservationWindow").TotalMinutes,
                    LockoutThreshold = (int)domain.Properties["lockoutThreshold"].Value,
                    PasswordHistoryLength = (int)domain.Properties["pwdHistoryLength"].Value,
                    PasswordComplexity = (pwdProperties & 1) != 0,
                    ReversibleEncryption = (pwdProperties & 16) != 0,
                };
            }

            return retInfo;
        }

        /// <summary>
        /// Finds one policy by its DN and fills PasswordPolicyInfo with the same attribute
        /// mapping as GetPolicies.
        /// </summary>
        public static CommonLibrary.PasswordPolicyInfo GetPasswordPolicyInfoFromDN(
            string policyDn)
        {
            // Fields stay at their defaults for attributes the policy lacks or that come after a
            // conversion error.
            CommonLibrary.PasswordPolicyInfo ret = new CommonLibrary.PasswordPolicyInfo();
            TimeSpan interval = new TimeSpan();

            // The DN is escaped for the filter: a backslash, an asterisk or a parenthesis in it
            // stands for itself.
            string strFilter = string.Format("(distinguishedName={0})", policyDn.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29"));
            // The search starts at the current domain or at the scope's Scope DN, so a policyDn
            // outside that subtree is not found.
            DirectoryEntry rootEntry =
                CommonLibrary.CurrentSettings.currentScopeMgmt == null ?
                System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() :
                new DirectoryEntry("LDAP://" + CommonLibrary.CurrentSettings.currentScopeMgmt.ConnectedDC + "/" 
                    + CommonLibrary.CurrentSettings.currentScopeMgmt.Scope,
        CommonLibrary.CurrentSettings.currentScopeMgmt.Username,
        CommonLibrary.CurrentSettings.currentScopeMgmt.Password);

            using (DirectorySearcher search = new DirectorySearcher(rootEntry, strFilter))
            {
                search.PageSize = 10000;

                // FindOne returns null when nothing matches. Reading Properties below then throws
                // outside the try, so an unknown DN reaches the caller as an exception.
                SearchResult policy = search.FindOne();

                IDictionaryEnumerator enumerator = policy.Properties.GetEnumerator();
                // As in GetPolicies, the walk ends only through the catch. objectClass has no case
                // here and simply falls through.
                for (; ; )
                {
                    try
                    {
                        enumerator.MoveNext();


                        switch (enumerator.Key.ToString().ToLower())
                        {

                            case "msds-maximumpasswordage":
                                // The never-expires value long.MinValue and negative ages are
                                // handled as in GetPolicies.
                                interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);
                                double neverExpiresTicks = Math.Pow(-2, 63);

                                if (interval.Ticks == neverExpiresTicks)//maxpwdage value of "0x8000000000000000" equivalent to 0 - this means never expires.
                                {
                                    ret.MaxPasswordAge = 0;
                                }
                                else
                                {
                                    if (interval.Days < 0) //If maxPwdAge less than zero, convert first
                                        ret.MaxPasswordAge = -interval.Days;
                                    else
                                        ret.MaxPasswordAge = interval.Days;
                                }
                                break;
                            case "msds-lockoutduration":
                                // Example: -18000000000 ticks gives a duration of 30.
                                interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);

                                if (interval.Ticks == 0)//lockoutDuration value of 0 -indicate will have to reset the lockout manually before the builtin account is unlocked
                                {
                                    ret.LockoutDuration = 0;
                                }
                                else
                                {
                                    // The whole interval in minutes, as in GetPolicies.
                                    if (interval.TotalMinutes < 0)
                                        ret.LockoutDuration = -(int)interval.TotalMinutes;
                                    else
                                        ret.LockoutDuration = (int)interval.TotalMinutes;
                                }
                                break;
                            case "msds-lockoutobservationwindow":
                                interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);

                                // A zero observation window is kept as 0.
                                if (interval.Ticks == 0)
                                {
                                    ret.LockoutObservation = 0;
                                }
                                else
                                {
                                    if (interval.TotalMinutes < 0)
                                        ret.LockoutObservation = -(int)interval.TotalMinutes;
                                    else
                                        ret.LockoutObservation = (int)interval.TotalMinutes;
                                }
                                break;
                            case "msds-minimumpasswordage":
                                // Example: -864000000000 ticks gives a minimum age of 1.
                                interval = TimeSpan.FromTicks((long)((ResultPropertyValueCollection)enumerator.Value)[0]);

                                if (interval.Ticks == 0)//MinPwdAge value of 0 -the same as no limit
                                {
                                    ret.MinPasswordAge = 0;
                                }
                                else
                                {
                                    if (interval.Days < 0) //If minPwdAge less than zero, convert first
                                        ret.MinPasswordAge = -interval.Days;
                                    else
                                        ret.MinPasswordAge = interval.Days;
                                }
                                break;
                            case "cn":
                                // PolicyName comes from cn, as in GetPolicies.
                                ret.PolicyName = ((ResultPropertyValueCollection)enumerator.Value)[0].ToString();
                                break;
                            case "msds-passwordcomplexityenabled":
                                ret.PasswordComplexity = Convert.ToBoolean(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                break;
                            case "msds-passwordhistorylength":
                                // These Boolean and integer values come from the first value of
                                // each attribute.
                                ret.PasswordHistoryLength = Convert.ToInt32(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                break;
                            case "msds-passwordreversibleencryptionenabled":
                                ret.ReversibleEncryption = Convert.ToBoolean(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                break;
                            case "msds-lockoutthreshold":
                                ret.LockoutThreshold = Convert.ToInt32(((ResultPropertyValueCollection)enumerator.Value)[0]);
                                break;

                        }
                    }
                    catch
                    {
                        break;
                    }

                }
            }
            return ret;

        }

    }
}
