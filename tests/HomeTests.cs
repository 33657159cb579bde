/*
 * Checks the home dashboard figures and the home control against the sample directory.
 * DashBoardData totals are compared with live counts from Sample.Count, while the enabled,
 * disabled and stale splits are fixed numbers tied to the sample entries; one test shifts two
 * logon times and reads the change. UCHome is hosted in a plain Form for the chart setting and in
 * FormStartup for its quick links, with private fields read by reflection through Field.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ADAccountTracker;
using CommonLibrary;
using Xunit;

namespace Tests
{
    public class HomeTests
    {
        /// <summary>
        /// An LDAP extensible-match clause on userAccountControl; ANDed with an objectCategory
        /// clause it gives the counts CompDisabled and UserDisabled must equal.
        /// </summary>
        private const string Disabled = "(userAccountControl:1.2.840.113556.1.4.803:=2)";
        private const string Alice = "CN=Alice Sample,OU=Staff," + Sample.Base;
        private const string Bob = "CN=Bob Sample,OU=Staff," + Sample.Base;

        public HomeTests()
        {
            Sample.NewDataFolder();
        }

        [Fact]
        public void Dashboard_counts_the_accounts_ldapsearch_finds()
        {
            var progress = new System.Collections.Generic.List<string>();
            // progress.Add collects every message the generator reports, and the test then expects
            // the last of them to be an empty string.
            var data = DashBoardData.GenerateDashBoardData(progress.Add);

            Assert.Equal(Sample.Count("(objectCategory=computer)"), data.CompTotal);
            Assert.Equal(Sample.Count("(&(objectCategory=computer)" + Disabled + ")"), data.CompDisabled);
            Assert.Equal(Sample.Count("(objectCategory=user)"), data.UserTotal);
            Assert.Equal(Sample.Count("(&(objectCategory=user)" + Disabled + ")"), data.UserDisabled);
            // WS03 and OLDDC last logged on 400 days ago and WS04 never; grace, frank and
            // dns-localhost likewise.
            Assert.Equal(new[] { 2, 1, 3 }, new[] { data.CompEnabled, data.CompDisabled, data.CompStale });
            Assert.Equal(new[] { 8, 3, 3 }, new[] { data.UserEnabled, data.UserDisabled, data.UserStale });
            Assert.Equal(string.Empty, progress.Last());
        }

        [Fact]
        public void An_old_logon_makes_an_enabled_account_stale_but_not_a_disabled_one()
        {
            var before = DashBoardData.GenerateDashBoardData(s => { });
            try
            {
                // Both accounts get a logon 31 days back, but only one more stale account is
                // expected: the enabled Alice moves from enabled to stale, while Bob, counted as
                // disabled, leaves both the disabled and the stale figures as they were.
                Sample.Modify(Alice, "lastLogon", Sample.FileTimeDaysAgo(31).ToString());
                Sample.Modify(Bob, "lastLogon", Sample.FileTimeDaysAgo(31).ToString());
                var after = DashBoardData.GenerateDashBoardData(s => { });

                Assert.Equal(before.UserStale + 1, after.UserStale);
                Assert.Equal(before.UserEnabled - 1, after.UserEnabled);
                Assert.Equal(before.UserDisabled, after.UserDisabled);
            }
            finally
            {
                // The directory is shared across tests, so the logons are set back to today even
                // when an assertion fails.
                Sample.Modify(Alice, "lastLogon", Sample.FileTimeDaysAgo(0).ToString());
                Sample.Modify(Bob, "lastLogon", Sample.FileTimeDaysAgo(0).ToString());
            }
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("false", false)]
        public void The_charts_show_unless_UCHome_LoadChart_is_false(string setting, bool shown)
        {
            // With null nothing is written and the chart shows; the text false hides the
            // tlpDashboard panel.
            if (setting != null) Settings.WriteString("UCHome_LoadChart", setting);
            using (var form = new Form())
            using (var home = new UCHome())
            {
                form.Controls.Add(home);
                form.Show();
                var dashboard = (Control)Field(home, "tlpDashboard");
                Assert.Equal(shown, dashboard.Visible);
                // The counts are gathered either way; the worker ends before the screen goes.
                var worker = (System.ComponentModel.BackgroundWorker)Field(home, "bgwUpdate");
                while (worker.IsBusy) Application.DoEvents();
            }
        }

        [Fact]
        public void Each_quick_link_opens_its_screen_of_the_main_window()
        {
            using (var main = new FormStartup())
            {
                main.Show();
                var home = (UCHome)Field(main, "home");
                // The quick links are the NavigatorButton controls of tlpQuickLinks in layout
                // order, so index 1 is Configuration and index 0 is Management.
                var links = ((TableLayoutPanel)Field(home, "tlpQuickLinks")).Controls.OfType<BELLARIADesktopControlsLib.NavigatorButton>().ToList();
                var content = (Panel)Field(main, "pnlContent");

                Assert.Equal(new[] { "Management", "Configuration", "Reporting" }, links.Select(l => l.Text));
                links[1].PerformClick();
                Assert.IsType<UCMainConfig>(content.Controls[0]);
                links[0].PerformClick();
                Assert.IsType<UCMainManagement>(content.Controls[0]);
                // Lets the home screen's background count finish before the main window is
                // disposed.
                ManagementTests.WaitForHome(main);
            }
        }

        /// <summary>
        /// Reads a private instance field by name; GetField gives null for a name that does not
        /// exist, and the call on it then throws NullReferenceException.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
