/*
 * Sends account and password expiration alerts for one schedule. For each requested alert type it
 * runs a user report through ADReportUtilNew; the per-record callback reads each user's mail
 * attribute from the directory, mails that user and adds a status row to a shared table. Each
 * finished table is rendered to HTML and appended to an administrator summary. The summary is
 * written to a time-stamped .htm file, attached to a mail for every target address and then
 * deleted. A Log.html page with launch details and per-recipient mail status is written, and the
 * schedule's next run and status are saved. The fields carry the current filter, counter, scope
 * and table from ExecuteAlertSchedule into the callbacks, so filter must be set before each report
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeneralLib;
using System.IO;
using CommonLibrary;
using System.DirectoryServices;
using System.Data;
using GeneralLib.MailUtil;
using GeneralLib.SchedulerUtil;
using System.DirectoryServices.ActiveDirectory;

namespace Helper
{
    public class ExpireAlertUtil
    {
        /// <summary>
        /// Replaced by the schedule passed to ExecuteAlertSchedule. The callbacks read its mail
        /// attribute, exclusion list and per-type subject, content and type text from here.
        /// </summary>
        AccPwdAlertInfo accpwdinfo = new AccPwdAlertInfo();
        /// <summary>
        /// Row buffer that triggerMacroSet fills during a report and that is rendered to HTML after
        /// it. Rows are added in the column order SlNo, OBJECTNAME, ALIAS, TYPE, MAILSENT, RESULT.
        /// </summary>
        DataTable dt = new DataTable();
        /// <summary>
        /// Current alert type. It decides which report ExecuteReport runs, which date columns
        /// TriggerAll parses and which subject, content and type text triggerMacroSet uses.
        /// </summary>
        AvailableFilters filter;
        /// <summary>
        /// Running serial number. It is reset to 0 for each alert type and incremented in
        /// TriggerAll before each row, so SlNo starts at 1.
        /// </summary>
        Int32 cnt;
        /// <summary>
        /// Connection used to bind each user's directory entry; when it is null, TriggerAll binds
        /// without a server or credentials.
        /// </summary>
        ScopeManagement scope;
        /// <summary>
        /// Macro replacements for a single record, cleared at the start of each TriggerAll call.
        /// </summary>
        Dictionary<String, String> macro = new Dictionary<String, String>();

        public void ExecuteAlertSchedule(AccPwdAlertInfo accPwdAlert)
        {
            accpwdinfo = accPwdAlert;
            // The same folder receives both the temporary summary file and Log.html.
            String targetFolder = Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(accPwdAlert.TargetDomain));

            if (!(Directory.Exists(targetFolder)))
            {
                Directory.CreateDirectory(targetFolder);
            }

            String connectedDc = string.Empty;
            // connectedDc is non-empty only when GetScope's scope check returns false. It is
            // printed under each section as the connected domain controller.
            scope = GetScope(accPwdAlert, out connectedDc);

            // If neither flag is set, nothing is reported, sent or saved, although the folder and
            // scope have already been prepared.
            if (accPwdAlert.IsNeedAccExpAlert || accPwdAlert.IsNeedPassExpAlert)
            {
                // The suffix comes from the two flags: both set gives BOTH, only the account flag
                // gives ACCOUNT, and anything else gives PASSWORD.
                String filename = Path.Combine(targetFolder, String.Format("{0}_Expiration_Summary_Alert_{1}.htm", DateTime.Now.ToString("yyyy-MM-dd_HhmmsstttT", System.Globalization.CultureInfo.InvariantCulture), accPwdAlert.IsNeedAccExpAlert && accPwdAlert.IsNeedPassExpAlert ? "BOTH" : (accPwdAlert.IsNeedAccExpAlert ? "ACCOUNT" : "PASSWORD")));
                #region mailbody
                String MailHeader = String.Format("Expiration Summary" +
                    "<br />Domain   : {0}" +
                    "<br />Product  : {1}" +
                    "<hr>", accPwdAlert.TargetDomain, CommonVariables.ApplicationName);

                String MailBodyContentAdmin = string.Empty;
                String MailBodyAdmin = "<html><head>{1}</head><body>{0}<br /><br />{2}<hr></body></html>";
                String MailBodyContentAlert = "<html><head>{0}</head><body>{1}</body></html>";
                String MailBodySection = "{0}{1}{2}";
                String MailStyle = "<style type=\"text/css\">table { color: #505050; font-family: Avenir LT Std; font-size: 11px; text-align: left; }</style>";
                String MailLaunchInfo = String.Format("<p><b>{0}</b></p>" +
                    "<br />Domain      : {1}" +
                    "<br />Launched By : {2}" +
                    "<br />Launched On : {3}" +
                    "<hr>", "Scheduled Expiration Alert", accPwdAlert.TargetDomain, accPwdAlert.UserName, DateTime.Now);
                String MailStatus = "<br /><b>Mail Status</b>{0}<hr>";
                String heading = string.Empty;
                #endregion

                // The loop follows AlertTypes, not the two flags. Any entry other than the Account
                // name is handled as a password alert.
                foreach (String s in accPwdAlert.AlertTypes)
                {
                    if (s == AlertType.Account.ToString())
                    {
                        filter = AvailableFilters.AccountExpiration;
                        heading = "<b>ACCOUNT EXPIRATION</b>";
                    }
                    else
                    {
                        filter = AvailableFilters.PasswordExpiration;
                        heading = "<b>PASSWORD EXPIRATION</b>";
                    }

                    // The same table is reused for each alert type and each run: its rows and
                    // columns are cleared here, since Add throws on a duplicate column name.
                    dt.Rows.Clear();
                    dt.Columns.Clear();
                    dt.Columns.Add("SlNo", typeof(Int32));
                    dt.Columns.Add("OBJECTNAME", typeof(String));
                    dt.Columns.Add("ALIAS", typeof(String));
                    dt.Columns.Add("TYPE", typeof(String));
                    dt.Columns.Add("MAILSENT", typeof(String));
                    dt.Columns.Add("RESULT", typeof(String));

                    // TriggerSet ignores progress; TriggerAll receives each record.
                    GeneralLib.ProgressDelegate pro = new ProgressDelegate(TriggerSet);
                    bool rec = false;
                    // Must come after the filter assignment, because GetPredefineMacroValue builds
                    // its values from the current filter.
                    Object preMacro = GetPredefineMacroValue();
                    cnt = 0;

                    GeneralLib.AddRecordDelegate record = new AddRecordDelegate(TriggerAll);
                    // TriggerAll is called for each matching user and appends to dt, which is
                    // rendered as soon as this call returns.
                    ADReportUtilNew.ExecuteReport(GeneralLib.DesktopControls.ObjectType.User,
                        filter,
                        accPwdAlert.ManagedScope,
                        scope,
                        preMacro,
                        pro,
                        record,
                        ref rec,
                        accPwdAlert.IsNotNeedChildContUsers);

                    var htmlTable = GeneralLib.Export.HTMLUtil.GetHtmlTableStrFromDataTable(dt);

                    // Sections accumulate across alert types: {3} is the heading, {0} the raw
                    // alert type name and {4} the row count. The count includes skipped and
                    // blank-address rows.
                    MailBodyContentAdmin += String.Format("<br /><br />" +
                        "{3}<p>################## {0} ##################</p>" +
                        "{1}" +
                        "<br />Connected Domain Controller : {2}" +
                        "<br />{4}" +
                        "<p>################## END OF {0} ##################</p>", s, htmlTable, connectedDc, heading, String.Format("<b>Total Count is : {0}</b>", dt.Rows.Count));
                }

                // LastRun is stamped before any mail is sent, so a run whose sends fail still
                // counts as run.
                accPwdAlert.LastRun = DateTime.Now;
                MailBodyContentAlert = string.Format(MailBodyContentAlert, MailStyle, MailBodyContentAdmin);
                StreamWriter objWriter = new StreamWriter(filename);
                objWriter.Write(MailBodyContentAlert);
                objWriter.Close();

                MailClient client = null;
                MailServerConfiguration smtp;
                // Without a mail server configuration for the domain, no summary is sent, the
                // summary file stays on disk and MailStatus is not filled in.
                smtp = MailServerConfiguration.Load(accPwdAlert.TargetDomain);
                if (smtp != null)
                {
                    String mailLog = String.Empty;
                    String result;
                    client = new MailClient(smtp.HostName, smtp.Port, smtp.LoginMailId, smtp.LoginPassword, smtp.EnableSSL);
                    client.AddAttachmentFile(filename);
                    // The template has only slot {1}, so the mail body holds AdminMailContent as
                    // link text; the summary tables travel in the attached file.
                    String content = "Thanks,<br> <font color='MediumBlue'><b><i><a href='www.productsite.example'>{1}</a></i></b></font>";
                    content = String.Format(content, MailStyle, accPwdAlert.AdminMailContent, String.Format(MailBodySection, MailLaunchInfo, MailBodyContentAdmin, string.Empty));
                    foreach (String destination in accPwdAlert.TargetMailIds)
                    {
                        client.SendMail(smtp.SenderId, destination, accPwdAlert.AdminMailSubject, content, true, out result);
                        mailLog += String.Format("<br />{0} : {1}", destination, result);
                        // Only this exact text from SendMail counts as success. MailResult is
                        // rewritten for each address, so it ends with the outcome for the last one
                        // in TargetMailIds.
                        if (result != "Mail sent successfully.")
                        {
                            accPwdAlert.MailResult = "Mail could not be sent to one or more recipients.";
                        }
                        else
                        {
                            accPwdAlert.MailResult = result;
                        }
                    }
                    client.ReleaseResources();

                    // Delete errors are ignored, so a leftover file does not stop the log write or
                    // the schedule save.
                    try
                    {
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }
                    }
                    catch { }
                    MailStatus = String.Format(MailStatus, mailLog);
                }

                MailBodySection = String.Format(MailBodySection, MailLaunchInfo, MailBodyContentAdmin, MailStatus);
                MailBodyAdmin = String.Format(MailBodyAdmin, MailHeader, MailStyle, MailBodySection);
                // Log.html is overwritten on each run and holds only the latest one.
                StreamWriter writer = new StreamWriter(Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(accPwdAlert.TargetDomain), String.Format("{0}.html", "Log")), false);
                writer.Write(MailBodyAdmin);
                writer.Close();
                // The next run is fixed at one day after this moment.
                accPwdAlert.NextRun = DateTime.Now.AddDays(1);
                accPwdAlert.Status = ScheduleStatus.InProgress;
                // connectedDc is reused here only as the out slot for SaveSchedule's message.
                ExpireAlertTriggerUtil.SaveSchedule(accPwdAlert, out connectedDc);
            }
        }

        /// <summary>
        /// Called once per report record. Each value is found by the position of its column name
        /// among the keys from GetColumnLoadedDataTableForFilter, so listAttr must follow that key
        /// order. A missing name gives index -1, and the list indexer then throws.
        /// </summary>
        void TriggerAll(List<string> listAttr, int rec)
        {
            macro.Clear();
            String attributes = string.Empty;
            // Incremented before the row is added, so the first user gets SlNo 1.
            cnt++;

            Dictionary<String, String> macro_column_index = ADReportUtilNew.GetColumnLoadedDataTableForFilter(GeneralLib.DesktopControls.ObjectType.User, filter);
            int ou = macro_column_index.Keys.ToList().IndexOf("OU");
            String objectDn = listAttr[ou];
            int sam = macro_column_index.Keys.ToList().IndexOf("sAMAccountName");
            String objectName = listAttr[sam];

            if (filter == CommonLibrary.AvailableFilters.PasswordExpiration)
            {
                int index = macro_column_index.Keys.ToList().IndexOf("DaysUntilPasswordExpiration");
                // Int32.Parse throws on a non-numeric value, which ends the callback before any
                // row is added.
                Int32 days = Int32.Parse(listAttr[index]);
                int pexd = macro_column_index.Keys.ToList().IndexOf("PasswordExpirationDate");
                DateTime sub2 = DateTime.Parse(listAttr[pexd], System.Globalization.CultureInfo.InvariantCulture);

                // The day count is recomputed from the date against now and truncated toward zero.
                // An expiry 3 days 20 hours away gives 3; one 12 hours past gives 0.
                TimeSpan sug = sub2 - DateTime.Now;
                Int32 subday = (int)sug.TotalDays;
                macro.Add("[DaysUntilPasswordExpiration]", subday.ToString());
                macro.Add("[PasswordExpirationDate]", sub2.ToString());
            }
            else
            {
                int anp = macro_column_index.Keys.ToList().IndexOf("AccountExpirationDate");
                DateTime accexpdat = DateTime.Parse(listAttr[anp], System.Globalization.CultureInfo.InvariantCulture);
                // The [AccountExpirationDate] macro holds this whole-day count, not a date: an
                // expiry 10.6 days away yields "10".
                Int32 accday = (int)(accexpdat - DateTime.Now).TotalDays;
                macro.Add("[AccountExpirationDate]", (accday).ToString());
            }

            String link = String.Format("LDAP://{0}", objectDn);

            DirectoryEntry entry;

            // GetScope returns null when building its fallback scope fails at GetConnectedDNS. The
            // entry then binds without a named server or credentials.
            if (scope == null)
            {
                entry = new DirectoryEntry(link);
            }
            else
            {
                entry = new DirectoryEntry(String.Format(@"LDAP://{0}/{1}", scope.ConnectedDC, objectDn), scope.Username, scope.Password);
            }
            try
            {
                // Takes the first value of the first configured mail attribute. A missing
                // attribute, an empty value list or a failed bind leaves attributes empty, which
                // triggerMacroSet records as a blank mail id.
                attributes = entry.Properties[accpwdinfo.MailAttribute[0]][0].ToString();
            }
            catch
            {
            }

            // The account name goes in as targetMailAddress and the DN as target.
            triggerMacroSet(filter, objectName, ADReportUtilNew.GetSearchResultFromDn(objectDn), attributes, objectDn, macro);
        }

        void TriggerSet(string r)
        {
        }

        /// <summary>
        /// Returns { false, now, midnight today plus ExpiredDays } for the current filter; for
        /// example, ExpiredDays 7 on the 10th gives midnight of the 17th as the third value. Any
        /// other filter gives null. The array is passed to ExecuteReport as its predefined macro
        /// value.
        /// </summary>
        Object GetPredefineMacroValue()
        {
            Object value = null;
            if (filter == AvailableFilters.AccountExpiration)
            {
                Boolean isDisabled = false;
                DateTime dt = DateTime.Now;
                DateTime dt1 = DateTime.Now;
                DateTime a = dt1.Date;
                DateTime dt2 = a.AddDays(accpwdinfo.AccAlertInfo.ExpiredDays);
                value = new object[] { isDisabled, dt, dt2 };
            }
            else if (filter == AvailableFilters.PasswordExpiration)
            {
                Boolean flag = false;
                DateTime dt = DateTime.Now;
                DateTime dt1 = DateTime.Now;
                DateTime a = dt1.Date;
                DateTime dt2 = a.AddDays(accpwdinfo.PassAlertInfo.ExpiredDays);
                value = new object[] { flag, dt, dt2 };
            }
            return value;
        }

        /// <summary>
        /// Adds exactly one row per user, with one of three outcomes. With no mail address it
        /// records a red Not Notified; with a name in ExcldeParticularUsers it records Skipped from
        /// alert. Otherwise it sends a personal mail whose subject and content have their macros
        /// resolved against the search result. The filter parameter chooses between the
        /// AccAlertInfo and PassAlertInfo text.
        /// </summary>
        void triggerMacroSet(AvailableFilters filter, String targetMailAddress, SearchResult search, String attributes, String target, Dictionary<String, String> macro)
        {
            String subject = String.Empty;
            String content = String.Empty;
            String resultMsg = String.Empty;
            String mailSent = String.Empty;
            if (!String.IsNullOrEmpty(attributes))
            {
                if (!accpwdinfo.ExcldeParticularUsers.Contains(targetMailAddress))
                {
                    subject = ADActionUtil.ResolveMacro(filter == AvailableFilters.AccountExpiration ? accpwdinfo.AccAlertInfo.MailSubject : accpwdinfo.PassAlertInfo.MailSubject, search, macro);
                    content = ADActionUtil.ResolveMacro(filter == AvailableFilters.AccountExpiration ? accpwdinfo.AccAlertInfo.MailContent : accpwdinfo.PassAlertInfo.MailContent, search, macro);
                    MailServerConfiguration smtp;
                    // The mail configuration is loaded again for every user. If it is missing,
                    // nothing is sent, resultMsg stays empty and the row shows No.
                    smtp = MailServerConfiguration.Load(accpwdinfo.TargetDomain);

                    if (smtp != null)
                    {
                        MailClient client = new MailClient(smtp.HostName, smtp.Port, smtp.LoginMailId, smtp.LoginPassword, smtp.EnableSSL);
                        client.SendMail(smtp.SenderId, attributes, subject, content, true, out resultMsg);
                    }
                    // Only the exact success text counts as Yes; any other SendMail message is
                    // shown in RESULT.
                    mailSent = resultMsg == "Mail sent successfully." ? "<b><font color=green>Yes</font></b>" : "<b><font color=red>No</font></b>";

                    // Values follow the column order set up in ExecuteAlertSchedule.
                    dt.Rows.Add(new object[] { cnt, targetMailAddress, target, filter == AvailableFilters.AccountExpiration ? accpwdinfo.AccAlertInfo.Type : accpwdinfo.PassAlertInfo.Type, mailSent, resultMsg });
                    return;
                }
                else
                {
                    mailSent = "<b><font color=darkblue>Not Notified</font></b>";
                    resultMsg = "Skipped from alert";
                    dt.Rows.Add(new object[] { cnt, targetMailAddress, target, filter == AvailableFilters.AccountExpiration ? accpwdinfo.AccAlertInfo.Type : accpwdinfo.PassAlertInfo.Type, mailSent, resultMsg });
                    return;
                }
            }
            mailSent = "<b><font color=red>Not Notified</font></b>";
            resultMsg = "Mail id is blank";
            dt.Rows.Add(new object[] { cnt, targetMailAddress, target, filter == AvailableFilters.AccountExpiration ? accpwdinfo.AccAlertInfo.Type : accpwdinfo.PassAlertInfo.Type, mailSent, resultMsg });
        }

        /// <summary>
        /// Looks up the configured scope matching ManagedScope, ignoring case. If none matches, it
        /// builds one from the DNS-resolved connection, the local domain name and the schedule's
        /// own credentials, leaving connectedDc empty. An exception there is swallowed: the result
        /// is null if it came from GetConnectedDNS and a partly filled scope otherwise.
        /// </summary>
        static ScopeManagement GetScope(AccPwdAlertInfo o, out string connectedDc)
        {
            ScopeManagement scopeManagement = null;
            connectedDc = string.Empty;
            DomainSettings settings = DomainSettings.Load();
            scopeManagement = settings.Scopes.Find(x => x.Scope.Equals(o.ManagedScope, StringComparison.InvariantCultureIgnoreCase));

            if (scopeManagement == null)
            {
                try
                {
                    String connected = ADUtil.GetConnectedDNS(null);
                    scopeManagement = new GeneralLib.ScopeManagement();
                    scopeManagement.ConnectedDC = connected;
                    scopeManagement.DomainName = CommonLibrary.CurrentSettings.LocalDomainName;
                    scopeManagement.Password = o.Password;
                    scopeManagement.Username = o.UserName;
                    scopeManagement.Scope = o.TargetDomain;
                }
                catch { }
            }
            else
            {
                String domainController;
                // CheckScopeStatus writes connectedDc through its out argument. That value is kept
                // only when the check returns false; a true result resets it to empty.
                connectedDc = Helper.ServiceHelpUtil.CheckScopeStatus(scopeManagement, out connectedDc, out domainController) ? string.Empty : connectedDc;
                // The scope is pointed at the controller the check reports, which TriggerAll then
                // binds to.
                scopeManagement.ConnectedDC = domainController;
            }
            return scopeManagement;
        }
    }
}
