/*
 * Keeps one timer per scope that runs scheduled expiration reports through ExpireReportUtil, and
 * stores each schedule as an XML file in the scope's report folder. ExecuteReportTrigger replaces
 * any existing timer for a schedule's TargetScope. The new timer fires at the time from
 * GetNextRun, or at the start date's run time if that date is still ahead. When a timer fires, its
 * handler re-arms it for the following run, runs the reports and saves the schedule.
 * StartScheduleReport arms timers for saved schedules, and SaveAndStartReportSchedule saves a
 * schedule and then arms it.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.IO;
using CommonLibrary;
using GeneralLib;
using GeneralLib.SchedulerUtil;
using System.Xml.Linq;
using GeneralLib.Install;

namespace Helper
{
    public class ExpireReportTriggerUtil
    {
        private static double interval = 1L * 1000.0;
        private static string errorMessage = string.Empty;

        /// <summary>
        /// Keyed by TargetScope; being static, it is shared by every caller.
        /// </summary>
        public static Dictionary<string, GeneralLib.SchedulerUtil.ASNTimer> triggers = new Dictionary<string, GeneralLib.SchedulerUtil.ASNTimer>();
        
        static bool ExecuteReportTrigger(ADATSchedule o)
        {
            bool retVal = false;
            try
            {
                ServiceState s = ServiceHelpUtil.GetServiceState();
                // Timers are armed only while the service is Started or Journal; otherwise nothing
                // is saved and false is returned.
                if (s == ServiceState.Started || s == ServiceState.Journal)
                {
                    // The old timer is stopped and removed first, so the Add below never meets a
                    // duplicate key.
                    if (triggers.ContainsKey(o.TargetScope))
                    {
                        triggers[o.TargetScope].Close();
                        triggers[o.TargetScope].Enabled = false;
                        triggers[o.TargetScope].Dispose();
                        triggers.Remove(o.TargetScope);
                    }
                    DateTime init = o.StartDate.Date;
                    if (DateTime.Today >= o.StartDate.Date)
                    {
                        DateTime finalrun = GetNextRun(o);
                        interval = (finalrun - DateTime.Now).TotalMilliseconds;
                    }
                    else
                    {
                        // With the start date still ahead, the first firing is that date plus
                        // RunTime hours and minutes; a start on the 20th with RunTime {9, 30}
                        // fires at 09:30 on the 20th.
                        var final_date = init.AddHours(o.RunTime[0]).AddMinutes(o.RunTime[1]);
                        interval = (final_date - DateTime.Now).TotalMilliseconds;
                    }
                    // A non-positive delay arms nothing, but the schedule is still saved and true
                    // is returned.
                    if (interval > 0)
                    {
                        // A timer waits at most Int32.MaxValue milliseconds (about 24.8 days); a
                        // longer wait is capped at 14 days, as in the handler.
                        if (interval >= Int32.MaxValue)
                        {
                            interval = (new TimeSpan(14, 0, 0, 0)).TotalMilliseconds;
                        }
                        var timer = new GeneralLib.SchedulerUtil.ASNTimer(interval);
                        timer.Elapsed += new ElapsedEventHandler(TimerElapsedEventHandler);
                        timer.Enabled = true;
                        // AutoReset would repeat the same interval, but the handler disables and
                        // re-times the timer on each firing.
                        timer.AutoReset = true;
                        timer.Tag = o;
                        triggers.Add(o.TargetScope, timer);
                    }
                    SaveSchedule(o, out errorMessage);
                    retVal = true;
                }
                else
                {
                    return false;
                }
            }
            catch { }
            // retVal is still false if an exception was swallowed above.
            return retVal;
        }

        static void TimerElapsedEventHandler(object s, ElapsedEventArgs x)
        {
            GeneralLib.SchedulerUtil.ASNTimer t = s as GeneralLib.SchedulerUtil.ASNTimer;

            ADATSchedule o = t.Tag as ADATSchedule;
            // The timer is stopped while the next delay is computed. It is enabled again before
            // the reports run, so a long report does not hold up re-arming.
            t.Enabled = false;
            // A wait of the 14-day cap below ends before the reports are due: it only re-arms.
            bool due = t.Interval != (new TimeSpan(14, 0, 0, 0)).TotalMilliseconds;
            double m_interval = 0;
            DateTime init = o.StartDate;

            if (DateTime.Today >= o.StartDate.Date)
            {
                DateTime finalrun = GetNextRun(o);
                var sub = (finalrun - DateTime.Now);
                m_interval = sub.TotalMilliseconds;
            }
            else
            {
                var final_date = init.AddHours(o.RunTime[0]).AddMinutes(o.RunTime[1]);
                var sub = (final_date - DateTime.Now);
                m_interval = sub.TotalMilliseconds;
            }
            // GetNextRun returns a time after now, so a positive delay is the usual case;
            // otherwise the timer stays off and no report runs.
            if (m_interval > 0)
            {
                // Delays of Int32.MaxValue milliseconds (about 24.8 days) or more are capped at 14
                // days; the handler then recomputes from the schedule, so long gaps are covered in
                // steps, and the reports run only once they are due.
                if (m_interval >= Int32.MaxValue)
                {
                    m_interval = (new TimeSpan(14, 0, 0, 0)).TotalMilliseconds;
                }
                t.Interval = m_interval;
                t.Enabled = true;
                ExpireReportUtil expire = new ExpireReportUtil();
                if (due)
                    expire.ExecuteScheduleReports(o);
            }
            else
            {
                t.Enabled = false;
            }

            // The schedule is saved on every firing, including one that only re-arms after the
            // cap.
            SaveSchedule(o, out errorMessage);
        }

        /// <summary>
        /// Starts from StartDate plus RunTime hours and minutes and, while that is not after now,
        /// steps the date forward by RecurDays at the same time of day. For example, with StartDate
        /// the 1st, RunTime {9, 30}, RecurDays 7 and now the 10th at noon, the candidates are 1st
        /// 09:30, 8th 09:30 and 15th 09:30, and the last is returned. RecurDays must be positive,
        /// or a past first candidate repeats forever.
        /// </summary>
        public static DateTime GetNextRun(ADATSchedule adatSchedule)
        {
            DateTime jino = adatSchedule.StartDate;
            DateTime kino = DateTime.Now;
            kino = jino;
            kino = kino.AddHours(adatSchedule.RunTime[0]);
            kino = kino.AddMinutes(adatSchedule.RunTime[1]);
            while (kino.Date < DateTime.Now.Date || kino <= DateTime.Now)
            {
                // Later candidates use only the date part, so a time stored in StartDate affects
                // only the first candidate.
                DateTime init = jino.Date;
                DateTime incremental = init.AddDays(adatSchedule.RecurDays);
                DateTime set_TimeOfDay = incremental.AddHours(adatSchedule.RunTime[0]);
                kino = set_TimeOfDay.AddMinutes(adatSchedule.RunTime[1]);
                jino = kino;
            }
            if (kino.Date == DateTime.Now.Date)
            {
                jino = kino;
            }
            return kino;
        }

        bool RepopulateSchedules(ADATSchedule o)
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// Loads the schedule for the current scope first, then one per configured scope; a bad file
        /// is passed over, so the other scopes are still armed.
        /// </summary>
        public static void StartScheduleReport()
        {
            try
            {
                // Domain.GetCurrentDomain throws when the domain cannot be reached; the catch then
                // skips only the current-scope schedule.
                CommonLibrary.CurrentSettings.LocalDomainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
                string reportScheduleFile = Path.Combine(ServiceHelpUtil.GetScheduleReportFolder(CommonLibrary.CurrentSettings._currentScope), String.Format("{0}.xml", ServiceHelpUtil.ReportScheduleName));
                if (File.Exists(reportScheduleFile))
                {
                    XElement root = XElement.Load(reportScheduleFile);
                    ADATSchedule o = ADATSchedule.GetInstanceFromXmlStr(root.ToString());
                    ExecuteReportTrigger(o);
                }
            }
            catch { }
            // DomainSettings.Load is outside any try, so its failure propagates, while each
            // scope's own load errors are swallowed. A scope read twice ends with one timer,
            // because ExecuteReportTrigger replaces by key.
            DomainSettings domainSettings = DomainSettings.Load();
            foreach (ScopeManagement scope in domainSettings.Scopes)
            {
                String reportScheduleFile = Path.Combine(ServiceHelpUtil.GetScheduleReportFolder(scope.Scope), String.Format("{0}.xml", ServiceHelpUtil.ReportScheduleName));
                try
                {
                    if (File.Exists(reportScheduleFile))
                    {
                        XElement root = XElement.Load(reportScheduleFile);
                        ADATSchedule o = ADATSchedule.GetInstanceFromXmlStr(root.ToString());
                        ExecuteReportTrigger(o);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Arms the schedule even if saving fails and returns only the save result.
        /// ExecuteReportTrigger saves it once more.
        /// </summary>
        public static bool SaveAndStartReportSchedule(ADATSchedule adatSchedule, out string message)
        {
            bool result = SaveSchedule(adatSchedule, out message);
            ExecuteReportTrigger(adatSchedule);
            return result;
        }

        /// <summary>
        /// Writes to the TargetScope's folder, replacing any earlier file. Any exception, including
        /// one from reading Info[0], returns false with an empty message.
        /// </summary>
        public static bool SaveSchedule(ADATSchedule adatSchedule, out string message)
        {
            bool result = false;
            message = string.Empty;
            try
            {
                ADATScheduleInfo scheduleInfo = adatSchedule.Info[0];
                String filePath = Path.Combine(ServiceHelpUtil.GetScheduleReportFolder(adatSchedule.TargetScope), String.Format("{0}.xml", ServiceHelpUtil.ReportScheduleName));
                XElement element = XElement.Parse(adatSchedule.GetXmlStringFromInstance());
                element.Save(filePath);
                message = "Report schedule is saved successfully.";
                result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Returns the saved XML text, or an empty string if the file is missing or cannot be
        /// loaded.
        /// </summary>
        public static string LoadConfiguredReportSchedule(string domain)
        {
            string result = string.Empty;
            string filePath = Path.Combine(ServiceHelpUtil.GetScheduleReportFolder(domain), String.Format("{0}.xml", ServiceHelpUtil.ReportScheduleName));
            try
            {
                if (File.Exists(filePath))
                {
                    XElement element = XElement.Load(filePath);
                    result = element.ToString();
                }
            }
            catch { }
            return result;
        }
    }
}
