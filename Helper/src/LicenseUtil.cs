/*
 * Decides whether the product may run for a domain, using a license file of LicenseInfo XML
 * entries and a first-install date decrypted from a registry value. IsValidLicense checks the
 * product name and the validity dates. It also requires the license's domain to be the local
 * domain or a configured scope that passes a status check. Without a license it falls back to a
 * 30-day trial counted from the install date. IsValidTrialorLicensedVersion picks the file entry
 * for a domain, SaveLicense checks new licenses and adds them to the file, and ValidateLicenses
 * gives a date-only status for each configured scope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Xml.Linq;
using System.Globalization;
using Microsoft.Win32;
using System.Resources;
using System.Runtime.CompilerServices;
using CommonLibrary;
using GeneralLib;
using GeneralLib.PasswordUtil;
using GeneralLib.Install;

namespace Helper
{
    public class LicenseUtil
    {
        /// <summary>
        /// Save a license
        /// </summary>
        /// <param name="licInfo"></param>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveLicense(LicenseInfo licInfo, out string resultStr)
        {
            bool retVal = false;
            resultStr = string.Empty;
            try
            {
                // Only a license rated Valid is stored; any other status returns false and leaves
                // the validation message in resultStr.
                var status = IsValidLicense(licInfo, out resultStr);
                if (LicStatus.Valid == status)
                {
                    // LicKey is cleared before serializing so the stored key is the encrypted XML
                    // of the license without any earlier key; this key is what the duplicate check
                    // compares.
                    licInfo.LicKey = "";
                    licInfo.LicKey = PasswordUtils.GetEncryptPasswordString(licInfo.ConvertClassObjToXml().ToString());

                    if (File.Exists(CommonVariables.GetLicenseFilePath))
                    {
                        var xmlDoc1 = XElement.Load(CommonVariables.GetLicenseFilePath);
                        List<LicenseInfo> existingLic = LicenseInfo.ConvertXmlToClasses(xmlDoc1.ToString());

                        // An existing entry with an equal LicKey counts as the same license, so
                        // the file is left unchanged and false is returned.
                        if (existingLic.Find(x => x.LicKey.Equals(licInfo.LicKey)) == null)
                        {
                            existingLic.Add(licInfo);
                        }
                        else
                        {
                            resultStr = "The entered license has already been added";
                            return retVal;
                        }

                        // When the file exists, the whole list, including the new entry, is
                        // written back; otherwise a file holding only this license is created.
                        var xmlS = XElement.Parse(licInfo.ConvertLicClassesIntoFile(existingLic).ToString());
                        xmlS.Save(CommonVariables.GetLicenseFilePath);
                    }
                    else
                    {
                        var xmlS = XElement.Parse(licInfo.ConvertLicStrToXml(licInfo).ToString());
                        xmlS.Save(CommonVariables.GetLicenseFilePath);
                    }

                    retVal = true;
                    resultStr = "Successfully added the license";
                }
            }
            catch (Exception)
            {
                // Any exception gives false with this generic message instead of the exception
                // text.
                resultStr = "Error occurred while saving the license";
            }
            return retVal;
        }

        /// <summary>
        /// validates timelimited license
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LicStatus IsValidLicense(LicenseInfo licenseDetails, out string message)
        {
            LicStatus retVal = LicStatus.NotValid;
            message = string.Empty;
            string regLic = string.Empty;

            try
            {
                DateTime firstInstall = GetInstalledDate(out regLic);

                if (!string.IsNullOrWhiteSpace(regLic) && licenseDetails == null)
                {
                    licenseDetails = LicenseInfo.ConvertXmlToClass(PasswordUtils.GetDecryptedPasswordString(regLic));
                }

                // With no license, the registry install date decides: MinValue means no date could
                // be read, which counts as no license at all.
                if (licenseDetails == null)
                {
                    if (firstInstall.Equals(DateTime.MinValue))
                    {
                        message = "License not found";
                        return LicStatus.NotValid;
                    }
                    else
                    {
                        //trial version
                        DateTime expire = firstInstall.AddDays(30);
                        // Example: installed on the 1st at 10:00, expiry is the 31st at 10:00; on
                        // the 20th the message gives 11 days. An install date later than now is
                        // also treated as expired.
                        if ((expire.Equals(DateTime.Now) || expire > DateTime.Now) && firstInstall <= DateTime.Now)
                        {
                            var diff = expire.Date - DateTime.Now.Date;
                            message = string.Format("Valid trial version for {0} days", diff.Days);
                            retVal = LicStatus.Trial;
                        }
                        else
                        {
                            message = "The trial version has expired on " + expire.ToLongDateString();
                            retVal = LicStatus.TrialExpired;
                        }
                    }
                }
                else
                {
                    var valid_From = licenseDetails.ValidFrom;
                    var valid_Until = licenseDetails.ValidUntil;
                    // The product name must match this literal exactly, including case.
                    if (!licenseDetails.productName.Equals("Password Reset Assistant"))
                    {
                        message = string.Format("Invalid license. The license does not belong to {0}", CommonVariables.ApplicationName);
                        return retVal;
                    }

                    // Only dates are compared, so a license stays valid through the whole
                    // ValidUntil day; a license whose start date is still ahead is also reported
                    // as Expired.
                    if (DateTime.Now.Date > valid_Until.Date)
                    {
                        message = "Your license has expired";
                        retVal = LicStatus.Expired;
                    }
                    else if (DateTime.Now.Date < valid_From.Date)
                    {
                        message = "Issue validating the license: " + string.Format("The license does not take effect until {0}", valid_From.ToString());
                        retVal = LicStatus.Expired;
                    }
                    else
                    {
                        ScopeManagement scpeMgmt = null;
                        bool isValid = false;
                        // A license for the local domain passes without any scope lookup or
                        // connection check.
                        if (string.Equals(CurrentSettings.LocalDomainName, licenseDetails.DomainName, StringComparison.InvariantCultureIgnoreCase)) //doesn't check the scope key registry at local domain
                        {
                            isValid = true;
                        }
                        else
                        {
                            var domainSettings = DomainSettings.Load();
                            // For other domains, the license must match a configured scope. The
                            // current scope is accepted as it is, and any other scope must pass
                            // CheckScopeStatus, which also records the domain controller it
                            // connected to.
                            scpeMgmt = domainSettings.Scopes.Find(x => x.DomainName.Equals(licenseDetails.DomainName, StringComparison.InvariantCultureIgnoreCase));
                            if (scpeMgmt != null)
                            {
                                isValid = true;
                                if (CurrentSettings.currentScopeMgmt != null && string.Equals(CurrentSettings.currentScopeMgmt.DomainName, scpeMgmt.DomainName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    scpeMgmt = CurrentSettings.currentScopeMgmt;
                                }
                                else
                                {
                                    string conDC = string.Empty;
                                    var status = ServiceHelpUtil.CheckScopeStatus(scpeMgmt, out message, out conDC);
                                    if (status)
                                    {
                                        message = "Your current scope settings are valid.";
                                        scpeMgmt.ConnectedDC = conDC;
                                    }
                                    else
                                    {
                                        isValid = false;
                                        message = "Your configured scope settings failed";
                                    }
                                }
                            }
                        }

                        if (isValid)
                        {
                            retVal = LicStatus.Valid;
                            // Warns in the last five days. Example: ValidUntil is the 10th at
                            // 00:00 and now is the 7th at 12:00; 2.5 days remain, so the message
                            // says 2 days.
                            if (DateTime.Now > valid_Until.AddDays(-5))
                                message = string.Format("Your license will expire in {0} days", (valid_Until - DateTime.Now).Days);
                            else
                                message = "License is valid";
                        }
                        else
                        {
                            retVal = LicStatus.NotValid;
                            // A message from the scope check is kept; only when none was set is
                            // the generic domain message used.
                            message = string.IsNullOrEmpty(message) ? string.Format("This is not a valid license for '{0}'", licenseDetails.DomainName) : message;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes the message, and the status stays whatever was set
                // before the failure, NotValid if nothing was.
                message = ex.Message;
            }
            return retVal;
        }
        /// <summary>
        /// gets the installed date of the pwd
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetInstalledDate(out string regLic)
        {
            regLic = string.Empty;
            DateTime retVal = DateTime.MinValue;

            try
            {
                RegistryKey rk;

                // Opens the registry view that matches the operating system, so the same key is
                // read whether the process is 32-bit or 64-bit.
                if (Environment.Is64BitOperatingSystem)
                {
                    rk = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64);
                }
                else
                {
                    rk = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32);
                }

                var regKey = rk.OpenSubKey(@"Local Settings\Software\Microsoft\Windows\Shell\MuiCache\");
                if (regKey != null)
                {
                    // Reads the key's default (unnamed) value. If it is missing, calling ToString
                    // on null throws, and the catch returns MinValue.
                    string encPwd = regKey.GetValue(@"").ToString();
                    if (!string.IsNullOrEmpty(encPwd))
                    {
                        string decrypted = PasswordUtils.GetDecryptedPasswordString(encPwd);
                        // The decrypted text is parsed as a date in the invariant culture, so the
                        // stored format does not depend on the machine's locale.
                        retVal = DateTime.Parse(decrypted, CultureInfo.InvariantCulture);
                    }
                    regKey.Close();
                }
                rk.Close();
            }
            catch (Exception e)
            {
                // Errors are only written to the console; the caller sees MinValue, which means no
                // install date.
                Console.Write(e.Message);
            }
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LicStatus IsValidTrialorLicensedVersion(string domainName, out string message)
        {
            message = string.Empty;
            // When there is no license file, an empty string is passed on, which leads to the
            // trial check.
            if (File.Exists(CommonVariables.GetLicenseFilePath))
            {
                var xmlDoc1 = XElement.Load(CommonVariables.GetLicenseFilePath);
                return IsValidTrialorLicensedVersion(xmlDoc1.ToString(), domainName, out message);
            }
            else
                return IsValidTrialorLicensedVersion(string.Empty, domainName, out message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LicStatus IsValidTrialorLicensedVersion(string licStr, string domainName, out string message)
        {
            // Starts as TrialExpired so that, if no file entry matches the domain, the check at
            // the end runs the trial check.
            LicStatus retVal = LicStatus.TrialExpired;
            string regLic = string.Empty;
            DateTime firstInstall = GetInstalledDate(out regLic);
            message = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(licStr))
                {
                    if (firstInstall.Equals(DateTime.MinValue))
                    {
                        message = "License not found";
                        retVal = LicStatus.NotValid;
                        return retVal;
                    }
                    else
                    {
                        //trial version
                        DateTime expire = firstInstall.AddDays(30);
                        // Same trial window as IsValidLicense, but these messages ask the user to
                        // contact the vendor to extend the trial.
                        if ((expire.Equals(DateTime.Now) || expire > DateTime.Now) && firstInstall <= DateTime.Now)
                        {
                            var diff = expire.Date - DateTime.Now.Date;
                            message = string.Format("Valid trial version for {0} days. To extend the trial period, please contact {1}.", diff.Days, CommonVariables.ApplicationName);
                            retVal = LicStatus.Trial;
                        }
                        else
                        {
                            message = string.Format("The trial version has expired. To extend the trial period, please contact {0}.", CommonVariables.ApplicationName);
                            retVal = LicStatus.TrialExpired;
                        }
                    }
                }
                else
                {
                    List<LicenseInfo> licInfos = new List<LicenseInfo>();
                    licInfos = LicenseInfo.ConvertXmlToClasses(licStr);
                    foreach (LicenseInfo lic in licInfos)
                    {
                        // The domain match is exact and case-sensitive, and if several entries
                        // match, the last one decides.
                        if (lic.DomainName == domainName)
                        {
                            retVal = IsValidLicense(lic, out message);
                        }
                    }

                    // IsValidLicense never returns TrialExpired for a non-null license, so
                    // reaching TrialExpired here means no entry matched; the call is repeated with
                    // an empty string to use the trial rules.
                    if (LicStatus.TrialExpired == retVal)
                    {
                        retVal = IsValidTrialorLicensedVersion(string.Empty, domainName, out message);
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return retVal;
        }

        /// <summary>
        /// used in the shortcuts to validate the licenses available in configured scopes
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, LicStatus> ValidateLicenses()
        {
            Dictionary<string, LicStatus> retVal = new Dictionary<string, LicStatus>();

            try
            {
                // Adds the current domain to ConfiguredScopes, keyed by its distinguished name, so
                // it gets a status even when it is not configured; failures here, such as having
                // no current domain, are ignored.
                var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
                var scpeMgmt = ScopeMgmtUtil.GetScopeMgmtInstance(domain);
                if (scpeMgmt == null)
                {
                    scpeMgmt = new ScopeManagement();
                    scpeMgmt.DomainName = domain;
                    DomainSettings.ConfiguredScopes[System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry().Properties[ConstantValue.DistinguishedName][0].ToString()] = scpeMgmt;
                }
            }
            catch { }

            var licStr = File.Exists(CommonVariables.GetLicenseFilePath) ? XElement.Load(CommonVariables.GetLicenseFilePath).ToString() : string.Empty;
            List<LicenseInfo> licInfos = LicenseInfo.ConvertXmlToClasses(licStr);
            string regLic = string.Empty;
            DateTime firstInstall = GetInstalledDate(out regLic);

            foreach (ScopeManagement scpeMgmt in DomainSettings.ConfiguredScopes.Values)
            {
                // Unlike IsValidTrialorLicensedVersion, the domain names are compared
                // case-insensitively here.
                LicenseInfo licInfo = licInfos.Find(x => x.DomainName.Equals(scpeMgmt.DomainName, StringComparison.InvariantCultureIgnoreCase));
                LicStatus stat;

                if (licInfo == null) //No license file.. return trial version
                {
                    // With no install date, MinValue plus 30 days is long past, so the result is
                    // TrialExpired.
                    stat = firstInstall.AddDays(30) > DateTime.Now ? LicStatus.Trial : LicStatus.TrialExpired;
                }
                else
                {
                    // Only the ValidUntil date and time is checked here; the product name,
                    // ValidFrom and scope status are not, so results can differ from
                    // IsValidLicense.
                    stat = licInfo.ValidUntil >= DateTime.Now ? LicStatus.Valid : LicStatus.Expired;
                }
                // Scopes that share a domain name overwrite each other, so each domain gets a
                // single entry.
                retVal[scpeMgmt.DomainName] = stat;
            }
            return retVal;
        }
    }
}
