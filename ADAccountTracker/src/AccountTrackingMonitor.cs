extern alias mono;
using System;
using System.Drawing;
using ADAccountTracker.Properties;
using CommonLibrary;
using Helper;

namespace ADAccountTracker
{
    /// <summary>The monitoring service: it arms the alert, report and clean-up schedules, and stays up until it is stopped.</summary>
    public class AccountTrackingMonitor : mono::System.ServiceProcess.ServiceBase
    {
        public static Icon srv_icon
        {
            get { return Resources.ASNTool; }
        }

        public AccountTrackingMonitor()
        {
            ServiceName = Core.Config.AccountTrackingMonitor.ServiceName;
        }

        /// <summary>Hands the service to the service host (mono-service).</summary>
        public static void Run()
        {
            mono::System.ServiceProcess.ServiceBase.Run(new AccountTrackingMonitor());
        }

        /// <summary>"--data folder" names the data folder of the program that started the service.</summary>
        protected override void OnStart(string[] args)
        {
            int data = Array.IndexOf(args, "--data");
            if (data >= 0)
                CommonVariables.DataFolder = args[data + 1];
            ExpireAlertTriggerUtil.StartScheduleAlert();
            ExpireReportTriggerUtil.StartScheduleReport();
            ExpireCleanUpTriggerUtil.StartScheduleCleanUp();
        }
    }
}
