/*
 * Runs a scheduled set of user expiration reports and mails the results. For each schedule entry
 * it rebuilds the shared exportedRecords table, lets ADReportUtilNew.ExecuteReport fill it through
 * the AddRecordtoDataTable callback, exports it to a file in a temporary folder, and appends an
 * HTML summary for that entry. After the loop it mails the files, zipped when compression is on,
 * to every admin address. It then writes the assembled HTML as a log file and saves the schedule
 * with its next run time. The fields exportedRecords, resultcode and stopexecution are shared
 * between the main method and the record callback, so the license check must run before any report
 * executes.
 */
using GeneralLib.DesktopControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Configuration;
using BELLARIAExportLib;
using System.DirectoryServices;
using System.Linq;
using System.IO;
using CommonLibrary;

namespace Helper
{
    public class ExpireReportUtil
    {
        /// <summary>
        /// Holds the rows of one schedule entry at a time: its columns are added at the start of
        /// each entry and cleared with the rows at the end, and it is handed to the exporter as its
        /// data source.
        /// </summary>
        private DataTable exportedRecords;
        /// <summary>
        /// Set once per run by the license check and read by AddRecordtoDataTable for every added
        /// row.
        /// </summary>
        private LicStatus resultcode;
        /// <summary>
        /// Passed by ref into ExecuteReport, reset to false per entry, and set by the record
        /// callback.
        /// </summary>
        private bool stopexecution;
        public ExpireReportUtil()
        {
            exportedRecords = new DataTable();
        }

