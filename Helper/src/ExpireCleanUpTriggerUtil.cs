using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GeneralLib;
using GeneralLib.SchedulerUtil;
using GeneralLib.Install;
using System.Timers;
using CommonLibrary;
using System.Xml.Linq;

namespace Helper
{
    /// <summary>
    /// Keeps one timer per target domain in a static dictionary, so each domain has at most one
    /// pending clean-up; rescheduling a domain replaces its timer.
    /// </summary>
    public class ExpireCleanUpTriggerUtil
    {
        #region fields

        private static double timerInterval = 1000;
        private static string strMessage = String.Empty;
        public static Dictionary<string, ASNTimer> triggers = new Dictionary<string, ASNTimer>();

        #endregion
        #region initialize
        public ExpireCleanUpTriggerUtil()
        {
        }
        #endregion
        #region Timer Operation

        /// <summary>
        /// Start schedule according to the schedule info object 
        /// </summary>
        /// <param name="o">ScheduleCleanUpInfo object</param>
        /// <returns>Successful or not</returns>
        private static bool StartTimerHelper(ScheduleCleanUpInfo o)
        {
            bool blnSucceeded = false;
            try
            {
                // Reset so a failure before the interval is computed leaves no stale value from an
                // earlier call.
                timerInterval = 0;
                ServiceState state = ServiceHelpUtil.GetServiceState();
                // Timers are only created while the service is running or paused; in any other
                // state nothing is saved and false is returned.
                if (state == ServiceState.Running || state == ServiceState.Paused)
                {
                    //Turn off current timer if it is currently used
                    if (triggers.ContainsKey(o.TargetDomain))
                    {
                        // The old timer is stopped and removed before the new one is added;
                        // without this, Add on the same domain key would throw and two timers
                        // could fire.
                        triggers[o.TargetDomain].Close();
                        triggers[o.TargetDomain].Enabled = false;
                        triggers[o.TargetDomain].Dispose();
                        triggers.Remove(o.TargetDomain);
                    }


                    DateTime dtStartDate = o.StartDate.Date;

                    // Once the start date has arrived, the next run comes from the recurrence.
                    // Before that, the first run is the start date plus the configured hour and
                    // minute.
                    if (DateTime.Today >= o.StartDate.Date)
                    {
                        DateTime dtTriggerDateTime = GetNextRun(o);
                        timerInterval = (dtTriggerDateTime - DateTime.Now).TotalMilliseconds;
                    }
                    else
                    {
                        //Calculate the interval to wait before running (in milliseconds)
                        DateTime dtTriggerDateTime = dtStartDate.AddHours(o.RunTime[0]).AddMinutes(o.RunTime[1]);
                        timerInterval = (dtTriggerDateTime - DateTime.Now).TotalMilliseconds;
                    }

                    // A zero or negative interval starts no timer, but the schedule is still
                    // saved.
                    if (timerInterval > 0)
                    {
                        //The interval can't not exceed int.Max (timerInterval will be 0 is this is the case)
                        if (timerInterval >= int.MaxValue)
                        {
                            // A timer interval must fit in an int of milliseconds, about 24.8
                            // days. Longer waits are capped at 14 days, and the handler then works
                            // out the remaining time again without running the clean-up early.
                            timerInterval = new TimeSpan(14, 0, 0, 0).TotalMilliseconds;
                        }

                        ASNTimer timer = new ASNTimer(timerInterval);

                        //Trigger event: scheduled clean up
                        timer.Elapsed += new ElapsedEventHandler(TriggerStart);

                        timer.Enabled = true;
                        // AutoReset stays on, and each elapsed event sets the next Interval
                        // itself.
                        timer.AutoReset = true;

                        // The handler reads the schedule back from Tag, so it must be set before
                        // the first elapse.
                        timer.Tag = o;

                        triggers.Add(o.TargetDomain, timer);
                    }
                    SaveSchedule(o, out strMessage);
                    blnSucceeded = true;
                }
            }
            catch
            {
                //NO-OP
            }
            // Any exception is swallowed and reported only as false.
            return blnSucceeded;
        }


