using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADAccountTracker;
using ADAccountTracker.Core;
using CommonLibrary;
using GeneralLib.Install;
using Helper;
using Xunit;
using static Tests.ManagementTests;

namespace Tests
{
    public class ServiceTests : IDisposable
    {
        private const string Name = Config.AccountTrackingMonitor.ServiceName;

        public ServiceTests()
        {
            Sample.NewDataFolder();
        }

        /// <summary>No test leaves the service running.</summary>
        public void Dispose()
        {
            if (ServiceHelpUtil.GetServiceState() == ServiceState.Running)
                ServiceManager.StopService(Name);
        }

        [Fact]
        public void The_service_runs_the_saved_schedules_until_it_is_stopped()
        {
            string message;
            Assert.True(ExpireAlertTriggerUtil.SaveSchedule(new AccPwdAlertInfo { TargetDomain = "" }, out message), "alert");
            Assert.True(ExpireReportTriggerUtil.SaveSchedule(new ADATSchedule { TargetScope = "", StartDate = DateTime.Today.AddDays(1), Info = { new ADATScheduleInfo() } }, out message), "report " + message);
            Assert.True(ExpireCleanUpTriggerUtil.SaveSchedule(new ScheduleCleanUpInfo { TargetDomain = "", StartDate = DateTime.Today.AddDays(1) }, out message), "cleanup");
            var files = new[] { ServiceHelpUtil.GetScheduleAlertFolder(""), ServiceHelpUtil.GetScheduleReportFolder(""), ServiceHelpUtil.GetScheduleCleanUpFolder("") }.Select(f => Directory.GetFiles(f).Single()).ToArray();
            var saved = files.Select(File.GetLastWriteTimeUtc).ToArray();
            System.Threading.Thread.Sleep(1100);

            ServiceManager.StartService(Name);
            Assert.Equal(ServiceState.Running, ServiceHelpUtil.GetServiceState());
            // Each trigger writes its schedule again once it has armed its timer.
            Func<bool> armed = () => files.Select(File.GetLastWriteTimeUtc).Zip(saved, (now, before) => now > before).All(rewritten => rewritten);
            WaitFor(armed);
            Assert.True(armed(), string.Join(" ", files.Select(f => Path.GetFileName(f) + "=" + (File.GetLastWriteTimeUtc(f) > saved[Array.IndexOf(files, f)]))));

            ServiceManager.StopService(Name);
            Assert.Equal(ServiceState.Stopped, ServiceHelpUtil.GetServiceState());
        }

        [Fact]
        public void The_service_window_starts_and_stops_the_service()
        {
            using (var form = new FormServiceConfig())
            {
                form.Show();
                var state = Field<BELLARIADesktopControlsLib.PLabel>(form, "label1");
                Assert.Equal(Config.SERVICE_STOPPED, state.Text);

                Call(form, "btnStart_Click", null, EventArgs.Empty);
                WaitFor(() => state.Text == Config.SERVICE_RUNNING);
                Assert.Equal(Config.SERVICE_RUNNING, state.Text);
                Assert.True(Field<Button>(form, "btnStop").Enabled && !Field<Button>(form, "btnStart").Enabled);

                Call(form, "btnStop_Click", null, EventArgs.Empty);
                WaitFor(() => state.Text == Config.SERVICE_STOPPED);
                Assert.Equal(Config.SERVICE_STOPPED, state.Text);
            }
        }

        [Fact]
        public void A_service_the_service_manager_does_not_know_is_not_installed()
        {
            string status;

            Assert.Equal(ServiceState.Uninstalled, new ServiceService("NoSuchService").GetStatus(out status));
            Assert.Throws<InvalidOperationException>(() => ServiceManager.StartService("NoSuchService"));
        }
    }
}
