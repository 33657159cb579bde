using System;
using System.Collections.Generic;
using ActiveDirectoryCore.ActiveDirectoryCore;
using CommonLibrary;
using Helper;

namespace GeneralLib.DataManager
{
    /// <summary>Hands the report schedule window's schedule to the report trigger, and runs its modules.</summary>
    public class ReportScheduleBridge
    {
        private readonly string scope;
        private readonly Func<bool> verifyRecipients;

        public ReportScheduleBridge(string scope, Func<bool> verifyRecipients)
        {
            this.scope = scope;
            this.verifyRecipients = verifyRecipients;
        }

        /// <summary>The recipients' module checks the credentials the reports run with.</summary>
        public bool ExecuteModule(EPolicy policy)
        {
            return policy == EPolicy.Recipients && verifyRecipients();
        }

        /// <summary>
        /// Saves the schedule for the scope and arms it: it runs daily at its scheduled time from its start, with
        /// the report of the accounts it asks for.
        /// </summary>
        public bool SetADATSchedule(ADATSchedule schedule)
        {
            schedule.TargetScope = scope;
            schedule.StartDate = schedule.StartTime.Date;
            schedule.RunTime = new[] { schedule.ScheduledTime.Hour, schedule.ScheduledTime.Minute };
            schedule.RecurDays = 1;
            schedule.Info = new List<ADATScheduleInfo> { new ADATScheduleInfo { Scope = scope, FilterType = schedule.m_bInactiveAccountExReq ? AvailableFilters.Inactive_Account : AvailableFilters.All, FileFormat = BELLARIAExportLib.FileFormat.HTML } };
            string message;
            return ExpireReportTriggerUtil.SaveAndStartReportSchedule(schedule, out message);
        }
    }
}