        /// <summary>
        /// The event handler for Timer interval to run the scheduled clean up
        /// </summary>
        /// <param name="o">The ASNTimer</param>
        private static void TriggerStart(object o, ElapsedEventArgs x)
        {
            #region fetch deleting parameters
            //Parse the ScheduleCleanUpInfo
            ASNTimer timer = o as ASNTimer;
            // Relies on the sender being an ASNTimer whose Tag was set by StartTimerHelper;
            // anything else causes a null dereference here.
            ScheduleCleanUpInfo info = timer.Tag as ScheduleCleanUpInfo;
            
            //Disable the timer temporally while the next interval is calculated
            timer.Enabled = false;
            // A wait of the 14-day cap below ends before the clean-up is due: it only re-arms.
            bool due = timer.Interval != new TimeSpan(14, 0, 0, 0).TotalMilliseconds;
            double dblTimerInterval = 0; 
            
            DateTime dtStartDate = info.StartDate;

            if (DateTime.Today >= info.StartDate.Date)
            {
                DateTime dtTriggerDateTime = GetNextRun(info);
                dblTimerInterval = (dtTriggerDateTime - DateTime.Now).TotalMilliseconds;
            }
            else
            {
                //Calculate the interval to wait before running (in milliseconds)
                DateTime dtTriggerDateTime = dtStartDate.AddHours(info.RunTime[0]).AddMinutes(info.RunTime[1]);
                dblTimerInterval = (dtTriggerDateTime - DateTime.Now).TotalMilliseconds;
            }
            #endregion
            
            #region Setup time interval to run next
            // The interval is recomputed before the clean-up runs, so a slow clean-up does not
            // shift the next trigger time.
            if (dblTimerInterval > 0)
            {
                //The interval can't not exceed int.Max (timerInterval will be 0 is this is the case)
                if (dblTimerInterval >= int.MaxValue)
                {
                    // A 14-day cap means a far-off run can reach this handler without being due.
                    dblTimerInterval = new TimeSpan(14, 0, 0, 0).TotalMilliseconds;
                }

                timer.Interval = dblTimerInterval;

                timer.Enabled = true;

                //Execute the clean up logic as desginated
                #region Execute the clean up logic as desginated
                ExpireCleanUpUtil util = new ExpireCleanUpUtil();
                if (due)
                    util.ExecuteScheduleCleanUp(info);

                #endregion
            }
            else
            {
                // With no future run, the timer stays disabled but remains in the triggers
                // dictionary.
                timer.Enabled = false;
            }
            
            #endregion
            // Saved after every elapse, including when no clean-up ran.
            SaveSchedule(info, out strMessage);

        }
        #endregion

        #region schedule setting
        /// <summary>
        ///  According to start date and time and recur every numbers of days setting to get the trigger's start datetime for next time.
        /// </summary>
        /// <param name="scheCleanInfo">The scheduler setting which contains start date and start time and recur every numbers of days</param>
        /// <returns>The trigger's start datetime for next time.</returns>
        public static DateTime GetNextRun(ScheduleCleanUpInfo scheCleanInfo)
        {
            //Start date is only date
            DateTime dtNextRunDate = scheCleanInfo.StartDate;

            //Initial to today's date and time
            DateTime dtNextRun = DateTime.Now;
            // The DateTime.Now value above is overwritten at once. Only the start date plus
            // RunTime hour and minute is used as the first candidate.
            dtNextRun = dtNextRunDate;
            dtNextRun = dtNextRun.AddHours(scheCleanInfo.RunTime[0]);
            dtNextRun = dtNextRun.AddMinutes(scheCleanInfo.RunTime[1]);
            // Steps forward RecurDays at a time from the start date until the candidate is later
            // than now. Example: start 1st, 02:00, every 3 days, now 5th 10:00 gives 4th, then 7th
            // 02:00. A RecurDays of zero or less never advances and loops forever.
            while (dtNextRun.Date < DateTime.Now.Date || dtNextRun <= DateTime.Now)
            {
                dtNextRun = dtNextRunDate.Date.AddDays(scheCleanInfo.RecurDays).AddHours(scheCleanInfo.RunTime[0]).AddMinutes(scheCleanInfo.RunTime[1]);
                dtNextRunDate = dtNextRun;
            }
            // The returned value is always the last candidate: a start date still ahead gives
            // that date at RunTime, not at midnight.
            if (dtNextRun.Date == DateTime.Now.Date)
            {
                dtNextRunDate = dtNextRun; 
            }

            return dtNextRun;
        }
        #endregion



        #region START SCHEDULE
        
