/*
 * Schedules a daily alert for each target domain and keeps its settings in an XML file in a folder
 * for each scope. SetTrigger works out the delay until the set hour and minute, today or else
 * tomorrow. It then registers an ASNTimer under the TargetDomain in the shared triggers
 * dictionary. When a timer fires, OnAlertTimerElapsed works out the next delay, re-arms the same
 * timer and runs the alert through ExpireAlertUtil. StartScheduleAlert reloads the saved schedules
 * at startup, and SaveAndStartAlertSchedule saves a schedule before arming it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.DirectoryServices;
using CommonLibrary;
using GeneralLib;
using GeneralLib.SchedulerUtil;
using GeneralLib.Install;
using System.DirectoryServices.ActiveDirectory;

namespace Helper
{
    public class ExpireAlertTriggerUtil
    {
        /// <summary>
        /// Shared by every SetTrigger call and overwritten on each one; the elapsed handler uses
        /// its own local copy instead, so the starting value of 1000 is never used as an interval.
        /// </summary>
        static double ms = 1000;

        private static string appInstalledDomain = string.Empty;
        /// <summary>
        /// Holds at most one timer per TargetDomain, because SetTrigger disposes and removes any
        /// existing entry before adding a new one.
        /// </summary>
        public static Dictionary<string, ASNTimer> triggers = new Dictionary<string, ASNTimer>();

        /// <summary>
        /// Arms a timer only while the service is running or starting, and returns false otherwise;
        /// an exception anywhere also gives false.
        /// </summary>
        private static bool SetTrigger(AccPwdAlertInfo o)
        {
            bool retVal = false;
            try
            {
                var status = ServiceHelpUtil.GetServiceState();
                if (status == ServiceState.Running || status == ServiceState.StartPending)
                {
                    // The old timer is stopped and removed first; otherwise Dictionary.Add would
                    // throw on the duplicate key and the old timer would keep firing.
                    if (triggers.ContainsKey(o.TargetDomain))
                    {
                        triggers[o.TargetDomain].Close();
                        triggers[o.TargetDomain].Enabled = false;
                        triggers[o.TargetDomain].Dispose();
                        triggers.Remove(o.TargetDomain);
                    }

                    // SendTime[0] is the hour and SendTime[1] the minute; with {9, 30} at 10:00
                    // the 09:30 slot has passed, so the delay runs to 09:30 tomorrow, 84,600,000
                    // ms.
                    var timetostart = DateTime.Today.AddHours(o.SendTime[0]).AddMinutes(o.SendTime[1]);
                    var now = DateTime.Now;

                    if (DateTime.Now >= timetostart)
                    {
                        var tomorrow = timetostart.AddDays(1);
                        ms = (tomorrow - now).TotalMilliseconds;
                    }
                    else
                    {
                        ms = (timetostart - now).TotalMilliseconds;
                    }
                    if (ms > 0)
                    {
                        // System.Timers rejects intervals above int.MaxValue milliseconds (about
                        // 24.8 days), so longer delays are capped at 14 days.
                        if (ms >= int.MaxValue)
                        {
                            ms = TimeSpan.FromDays(14).TotalMilliseconds;
                        }
                        ASNTimer timer = new ASNTimer(ms);
                        timer.Elapsed += new System.Timers.ElapsedEventHandler(OnAlertTimerElapsed);
                        timer.Enabled = true;
                        timer.AutoReset = true;
                        timer.Tag = o;
                        triggers.Add(o.TargetDomain, timer);
                    }
                    // The schedule is saved and true is returned even when no timer was created
                    // because the delay was not positive.
                    SaveSchedule(o, out appInstalledDomain);
                    retVal = true;
                }
                else
                {
                    return false;
                }
            }
            catch { }
            return retVal;
        }

        /// <summary>
        /// The timer is disabled first so it cannot fire again while the next delay is computed,
        /// and it is re-armed before the alert runs, so a slow alert does not push back the next
        /// run; no alert runs when the delay is not positive.
        /// </summary>
        private static void OnAlertTimerElapsed(object o, System.Timers.ElapsedEventArgs x)
        {
            ASNTimer timer = o as ASNTimer;
            AccPwdAlertInfo accPwdInfo = timer.Tag as AccPwdAlertInfo;
            timer.Enabled = false;
            double ms = 0;

            var timetostart = DateTime.Today.AddHours(accPwdInfo.SendTime[0]).AddMinutes(accPwdInfo.SendTime[1]);
            var now = DateTime.Now;

            if (DateTime.Now >= timetostart)
            {
                var tomorrow = timetostart.AddDays(1);
                ms = (tomorrow - now).TotalMilliseconds;
            }
            else
            {
                ms = (timetostart - now).TotalMilliseconds;
            }
            if (ms > 0)
            {
                if (ms >= int.MaxValue)
                {
                    ms = TimeSpan.FromDays(14).TotalMilliseconds;
                }

                // The interval is recomputed on each run rather than left to AutoReset, so the
                // firing time does not drift away from the set hour and minute.
                timer.Interval = ms;
                timer.Enabled = true;

                ExpireAlertUtil obj = new ExpireAlertUtil();
                obj.ExecuteAlertSchedule(accPwdInfo);
            }
            else
            {
                timer.Enabled = false;
            }
            // Saves the schedule again after each firing.
            SaveSchedule(accPwdInfo, out appInstalledDomain);
        }

        /// <summary>
        /// Gets the Timer next Start time
        /// </summary>
        /// <returns></returns>
        public static DateTime GetNextRun(AccPwdAlertInfo accPwdInfo)
        {
            // Uses the same rule as SetTrigger, but returns the moment itself rather than a delay.
            var timetostart = DateTime.Today.AddHours(accPwdInfo.SendTime[0]).AddMinutes(accPwdInfo.SendTime[1]);
            var nextStart = DateTime.Now;

            if (DateTime.Now >= timetostart)
            {
                nextStart = timetostart.AddDays(1);
            }
            else
            {
                nextStart = timetostart;
            }
            return nextStart;
        }

        /// <summary>
        /// Loads the Accout Password schedualed alert Info
        /// </summary>
        public static void StartScheduleAlert()
        {
            try
            {
                // If this step throws, the current scope's schedule is skipped, but the configured
                // scopes below are still loaded.
                CurrentSettings.LocalDomainName = Domain.GetCurrentDomain().Name;

                string file = Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(CurrentSettings._currentScope), string.Format("{0}.xml", ServiceHelpUtil.AlertScheduleName));
                if (File.Exists(file))
                {
                    var xml = XElement.Load(file);
                    AccPwdAlertInfo o = AccPwdAlertInfo.ConvertStringToInstance(xml.ToString());
                    SetTrigger(o);
                }
            }
            catch { }

            // Loading the settings is outside any try, so its exceptions reach the caller; each
            // scope's file has its own try, so one unreadable file does not stop the rest.
            DomainSettings config = DomainSettings.Load();
            foreach (ScopeManagement mgmt in config.Scopes)
            {
                string file1 = Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(mgmt.Scope), string.Format("{0}.xml", ServiceHelpUtil.AlertScheduleName));

                try
                {
                    if (File.Exists(file1))
                    {
                        var xml = XElement.Load(file1);
                        AccPwdAlertInfo o = AccPwdAlertInfo.ConvertStringToInstance(xml.ToString());
                        SetTrigger(o);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns only the save result; whether SetTrigger armed a timer is not reported.
        /// </summary>
        public static bool SaveAndStartAlertSchedule(AccPwdAlertInfo accPwdInfo, out string message)
        {
            bool status = SaveSchedule(accPwdInfo, out message);
            SetTrigger(accPwdInfo);
            return status;
        }

        /// <summary>
        /// Saves the Account Password Schedule Alert to domain folder...
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool SaveSchedule(AccPwdAlertInfo accPWdInfo, out string message)
        {
            bool status = false;
            message = string.Empty;
            try
            {
                // The TargetDomain selects the scope folder, and the file is overwritten with the
                // serialized instance.
                string file = Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(accPWdInfo.TargetDomain), string.Format("{0}.xml", ServiceHelpUtil.AlertScheduleName));
                var WriteXml = XElement.Parse(accPWdInfo.GetXmlStringFromInstance());
                WriteXml.Save(file);
                message = "Alert Schedule save successfully.";
                status = true;
            }
            catch { }
            return status;
        }

        public static string LoadConfiguredAlertSchedule(string scope)
        {
            string retStr = string.Empty;
            // Returns an empty string when the file is absent or cannot be loaded.
            string file = Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(scope), string.Format("{0}.xml", ServiceHelpUtil.AlertScheduleName));

            try
            {
                if (File.Exists(file))
                {
                    var xml = XElement.Load(file);
                    retStr = xml.ToString();
                }
            }
            catch { }
            return retStr;
        }
    }
}
