/*
 * Exercises the account tracking service end to end against the sample directory. The tests save
 * alert, report and cleanup schedules through the trigger utilities and windows, start and stop
 * the installed service, and read schedules back. Each test starts with a new data folder, and
 * Dispose stops the service if a test left it running, so later tests find it stopped. Several
 * tests reach private form members through Field and Call, and use WaitFor to poll for state that
 * changes later, such as the service status or rewritten schedule files.
 */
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
            // The report's first run is beyond the longest wait a timer takes.
            Assert.True(ExpireReportTriggerUtil.SaveSchedule(new ADATSchedule { TargetScope = "", StartDate = DateTime.Today.AddDays(40), Info = { new ADATScheduleInfo() } }, out message), "report " + message);
            Assert.True(ExpireCleanUpTriggerUtil.SaveSchedule(new ScheduleCleanUpInfo { TargetDomain = "", StartDate = DateTime.Today.AddDays(1) }, out message), "cleanup");
            // Each schedule folder must hold exactly one file after the saves; Single throws
            // otherwise, so a leftover file would fail the test here.
            var files = new[] { ServiceHelpUtil.GetScheduleAlertFolder(""), ServiceHelpUtil.GetScheduleReportFolder(""), ServiceHelpUtil.GetScheduleCleanUpFolder("") }.Select(f => Directory.GetFiles(f).Single()).ToArray();
            var saved = files.Select(File.GetLastWriteTimeUtc).ToArray();
            // The pause puts the service's rewrites strictly after the recorded times, even where
            // file times have one-second resolution.
            System.Threading.Thread.Sleep(1100);

            ServiceManager.StartService(Name);
            Assert.Equal(ServiceState.Running, ServiceHelpUtil.GetServiceState());
            // Each trigger writes its schedule again once it has armed its timer.
            Func<bool> armed = () => files.Select(File.GetLastWriteTimeUtc).Zip(saved, (now, before) => now > before).All(rewritten => rewritten);
            WaitFor(armed);
            // On failure, the message lists each file name with whether it was rewritten, which
            // shows the trigger that did not arm.
            Assert.True(armed(), string.Join(" ", files.Select(f => Path.GetFileName(f) + "=" + (File.GetLastWriteTimeUtc(f) > saved[Array.IndexOf(files, f)]))));

            // Stopping inside the test checks that the stop reaches Stopped; Dispose only covers a
            // run that failed earlier.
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
                // label1 reports the service state, and the service must start out stopped, which
                // Dispose in earlier tests provides.
                Assert.Equal(Config.SERVICE_STOPPED, state.Text);

                Call(form, "btnStart_Click", null, EventArgs.Empty);
                // The label is polled because the state may change after the click has returned.
                WaitFor(() => state.Text == Config.SERVICE_RUNNING);
                Assert.Equal(Config.SERVICE_RUNNING, state.Text);
                Assert.True(Field<Button>(form, "btnStop").Enabled && !Field<Button>(form, "btnStart").Enabled);

                Call(form, "btnStop_Click", null, EventArgs.Empty);
                WaitFor(() => state.Text == Config.SERVICE_STOPPED);
                Assert.Equal(Config.SERVICE_STOPPED, state.Text);
            }
        }

        [Fact]
        public void An_alert_schedule_saved_in_its_window_is_the_one_the_trigger_reads()
        {
            // Two hours ahead can wrap past midnight. At 22:40 the hour is 0, and 00:15 today has
            // already passed, so the expected next run below moves to tomorrow.
            int hour = (DateTime.Now.Hour + 2) % 24;
            using (var form = new FormNewSchedule())
            {
                form.Show();
                Field<ComboBox>(form, "cbScope").Text = "OU=Staff," + Sample.Base;
                Field<NumericUpDown>(form, "nudHour").Value = hour;
                Field<NumericUpDown>(form, "nudMinute").Value = 15;
                Field<CheckBox>(form, "cbPassexpAlert").Checked = true;
                Field<TextBox>(form, "txtTargetMails").Text = "admin@sample.test; help@sample.test";
                // The window checks these against the directory on OK, as the unreachable-scope
                // test below shows.
                Field<TextBox>(form, "txtUserName").Text = "Administrator@sample.test";
                Field<TextBox>(form, "txtPassword").Text = "Passw0rd!";
                Call(form, "btnOK_Click", null, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // Reading through ExpireAlertTriggerUtil shows that the window's output is what the
            // trigger loads.
            var saved = AccPwdAlertInfo.ConvertStringToInstance(ExpireAlertTriggerUtil.LoadConfiguredAlertSchedule(""));
            Assert.True(saved.IsNeedPassExpAlert && !saved.IsNeedAccExpAlert);
            // The text, separated by a semicolon and a space, splits into two addresses in order.
            Assert.Equal(new[] { "admin@sample.test", "help@sample.test" }, saved.TargetMailIds);
            // No other mail attribute was chosen in the window, so the saved list holds only mail.
            Assert.Equal(new[] { "mail" }, saved.MailAttribute);
            var sendTime = DateTime.Today.AddHours(hour).AddMinutes(15);
            // The expected next run is today's send time if it is still ahead of now, otherwise
            // the same time tomorrow.
            Assert.Equal(sendTime > DateTime.Now ? sendTime : sendTime.AddDays(1), ExpireAlertTriggerUtil.GetNextRun(saved));
        }

        [Fact]
        public void An_alert_runs_next_today_before_its_send_time_and_tomorrow_after_it()
        {
            var now = DateTime.Now;
            var later = new AccPwdAlertInfo { SendTime = new[] { 23, 59 } };
            var earlier = new AccPwdAlertInfo { SendTime = new[] { 0, 0 } };

            // This is skipped only during the minute 23:59 itself, when the later send time is no
            // longer ahead.
            if (now.Hour < 23 || now.Minute < 59)
                Assert.Equal(DateTime.Today.AddHours(23).AddMinutes(59), ExpireAlertTriggerUtil.GetNextRun(later));
            // Midnight today is already past, so the next run is the following midnight.
            Assert.Equal(DateTime.Today.AddDays(1), ExpireAlertTriggerUtil.GetNextRun(earlier));
        }

        [Fact]
        public void An_alert_schedule_for_a_scope_that_does_not_answer_is_not_saved()
        {
            // The connected controller uses the reserved .invalid name, which never resolves, so
            // the scope cannot answer.
            CurrentSettings.currentScopeMgmt = new GeneralLib.ScopeManagement { DomainName = "sample.test", Scope = Sample.Base, ConnectedDC = "olddc.invalid", Username = "Administrator@sample.test", Password = "Passw0rd!" };
            try
            {
                using (var form = new FormNewSchedule())
                {
                    form.Show();
                    Field<ComboBox>(form, "cbScope").Text = Sample.Base;
                    Field<CheckBox>(form, "cbAccexpAlert").Checked = true;
                    Field<TextBox>(form, "txtUserName").Text = "Administrator@sample.test";
                    Field<TextBox>(form, "txtPassword").Text = "Passw0rd!";
                    Call(form, "btnOK_Click", null, EventArgs.Empty);

                    // The credential check fails, so the status label does not report success and
                    // the dialog is not accepted.
                    Assert.NotEqual("Credentials verified.", Field<Label>(form, "lblCredStatus").Text);
                    Assert.NotEqual(DialogResult.OK, form.DialogResult);
                }
                // An empty string from the loader means no alert schedule was written.
                Assert.Equal("", ExpireAlertTriggerUtil.LoadConfiguredAlertSchedule(""));
            }
            finally
            {
                // The scope setting is static, so it is reset even when an assertion fails, which
                // keeps it from reaching other tests.
                CurrentSettings.currentScopeMgmt = null;
            }
        }

        [Fact]
        public void A_report_schedule_saved_in_its_window_is_read_back()
        {
            using (var form = new FormScheduleReports())
            {
                form.Show();
                Field<CheckBox>(form, "chbEnableThisSchedule").Checked = true;
                Field<CheckBox>(form, "chbInactiveAccount").Checked = true;
                // Checking CheckBox7 alone saves ScheduleDay 31 (1+2+4+8+16). When the window
                // reopens, CheckBox1 to CheckBox5 come back checked and CheckBox7 does not.
                Field<CheckBox>(form, "CheckBox7").Checked = true;
                Field<DateTimePicker>(form, "dtpScheduleTime").Value = DateTime.Today.AddHours(6).AddMinutes(30);
                Call(form, "btnSave_Click", null, EventArgs.Empty);
            }

            var saved = ADATSchedule.GetInstanceFromXmlStr(ExpireReportTriggerUtil.LoadConfiguredReportSchedule(""));
            // RunTime stores the picked time as hour and minute, so 06:30 becomes 6 and 30.
            Assert.Equal(new[] { 6, 30 }, saved.RunTime);
            Assert.Equal(AvailableFilters.Inactive_Account, saved.Info.Single().FilterType);
            Assert.Equal(1 + 2 + 4 + 8 + 16, saved.ScheduleDay);
            using (var form = new FormScheduleReports())
            {
                form.Show();
                // The new window loads the saved schedule by itself, with no call from the test.
                Assert.Equal(new[] { true, true, true, true, true, false, false, false, false }, Enumerable.Range(1, 9).Select(i => Field<CheckBox>(form, "CheckBox" + i).Checked));
                Assert.True(Field<CheckBox>(form, "chbInactiveAccount").Checked);
            }
        }

        [Fact]
        public void The_days_of_a_report_schedule_are_flags_that_read_back_as_the_days_chosen()
        {
            using (var form = new FormScheduleReports())
            {
                form.Show();
                Field<CheckBox>(form, "chbEnableThisSchedule").Checked = true;
                foreach (string day in new[] { "CheckBox1", "CheckBox3", "CheckBox9" })
                    Field<CheckBox>(form, day).Checked = true;
                // GetScheReportMgmtFromUI is private, so it is invoked by reflection to build the
                // schedule without saving it.
                var schedule = (ADATSchedule)typeof(FormScheduleReports).GetMethod("GetScheReportMgmtFromUI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, null);
                // The asserts pin the flags: CheckBox1 gives 1, CheckBox3 gives 4 and CheckBox9
                // gives 64, which makes 69 in all.
                Assert.Equal(1 + 4 + 64, schedule.ScheduleDay);

                // The boxes are cleared by hand before each SetToUI, so each assert sees only what
                // that call checked.
                foreach (string day in new[] { "CheckBox1", "CheckBox3", "CheckBox9" })
                    Field<CheckBox>(form, day).Checked = false;
                schedule.ScheduleDay = 8 + 32;
                Call(form, "SetToUI", schedule);
                // ScheduleDay 40 (8 + 32) checks CheckBox4 and CheckBox8 and nothing else.
                Assert.Equal(new[] { false, false, false, true, false, false, false, true, false }, Enumerable.Range(1, 9).Select(i => Field<CheckBox>(form, "CheckBox" + i).Checked));

                Field<CheckBox>(form, "CheckBox4").Checked = Field<CheckBox>(form, "CheckBox8").Checked = false;
                schedule.ScheduleDay = 64 + 1;
                Call(form, "SetToUI", schedule);
                // ScheduleDay 65 (64 + 1) checks CheckBox1 and CheckBox9.
                Assert.Equal(new[] { true, false, false, false, false, false, false, false, true }, Enumerable.Range(1, 9).Select(i => Field<CheckBox>(form, "CheckBox" + i).Checked));

                Field<CheckBox>(form, "CheckBox1").Checked = false;
                schedule.ScheduleDay = 64;
                Call(form, "SetToUI", schedule);
                Assert.Equal(new[] { false, false, false, false, false, false, false, false, true }, Enumerable.Range(1, 9).Select(i => Field<CheckBox>(form, "CheckBox" + i).Checked));
            }
        }

        [Fact]
        public void A_report_schedule_time_outside_its_window_is_not_saved()
        {
            using (var form = new FormScheduleReports())
            {
                form.Show();
                Field<CheckBox>(form, "CheckBox1").Checked = true;
                Field<DateTimePicker>(form, "dtpStartTime").Value = DateTime.Today.AddHours(10);
                Field<DateTimePicker>(form, "dtpEndTime").Value = DateTime.Today.AddHours(12);
                // 09:00 lies before the 10:00 to 12:00 window, so the save is refused with a
                // message in tiMsg.
                Field<DateTimePicker>(form, "dtpScheduleTime").Value = DateTime.Today.AddHours(9);
                Call(form, "btnSave_Click", null, EventArgs.Empty);

                Assert.Equal("Please enter the schedule time in between start and end time.", Field<Label>(form, "tiMsg").Text);
            }
            // Nothing was stored, so the report loader returns an empty string.
            Assert.Equal(string.Empty, ExpireReportTriggerUtil.LoadConfiguredReportSchedule(""));
        }

        [Fact]
        public void A_service_the_service_manager_does_not_know_is_not_installed()
        {
            string status;

            // An unknown service name reports Uninstalled through GetStatus, and ServiceManager
            // throws InvalidOperationException when asked to start it.
            Assert.Equal(ServiceState.Uninstalled, new ServiceService("NoSuchService").GetStatus(out status));
            Assert.Throws<InvalidOperationException>(() => ServiceManager.StartService("NoSuchService"));
        }
    }
}
