using System;
using System.DirectoryServices;
using System.IO;
using System.ServiceProcess;
using ADAccountTracker.Core;
using CommonLibrary;
using GeneralLib;
using GeneralLib.Install;

namespace Helper
{
    /// <summary>The monitoring service's state, the folders and file names of the schedules, and scope checks.</summary>
    public static class ServiceHelpUtil
    {
        public const string AlertScheduleName = "AlertSchedule";
        public const string CleanUpScheduleName = "CleanUpSchedule";
        public const string ReportScheduleName = "ReportSchedule";

        /// <summary>The state of the monitoring service as the service manager reports it; Uninstalled when it does not know the service.</summary>
        public static ServiceState GetServiceState()
        {
            string status;
            return new ServiceService(Config.AccountTrackingMonitor.ServiceName).GetStatus(out status);
        }

        public static string GetScheduleAlertFolder(string scope)
        {
            return ScheduleFolder("Alert", scope);
        }

        public static string GetScheduleCleanUpFolder(string scope)
        {
            return ScheduleFolder("CleanUp", scope);
        }

        public static string GetScheduleReportFolder(string scope)
        {
            return ScheduleFolder("Report", scope);
        }

        private static string ScheduleFolder(string kind, string scope)
        {
            string folder = Path.Combine(CommonVariables.DataFolder, "Schedules", kind, CommonVariables.ScopeFileName(scope));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Binds the scope with its credentials, at its controller or else at its domain: true when
        /// that works, with the first controller of the domain that answers (or the one bound) in
        /// connectedDC; false with the reason in message otherwise.
        /// </summary>
        public static bool CheckScopeStatus(ScopeManagement scope, out string message, out string connectedDC)
        {
            connectedDC = string.Empty;
            string server = string.IsNullOrEmpty(scope.ConnectedDC) ? scope.DomainName : scope.ConnectedDC;
            try
            {
                using (var entry = new DirectoryEntry(string.Format("LDAP://{0}/{1}", server, scope.Scope), scope.Username, scope.Password))
                {
                    var bound = entry.NativeObject;
                }
                // The controllers are looked for in the whole domain, which holds them whatever the scope.
                var probe = new ScopeManagement { DomainName = scope.DomainName, Scope = GeneralLib.ADUtil.LDAPUtil.ParseDomainDnFromDN(scope.Scope), ConnectedDC = server, Username = scope.Username, Password = scope.Password };
                connectedDC = ADUtil.GetConnectedDNS(probe);
                if (string.IsNullOrEmpty(connectedDC)) connectedDC = server;
                message = "Connected to " + connectedDC;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>The argument a scheduled report runs with: its inputs as a number of days, when they are one.</summary>
        public static object GetReportArg(ADATScheduleInfo info)
        {
            int days;
            return int.TryParse(info.InputsDisplayStr, out days) ? (object)days : false;
        }
    }
}