        //Execute Schedule Report
        public void ExecuteScheduleReports(ADATSchedule adatSchedule)
        {
            // Only the first entry's scope is used in the header and for resolving the scope
            // connection, even though later entries carry their own scopes.
            ADATScheduleInfo scduleInfo = adatSchedule.Info[0];
            string result = string.Empty;
            string procMessage = string.Empty;

            GeneralLib.ScopeManagement scopemgt = GetScopeManagement(adatSchedule, out procMessage);

            //Validate license is valid or not  
            resultcode = LicenseUtil.IsValidTrialorLicensedVersion(scopemgt == null ? string.Empty : scopemgt.DomainName, out result);
            // Any status other than these three means no report is executed, and each entry is
            // listed with the license message in result instead.
            bool isvalidLic = resultcode == LicStatus.Trial || resultcode == LicStatus.Licensed || resultcode == LicStatus.PreLicensed;


            List<string> exportReportFiles = new List<string>();//files to send via mail.  
            // Temporary home for exported files; it is removed only after mail has been sent.
            string targetFolder = Path.Combine(ServiceHelpUtil.GetScheduleReportFolder(adatSchedule.TargetScope), "TempSchedReportFolder");

            if (!Directory.Exists(targetFolder)) { Directory.CreateDirectory(targetFolder); }

            // The banner, the table and the footer; the table holds the header, the body and the mail status.
            string emailHearderFormat = "<Font Face='Calibri' size='3'>{0}{1}{2}</Font>";
            string emailcontainingformat = "<table style='font-family:Calibri; font-size:Small;padding:5px;text-align:center;' cellpadding='5' >{0}{1}{2}</table>";

            string headerFormat = string.Format("\n\n{0}<br/>{1} User Account Expiration Report<br/>performed by {2} at {3}<p/>", "Schedule Report", scduleInfo.Scope, adatSchedule.UserName, DateTime.Now);


            // The {0} slot is filled after the loop with all entry summaries, while the
            // compression state is fixed here.
            string bodyformat = "Hi,<br/>Attached Expiration Report(s) has been generated as per configured schedule.<br/>{0}<br/>" +
                                string.Format("These reports were exported by the compression feature {0}", adatSchedule.EnableCompress ? "<Font Color='Green'>Enabled</Font>" : "<Font Color='Red'>Disabled</Font>");

            string ADAuditReportDetails = string.Empty;

            //Get All - Schedule report column values.             
            foreach (ADATScheduleInfo scheduleInfo in adatSchedule.Info)
            {
                // Reset so a flag raised while the previous entry ran does not mark this entry.
                stopexecution = false;
                var reportfilter = scheduleInfo.FilterType;//search filter selected by the user to be saved as schedule

                var argumentvals = ServiceHelpUtil.GetReportArg(scheduleInfo);


                // Column names come from the keys for this filter; rows are later added
                // positionally, so value lists must follow this order.
                foreach (var columnIds in ADReportUtilNew.GetColumnLoadedDataTableForFilter(ObjectType.User, scheduleInfo.FilterType))
                {
                    exportedRecords.Columns.Add(columnIds.Key);
                }

                if (argumentvals != null)
                {
                    // For the group members filter the argument is either an int or an object
                    // array whose second element is a list of group names, each of which becomes
                    // an extra column.
                    if (scheduleInfo.FilterType == AvailableFilters.GroupMembers && !(argumentvals is int))
                    {
                        object[] groups = (object[])argumentvals;
                        if (groups.Length > 1)
                        {
                            List<string> selectedgrps = groups[1] as List<string>;
                            foreach (string selectedgrp in selectedgrps)
                            {
                                exportedRecords.Columns.Add(selectedgrp);
                            }
                        }
                    }
                }

                var dbOperation = ObjectType.User;

                // Settings are loaded per entry by its scope, and their ExportParameter is then
                // filled in for this entry.
                MailContentSettings mailContentSettings = MailContentSettings.Load(false, scheduleInfo.Scope);
                ExportParameter exportParameter = mailContentSettings.ExportParameter;

                exportParameter.FileType = scheduleInfo.FileFormat;
                exportParameter.ReportScope = scheduleInfo.Scope;
                exportParameter.tableDataSource = exportedRecords;
                exportParameter.Description = CommonLibrary.CurrentSettings.GetReportDescription(reportfilter, dbOperation, argumentvals);

                // Both delegates are bound to this instance, so rows land in exportedRecords and
                // can raise stopexecution.
                GeneralLib.AddRecordDelegate AddRecord = AddRecordtoDataTable;
                GeneralLib.ProgressDelegate ProgressUpdate = ShowProgress;

                string isCSVImport = "Successful";
                // Records whether the detailed summary was appended; if not, the shorter block
                // after the try adds the status text instead.
                bool listed = false;
                try
                {
                    if (isvalidLic)
                    {
                        ADReportUtilNew.ExecuteReport(dbOperation, scheduleInfo.FilterType, scheduleInfo.Scope,
                            scopemgt, argumentvals, ProgressUpdate, AddRecord, ref stopexecution, false);
                        // In trial mode the callback sets this flag on every added row, so any
                        // trial run that yields rows is reported as partial.
                        if (stopexecution)
                        {
                            isCSVImport = "Partially successful (Export records have exceeded 65,536)";
                        }


                        string targetexportFile = Path.Combine(targetFolder, string.Format(@"{0} Report of {1} filter as on {2}.{3}", dbOperation, reportfilter, DateTime.Now.ToString("dd-MMM-yyyy_hh-mm-ss_ttt"), scheduleInfo.FileFormat));
                        exportParameter.FileName = targetexportFile;

                        string exportMessage;
                        ExportLib exportutil = new ExportLib(exportParameter);
                        exportutil.Export(out exportMessage);  //write records to file


                        // A file is attached only if it exists on disk; otherwise the summary
                        // shows an empty file name.
                        if (File.Exists(targetexportFile)) { exportReportFiles.Add(targetexportFile); }
                        else { targetexportFile = string.Empty; }

                        // Placeholders {0}-{7} follow the argument order: tab name, object type,
                        // scope, inputs, status, row count, and then format plus file name.
                        ADAuditReportDetails += string.Format("{0}<br/>{1}<br/>{2}<br/>{3}<br/>Total number of users: {5}<br/><b>Expiration Report File attached to this email in {6} format: {7} </b><br/>{4}<br/><br/>", CurrentSettings.AvailableTabPages[scheduleInfo.FilterType], CurrentSettings.GetObjectTypesWithDisplayNames[dbOperation], scheduleInfo.Scope, scheduleInfo.InputsDisplayStr, isCSVImport, exportedRecords.Rows.Count, scheduleInfo.FileFormat, string.IsNullOrEmpty(targetexportFile) ? string.Empty : Path.GetFileName(targetexportFile));
                        listed = true;
                    }
                    else { isCSVImport = result; }
                }
                catch (Exception e)
                {
                    // The exception text becomes the entry's status, and listed stays false so the
                    // short block reports it.
                    isCSVImport = string.Format("Schedule failed. Because {0}.", e.Message);
                }
                // An entry that was not exported is listed with the reason.
                if (!listed)
                    ADAuditReportDetails += string.Format("{0}<br/>{1}<br/>{2}<br/>{3}<br/><b>{4}</b><br/><br/>", CurrentSettings.AvailableTabPages[scheduleInfo.FilterType], CurrentSettings.GetObjectTypesWithDisplayNames[dbOperation], scheduleInfo.Scope, scheduleInfo.InputsDisplayStr, isCSVImport);

                // Clearing both rows and columns lets the next entry build columns for its own
                // filter.
                exportedRecords.Rows.Clear();
                exportedRecords.Columns.Clear();

            }



            bodyformat = string.Format(bodyformat, ADAuditReportDetails);

            string emailMsg = "<p/>Mail Status:{0}";
            string footer = "<p/>Regards<br/>ADAudit Plus";
            // LastRun is updated whether or not anything was exported or mailed.
            adatSchedule.LastRun = DateTime.Now;

            // Mail goes out only when at least one file exists and mail settings load; otherwise
            // the temp folder stays and the status slot is never filled.
            if (exportReportFiles.Count > 0)
            {
                GeneralLib.MailServerConfiguration mailsettings = GeneralLib.MailServerConfiguration.Load(adatSchedule.TargetScope);
                if (mailsettings != null)
                {
                    string compressfilename = string.Empty;
                    if (adatSchedule.EnableCompress)
                    {
                        // The zip is created inside the temp folder, so deleting the folder
                        // removes it as well.
                        compressfilename = Path.Combine(targetFolder, string.Format(@"Compress{0}.zip", DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss_ttt")));
                        GeneralLib.FileUtil.CompressUtil.CreateZip(compressfilename, exportReportFiles.ToArray(), out procMessage);
                    }

                    GeneralLib.MailUtil.MailClient mailsender = new GeneralLib.MailUtil.MailClient(mailsettings.HostName, mailsettings.Port, mailsettings.LoginMailId, mailsettings.LoginPassword, mailsettings.EnableSSL);

                    if (string.IsNullOrEmpty(compressfilename)) { mailsender.AddAttachmentFiles(exportReportFiles); }
                    else { mailsender.AddAttachmentFile(compressfilename); }

                    string sentmailresult = string.Empty;

                    // The mailed body passes an empty string for the status slot; delivery results
                    // appear only in the log file.
                    string emailcontent = string.Format("{0}<br/>{1}<br/>{2}", adatSchedule.MailContent, string.Format(emailcontainingformat, headerFormat, bodyformat, string.Empty), footer);

                    foreach (string adminemail in adatSchedule.AdminEmailIds)
                    {
                        mailsender.SendMail(mailsettings.SenderId, adminemail, adatSchedule.MailSubject, emailcontent, true, out procMessage);
                        // MailResult is overwritten for each recipient, so it ends up as the
                        // outcome of the last address.
                        if (procMessage != "Successful")
                        {
                            adatSchedule.MailResult = "Failed";
                        }
                        else
                        {
                            adatSchedule.MailResult = procMessage;
                        }

                        sentmailresult += string.Format("<p />Email Record: Mail delivery to {0} has {1}.", adminemail, procMessage);
                    }
                    mailsender.ReleaseResources();


                    //Delete temp folder created
                    try
                    {
                        // Any failure while deleting the folder is ignored, so the log and
                        // schedule save still happen.
                        if (Directory.Exists(targetFolder))
                        { Directory.Delete(targetFolder, true); }
                    }
                    catch { }

                    emailMsg = string.Format(emailMsg, sentmailresult);
                }
            }

            // The log copy fills the status slot with the per-recipient delivery records.
            emailcontainingformat = string.Format(emailcontainingformat, headerFormat, bodyformat, emailMsg);

            emailHearderFormat = string.Format(emailHearderFormat, string.Format("<div style='background-color:#002060; color:white; width: 100%; font-size: 35px; font-weight:bold; text-align: center;'>ADAudit Plus - ADReports Scheduler - {0}'s Report @ {1}</div>", adatSchedule.TargetScope, CommonVariables.ApplicationName), emailcontainingformat, footer);

            //Create log file
            StreamWriter streamWriter = new StreamWriter(Path.Combine(ServiceHelpUtil.GetScheduleReportFolder(adatSchedule.TargetScope), string.Format("{0}.html", DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss_ttt"))), false);
            // The log is named by the current time to the second and opened with append false, so
            // a second run within that second overwrites it.
            streamWriter.Write(emailHearderFormat);
            streamWriter.Close();

            // Computing the next run and setting Active before saving takes the schedule out of
            // its running state.
            adatSchedule.NextRun = ExpireReportTriggerUtil.GetNextRun(adatSchedule);
            adatSchedule.Status = GeneralLib.SchedulerUtil.ScheduleStatus.Active;//get out of running state.
            ExpireReportTriggerUtil.SaveSchedule(adatSchedule, out procMessage);
        }

        /// <summary>
        /// Progress messages from ExecuteReport are discarded.
        /// </summary>
        private void ShowProgress(string para) { }

        private void AddRecordtoDataTable(List<string> vals, int rowIndex)
        {
            // Values are placed positionally into the current columns; a list longer than the
            // column count makes DataRowCollection.Add throw ArgumentException.
            exportedRecords.Rows.Add(vals.ToArray());
            // Evaluated per row: the flag becomes true for every row in trial mode and false
            // otherwise.
            stopexecution = resultcode == LicStatus.Trial;
        }

        /// <summary>
        /// Finds the configured scope matching the first entry's scope, ignoring case. If none
        /// matches, it builds one from the connected DNS, the local domain and the schedule's
        /// credentials; if that lookup throws, the method returns null. For a configured scope it
        /// checks its status and replaces ConnectedDC with the domain that check reports.
        /// </summary>
        private static GeneralLib.ScopeManagement GetScopeManagement(ADATSchedule adatSchedule, out string result)
        {
            GeneralLib.ScopeManagement scopemgt = null;
            result = string.Empty;
            GeneralLib.DomainSettings domainsettings = GeneralLib.DomainSettings.Load();
            ADATScheduleInfo scduleInfo = adatSchedule.Info[0];
            scopemgt = domainsettings.Scopes.Find(x => x.Scope.Equals(scduleInfo.Scope, StringComparison.InvariantCultureIgnoreCase));
            if (scopemgt == null)
            {
                try
                {
                    string connectedDC = ADUtil.GetConnectedDNS(null);
                    scopemgt = new GeneralLib.ScopeManagement();
                    scopemgt.ConnectedDC = connectedDC;
                    scopemgt.DomainName = CommonLibrary.CurrentSettings.LocalDomainName;
                    scopemgt.Password = adatSchedule.Password;
                    scopemgt.Username = adatSchedule.UserName;
                    scopemgt.Scope = adatSchedule.TargetScope;
                }
                catch { }
            }
            else
            {
                string conDomain;
                // result is empty when the check passes and otherwise keeps the message the check
                // wrote.
                result = ServiceHelpUtil.CheckScopeStatus(scopemgt, out result, out conDomain) ? string.Empty : result;
                scopemgt.ConnectedDC = conDomain;
            }
            return scopemgt;
        }
    }
}
