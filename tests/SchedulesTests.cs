/*
 * Drives the schedule list window and its details dialog in code, then checks what lands in the
 * data folder: the XML store, the audit log and the schedule text file. Each test gets a new data
 * folder and a cleared FormStartup.SESSION_MODEL. Dispose clears it again so a session model set
 * by one test does not reach the next. Dialog handlers are registered with OnDialog before the
 * call that opens the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ADAccountTracker;
using Xunit;
using static Tests.ManagementTests;

namespace Tests
{
    public class SchedulesTests : IDisposable
    {
        private readonly string folder;

        public SchedulesTests()
        {
            folder = Sample.NewDataFolder();
            FormStartup.SESSION_MODEL = null;
        }

        public void Dispose()
        {
            FormStartup.SESSION_MODEL = null;
        }

        private void Store(string name)
        {
            // Seeds the store with one schedule. The name is spliced into the attribute unescaped,
            // so it must contain no quote or ampersand.
            File.WriteAllText(Path.Combine(folder, "Schedules.xml"), "<Data><Schedules name=\"" + name + "\" email=\"it@sample.test\" daysmin=\"1\" daysmax=\"7\" frequency=\"2\" occurs=\"1\" hour=\"8\" minute=\"30\" sendnow=\"true\" recipients=\"boss@sample.test\" message=\"\" query=\"0\" OU=\"OU=Staff,DC=sample,DC=test\" userstatus=\"1\" excludeusers=\"\" testmode=\"false\" /></Data>");
        }

        private static string[] Cells(FormSchedules form, int row)
        {
            // Convert.ToString turns a null cell value into an empty string, so every column
            // yields a comparable string.
            return Field<DataGridView>(form, "dgvAlerts").Rows[row].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }

        private static void AddThroughTheDialog(FormSchedules form, string name)
        {
            OnDialog<FormAlertDetails>(dialog =>
            {
                dialog.txtName.Text = name;
                dialog.txtEmail.Text = "it@sample.test";
                dialog.txtDaysMin.Text = "3";
                Call(dialog, "Accept");
            });
            Call(form, "btnNewSchedule_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void The_schedules_of_the_store_are_listed()
        {
            Store("Weekly staff");
            using (var form = new FormSchedules())
            {
                form.Show();

                // Traced from the seeded attributes: daysmin 1 and daysmax 7 show as 1-7,
                // frequency 2 as Weekly, and hour 8 with minute 30 as 08:30. The fourth column
                // holds the Edit text.
                Assert.Equal(new[] { "False", "Weekly staff", "it@sample.test", "Edit", "1-7", "Weekly", "08:30", "boss@sample.test", "OU=Staff,DC=sample,DC=test" }, Cells(form, 0));
            }
        }

        [Fact]
        public void A_schedule_added_and_then_edited_and_renamed_is_in_the_store_the_audit_and_the_schedule_file()
        {
            using (var form = new FormSchedules())
            {
                form.Show();
                AddThroughTheDialog(form, "Expiring staff");
                // This second handler answers the edit dialog opened by EditAlertDetails on row 0,
                // after the add dialog has already been consumed.
                OnDialog<FormAlertDetails>(dialog =>
                {
                    dialog.txtName.Text = "Expiring staff B";
                    dialog.txtEmail.Text = "help@sample.test";
                    Call(dialog, "Accept");
                });
                Call(form, "EditAlertDetails", 0);

                Assert.Equal("help@sample.test", Cells(form, 0)[2]);
            }

            var saved = XElement.Load(Path.Combine(folder, "Schedules.xml")).Elements("Schedules").Single();
            Assert.Equal("Expiring staff B", (string)saved.Attribute("name"));
            Assert.Equal("help@sample.test", (string)saved.Attribute("email"));
            var audit = File.ReadAllLines(Path.Combine(folder, "Audit.log")).Select(l => l.Split('\t'));
            // Audit lines are tab-separated, with the action in the second field. For the edit,
            // the details start with the new name.
            Assert.Equal(new[] { "AddNewAlert", "EditAlert" }, audit.Select(a => a[1]));
            Assert.StartsWith("Expiring staff B; ", audit.Last()[2]);
            Assert.StartsWith("Expiring staff B\t", File.ReadAllText(Path.Combine(folder, "Schedules.txt")));
        }

        [Fact]
        public void Only_a_domain_administrator_gets_the_edit_column()
        {
            FormStartup.SESSION_MODEL = new SessionModel("alice@sample.test");
            using (var form = new FormSchedules())
                Assert.False(Field<DataGridView>(form, "dgvAlerts").Columns[3].Visible);
            FormStartup.SESSION_MODEL = new SessionModel("Administrator@sample.test");
            using (var form = new FormSchedules())
                Assert.True(Field<DataGridView>(form, "dgvAlerts").Columns[3].Visible);
        }

        [Fact]
        public void A_name_in_use_is_asked_for_again()
        {
            Store("Weekly staff");
            using (var form = new FormSchedules())
            {
                form.Show();
                var shown = OnMessageBox();
                OnDialog<FormAlertDetails>(dialog =>
                {
                    dialog.txtName.Text = "Weekly staff";
                    Call(dialog, "Accept");
                    // A rejected name reopens the dialog, and this inner handler closes the second
                    // one so the click returns.
                    OnDialog<FormAlertDetails>(again => again.Close());
                });
                Call(form, "btnNewSchedule_Click", null, EventArgs.Empty);

                Assert.Equal(new[] { "Schedule Name already exists." }, shown);
            }

            // The duplicate was not written: the store still holds only the seeded schedule.
            Assert.Single(XElement.Load(Path.Combine(folder, "Schedules.xml")).Elements("Schedules"));
        }

        [Fact]
        public void In_test_mode_the_test_store_is_written()
        {
            FormStartup.SESSION_MODEL.TestMode = true;
            using (var form = new FormSchedules())
            {
                form.Show();
                AddThroughTheDialog(form, "Trial");
            }

            Assert.Equal("Trial", (string)XElement.Load(Path.Combine(folder, "Schedules_Test.xml")).Element("Schedules").Attribute("name"));
            // With TestMode on, the add goes to Schedules_Test.xml, and the live store is not
            // created at all.
            Assert.False(File.Exists(Path.Combine(folder, "Schedules.xml")));
        }
    }
}
