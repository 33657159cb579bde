using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ADAccountTracker;
using CommonLibrary;
using GeneralLib.DesktopControls;
using IADAccountTracker;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using Xunit;

namespace Tests
{
    public class ManagementTests
    {
        public ManagementTests()
        {
            Sample.NewDataFolder();
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        internal static void WaitFor(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until) Application.DoEvents();
        }

        /// <summary>The main window's home screen counts in the background: the test waits for it before the window goes.</summary>
        internal static void WaitForHome(FormStartup main)
        {
            var worker = Field<BackgroundWorker>(Field<UCHome>(main, "home"), "bgwUpdate");
            WaitFor(() => !worker.IsBusy);
        }

        private static UCMainManagement ShowManagement(Form form)
        {
            var screen = new UCMainManagement { Dock = DockStyle.Fill };
            form.Controls.Add(screen);
            form.Show();
            return screen;
        }

        [Fact]
        public void Choosing_a_report_runs_it_and_shows_that_its_strings_are_hidden()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                Field<RadioButton>(screen, "radioButton2").Checked = true;
                WaitFor(() => !Field<BackgroundWorker>(screen, "bgwReports").IsBusy);
                Application.DoEvents();

                Assert.Equal("Disabled Users", Field<Label>(screen, "lblReportTableInfo").Text);
                Assert.Equal(new[] { "Name", "Logon Name", "dn" }, Field<DataTable>(screen, "resultTable").Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.StartsWith("Error: String ", Field<Label>(screen, "lblResult").Text);
                Assert.EndsWith("the string table is not part of the source.", Field<Label>(screen, "lblResult").Text);
                Assert.Equal(0, Field<DataTable>(screen, "resultTable").Rows.Count);
            }
        }

        [Theory]
        [InlineData("[ALL]", "contains", "ali", new[] { "Alice Sample" })]
        [InlineData("Name", "starts with", "B", new[] { "Bob Sample" })]
        [InlineData("Logon Name", "does not contain", "ali", new[] { "Bob Sample", "Carol 'C' Sample" })]
        [InlineData("Name", "is", "Carol 'C' Sample", new[] { "Carol 'C' Sample" })]
        [InlineData("Name", "is not", "Bob Sample", new[] { "Alice Sample", "Carol 'C' Sample" })]
        public void Search_shows_the_rows_whose_column_matches_the_text(string column, string op, string text, string[] shown)
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                var table = Field<DataTable>(screen, "resultTable");
                ReportEngines.PopulateTableHeader(ObjectType.User, AvailableFilters.Disabled_Account, ref table);
                table.Rows.Add("Alice Sample", "alice", "CN=Alice Sample");
                table.Rows.Add("Bob Sample", "bob", "CN=Bob Sample");
                table.Rows.Add("Carol 'C' Sample", "carol", "CN=Carol");

                Field<ToolStripDropDownButton>(screen, "tsbddSearchCols").Text = column;
                Field<ToolStripDropDownButton>(screen, "tsbddSearchFilters").Text = op;
                Field<ToolStripTextBox>(screen, "tbSearch").Text = text;
                Call(screen, "ApplySearch");