        /// <summary>
        /// Start scheduled cleanUp after reboot or user job. (Service will see all the schedule from system loader and domain folder, no scope management)
        /// </summary>
        public static void StartScheduleCleanUp()
        {
            // Loads the schedule stored under the current scope first, with errors ignored. Each
            // configured scope is handled next, and the same domain may be started twice, with the
            // later call replacing the earlier timer.
            try
            {
                //Get current install scope directory
                CurrentSettings.LocalDomainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
                string strScheduleCleanUpFile = Path.Combine( ServiceHelpUtil.GetScheduleCleanUpFolder(CurrentSettings._currentScope), String.Format("{0}_info.xml", ServiceHelpUtil.CleanUpScheduleName));
                if (File.Exists(strScheduleCleanUpFile))
                {
                    XElement xeConfigurationFile = XElement.Load(strScheduleCleanUpFile);
                    ScheduleCleanUpInfo oScheduleInfo = ScheduleCleanUpInfo.ConvertXmlStringToInstance(xeConfigurationFile.ToString());
                    StartTimerHelper(oScheduleInfo);
                }
            }
            catch
            {
                //NO-OP
            }
            //Check all scopes schedule
            foreach (ScopeManagement scopeMgmt in DomainSettings.Load().Scopes)
            {
                //Get current install domain directory
                string strScheduleCleanUpFile = Path.Combine(ServiceHelpUtil.GetScheduleCleanUpFolder(scopeMgmt.Scope), String.Format("{0}_info.xml", ServiceHelpUtil.CleanUpScheduleName));
                // As in the first block, a bad file is passed over and the remaining scopes are still started.
                try
                {
                    if (File.Exists(strScheduleCleanUpFile))
                    {
                        XElement xeConfigurationFile = XElement.Load(strScheduleCleanUpFile);
                        ScheduleCleanUpInfo oScheduleInfo = ScheduleCleanUpInfo.ConvertXmlStringToInstance(xeConfigurationFile.ToString());
                        StartTimerHelper(oScheduleInfo);
                    }
                }
                catch
                {
                    //NO-OP
                }
            }
        }

        
        #region FIX: DISCOVERY-A-10, save schedule file to system folder instead of domain folder
        /// <summary>
        /// Call this method only if you have modified the schedule clean up info or first time save. 
        /// Convert the object to xml string and save it in both source and target scopes folders.
        /// Folder location changed Helper\ScheduleCleanUp -> DomainSettingsFolder\ScheduleCleanUp 
        /// </summary>
        /// <param name="scheCleanUpInfo"></param>
        /// <param name="message"></param>
        /// <returns>The schedule clean up info object with xml format</returns>
        public static bool SaveAndStartCleanUpSchedule(ScheduleCleanUpInfo scheCleanUpInfo, out string message)
        {
            // The timer is started even if the save failed. Only the save result is returned.
            bool blnSucceeded = SaveSchedule(scheCleanUpInfo, out message);

            StartTimerHelper(scheCleanUpInfo);
            

            return blnSucceeded;
           
        }

        /// <summary>
        ///  Convert the object to xml string and save it in both source and target scopes folders.
        /// </summary>
        /// <param name="scheCleanUpInfo"></param>
        /// <param name="message"></param>
        /// <returns>The schedule clean up info object with xml format</returns>
        public static bool SaveSchedule(ScheduleCleanUpInfo scheCleanUpInfo, out string message)
        {
            bool blnSucceeded = false;
            message = String.Empty;
            try
            {
                //Get current install scope directory
                string strScheduleCleanUpFile = Path.Combine(ServiceHelpUtil.GetScheduleCleanUpFolder(scheCleanUpInfo.TargetDomain), String.Format("{0}_info.xml", ServiceHelpUtil.CleanUpScheduleName));
                // The file is keyed by TargetDomain, so one schedule file exists per domain folder
                // and each save overwrites it.
                XElement xeCleanUpInfo = XElement.Parse(scheCleanUpInfo.GetXmlStringFromInstance());
                xeCleanUpInfo.Save(strScheduleCleanUpFile);
                message = "Save schedule file successfully.";
                blnSucceeded = true;
            }
            catch
            {
                //NO-OP
            }
            return blnSucceeded;
        }
        #endregion

        /// <summary>
        /// Returns an empty string when the file is missing or cannot be loaded.
        /// </summary>
        public static string LoadConfiguredCleanUpSchedule(string domain)
        {
            string xmlContent = String.Empty;
            string scheduleScheduleFilePath = Path.Combine(ServiceHelpUtil.GetScheduleCleanUpFolder(domain), String.Format("{0}_info.xml", ServiceHelpUtil.CleanUpScheduleName));
            try
            {
                if (File.Exists(scheduleScheduleFilePath))
                {
                    XElement profiler = XElement.Load(scheduleScheduleFilePath);
                    xmlContent = profiler.ToString();
                }
            }
            catch
            {
                //NO-OP
            }
            return xmlContent;
        }
        #endregion
    
    }
}