                Assert.Equal(shown, table.DefaultView.Cast<DataRowView>().Select(r => (string)r["Name"]));
            }
        }

        [Fact]
        public void The_columns_chosen_are_saved_and_make_the_report_table()
        {
            using (var dialog = new FormReportColumns(AvailableFilters.Disabled_Account, ObjectType.User, true))
            {
                dialog.Show();
                var grid = Field<DataGridView>(dialog, "dgvCols");
                Assert.Equal(new[] { "name", "sAMAccountName", "distinguishedName" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                grid.Rows[1].Cells[2].Value = false;
                grid.Rows[0].Cells[3].Value = 9;
                Call(dialog, "btnAddColumn_Click", null, EventArgs.Empty);
                grid.Rows[3].Cells[0].Value = "mail";
                grid.Rows[3].Cells[1].Value = "E-mail";
                Call(dialog, "btnSave_Click", null, EventArgs.Empty);
            }

            var saved = ReportColumnSettings.LoadFilterColumns(ObjectType.User, false, CurrentSettings._currentScope).AllFeatureColumns[AvailableFilters.Disabled_Account];
            Assert.Equal(new[] { "distinguishedName", "mail", "name" }, saved.Keys);
            var table = new DataTable();
            ReportEngines.PopulateTableHeader(ObjectType.User, AvailableFilters.Disabled_Account, ref table);
            Assert.Equal(new[] { "dn", "E-mail", "Name" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "[ALL]", "dn", "E-mail", "Name" }, ReportEngines.GetAvailCols(ObjectType.User, AvailableFilters.Disabled_Account, true));
        }

        [Fact]
        public void Columns_applied_to_all_are_the_columns_of_every_scope()
        {
            using (var dialog = new FormReportColumns(AvailableFilters.Disabled_Account, ObjectType.Computer, true))
            {
                dialog.Show();
                Field<DataGridView>(dialog, "dgvCols").Rows[0].Cells[2].Value = false;
                Call(dialog, "btnGlobal_Click", null, EventArgs.Empty);
            }

            Assert.Equal(new[] { "distinguishedName" }, ReportColumnSettings.LoadFilterColumns(ObjectType.Computer, false, "OU=Elsewhere," + Sample.Base).AllFeatureColumns[AvailableFilters.Disabled_Account].Keys);
        }

        [Theory]
        [InlineData(ReportEngines.SaveType.CSV)]
        [InlineData(ReportEngines.SaveType.HTML)]
        [InlineData(ReportEngines.SaveType.XLS)]
        [InlineData(ReportEngines.SaveType.PDF)]
        [InlineData(ReportEngines.SaveType.Word)]
        public void The_report_is_exported_to_a_file_that_opens(ReportEngines.SaveType type)
        {
            var table = new DataTable();
            ReportEngines.PopulateTableHeader(ObjectType.User, AvailableFilters.Disabled_Account, ref table);
            table.Rows.Add("Bob, \"the\" Sample", "bob", "CN=Bob Sample,OU=Staff," + Sample.Base);

            string path = ReportEngines.SaveToFile(null, table, type).Result;

            Assert.StartsWith(Path.Combine(CommonVariables.DataFolder, "Exports", "Disabled Account "), path);
            switch (type)
            {
                case ReportEngines.SaveType.CSV:
                    Assert.Equal(new[] { "Name,Logon Name,dn", "\"Bob, \"\"the\"\" Sample\",bob,\"CN=Bob Sample,OU=Staff,DC=sample,DC=test\"" }, File.ReadAllLines(path));
                    break;
                case ReportEngines.SaveType.HTML:
                    Assert.Contains("<td>Bob, &quot;the&quot; Sample</td><td>bob</td>", File.ReadAllText(path));
                    break;
                case ReportEngines.SaveType.XLS:
                    using (var file = File.OpenRead(path))
                        Assert.Equal("bob", new XSSFWorkbook(file).GetSheetAt(0).GetRow(1).GetCell(1).StringCellValue);
                    break;
                case ReportEngines.SaveType.PDF:
                    Assert.Equal(1, PdfSharp.Pdf.IO.PdfReader.Open(path, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
                    break;
                case ReportEngines.SaveType.Word:
                    using (var file = File.OpenRead(path))
                        Assert.Equal("bob", new XWPFDocument(file).Tables[0].GetRow(1).GetCell(1).GetText());
                    break;
            }
        }

        [Fact]
        public void The_logon_options_give_the_idle_days_and_the_controllers_that_answer()
        {
            using (var dialog = new FormAdvancedLogon(AvailableFilters.Inactive_Account, ObjectType.User))
            {
                dialog.Show();
                Field<NumericUpDown>(dialog, "num_THRESHOLD").Value = 45;
                Call(dialog, "lnkRefresh_LinkClicked", null, null);
                WaitFor(() => !Field<BackgroundWorker>(dialog, "backgroundWorker1").IsBusy);
                Application.DoEvents();

                var arg = (object[])dialog.ReportArg;
                Assert.InRange(((DateTime)arg[0] - DateTime.Now.AddDays(-45)).TotalMinutes, -1, 1);
                Assert.Equal(new[] { "localhost" }, (List<string>)arg[2]);
                Assert.Equal("sample.test", Field<ComboBox>(dialog, "cmbServer").Text);
            }
        }

        [Fact]
        public void The_reporting_home_names_the_domain_and_counts_its_accounts()
        {
            using (var main = new FormStartup())
            {
                main.Show();
                main.ShowScreen(3);
                var home = (UcMainHome)Field<Panel>(main, "pnlContent").Controls[0];
                WaitFor(() => Field<Label>(home, "lblUserCount").Text != "0");

                Assert.Equal("Domain : sample.test", Field<Label>(home, "lblDomain").Text);
                Assert.Equal("Server : localhost", Field<Label>(home, "lblServer").Text);
                Assert.Equal(Sample.Count("(&(objectCategory=Person)(objectClass=user))").ToString(), Field<Label>(home, "lblUserCount").Text);
                Assert.Equal(Sample.Count("(objectCategory=computer)").ToString(), Field<Label>(home, "lblComputerCount").Text);
                WaitForHome(main);
            }
        }

        [Theory]
        [InlineData("DisabledUsers", "Disabled Users")]
        [InlineData("Locked", "Locked Users")]
        public void A_report_button_of_the_reporting_home_opens_that_report(string button, string report)
        {
            using (var main = new FormStartup())
            {
                main.Show();
                main.ShowScreen(3);
                var panel = Field<Panel>(main, "pnlContent");
                var home = (UcMainHome)panel.Controls[0];
                Call(home, "bnReporting_ItemClicked", null, new ToolStripItemClickedEventArgs(Field<ToolStripButton>(home, button)));
                var screen = (UCMainManagement)panel.Controls[0];
                WaitFor(() => Field<Label>(screen, "lblReportTableInfo").Text == report && !Field<BackgroundWorker>(screen, "bgwReports").IsBusy);

                Assert.Equal(report, Field<Label>(screen, "lblReportTableInfo").Text);
                WaitForHome(main);
            }
        }

        [Fact]
        public void Stop_on_the_progress_box_stops_the_report()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                var table = Field<DataTable>(screen, "resultTable");
                ReportEngines.PopulateTableHeader(ObjectType.User, AvailableFilters.Disabled_Account, ref table);
                var progress = new FormProgress("Running", true);
                typeof(UCMainManagement).GetField("progressForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, progress);
                progress.DialogResult = DialogResult.Cancel;

                Call(screen, "progressForm_FormClosed", progress, new FormClosedEventArgs(CloseReason.UserClosing));
                Call(screen, "SetRecord", new List<string> { "Late", "late", "CN=Late" }, 1);

                Assert.True(Field<bool>(screen, "stopped"));
                Assert.Equal(0, Field<DataTable>(screen, "resultTable").Rows.Count);
            }
        }
    }
}
