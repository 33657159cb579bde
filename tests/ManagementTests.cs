/*
 * Drives the management screen UCMainManagement, its column and attribute dialogs, the logon
 * options dialog and the reporting home UcMainHome against the sample directory, and exports
 * report tables through ReportEngines. Screens are hosted in a plain Form or in FormStartup, and
 * private fields and handlers are reached by reflection through Field and Call, which the other
 * test classes import too. Background work is awaited with WaitFor, which pumps the message loop
 * so the workers' completion runs on this thread. Modal dialogs are answered by OnForm timers that
 * must be armed before the call showing the dialog, since that call returns only once it closes.
 */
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
        /// <summary>
        /// Every test starts in a fresh data folder, so the Exports folder starts empty, which
        /// Export relies on when it takes the single file there.
        /// </summary>
        public ManagementTests()
        {
            Sample.NewDataFolder();
        }

        internal static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name and casts it to T; an unknown name gives null
            // from GetField and then a NullReferenceException, a wrong T an InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Call(object owner, string name, params object[] args)
        {
            // An exception inside the invoked method arrives wrapped in TargetInvocationException,
            // and overloads of the same name make GetMethod throw AmbiguousMatchException.
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        internal static void WaitFor(Func<bool> done)
        {
            // Pumps the message loop until the condition holds or 30 seconds pass; a timeout
            // returns silently, so the assertions that follow are what report a condition never
            // met.
            var until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until) Application.DoEvents();
        }

        /// <summary>The main window's home screen counts in the background: the test waits for it before the window goes.</summary>
        internal static void WaitForHome(FormStartup main)
        {
            var worker = Field<BackgroundWorker>(Field<UCHome>(main, "home"), "bgwUpdate");
            WaitFor(() => !worker.IsBusy);
        }

        /// <summary>Does what a person would in the next dialog of that kind, once it shows.</summary>
        internal static void OnDialog<T>(Action<T> act) where T : Form
        {
            // Matches with is, so a subclass of T counts too.
            OnForm(f => f is T, f => act((T)f));
        }

        /// <summary>Closes the next message box once it shows; its text is added to the list given back.</summary>
        internal static List<string> OnMessageBox()
        {
            var texts = new List<string>();
            OnForm(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                // The text comes from the box's private msgbox_text field; the list stays empty
                // until a tick has found a box.
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            });
            return texts;
        }

        /// <summary>Acts on the next form that shows; disposing the timer given back stops the wait.</summary>
        internal static Timer OnForm(Func<Form, bool> which, Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread, so it fires while a modal dialog's loop or
            // WaitFor pumps messages; polling every 100 ms finds a dialog opened by a call that is
            // still blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Hidden forms in OpenForms are skipped, and the first visible match is taken.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.Visible && which(d));
                if (dialog == null)
                    return;
                // Disposed before act runs, so a tick during messages pumped by act cannot hand
                // the same still-visible form to act a second time.
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
            return timer;
        }

        /// <summary>A click on a strip's item as Mono gives it: the strip's ItemClicked.</summary>
        private static void ClickItem(ToolStrip strip, ToolStripItem item)
        {
            // OnItemClicked is protected on ToolStrip; invoking it raises the strip's ItemClicked
            // with the item.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        private static void RunReport(UCMainManagement screen, string button)
        {
            // Checking a report's radio button starts it on bgwReports; after the worker ends, one
            // more DoEvents handles messages queued as it finished, before the test reads labels
            // or the table.
            Field<RadioButton>(screen, button).Checked = true;
            WaitFor(() => !Field<BackgroundWorker>(screen, "bgwReports").IsBusy);
            Application.DoEvents();
        }

        private static string Export(UCMainManagement screen, string item)
        {
            // The save drop-down handler gets the named format item; Single then requires the
            // Exports folder to hold exactly one file, so each test exports once.
            Call(screen, "ddwnSave_DropDownItemClicked", Field<ToolStripDropDownButton>(screen, "ddwnSave"), new ToolStripItemClickedEventArgs(Field<ToolStripMenuItem>(screen, item)));
            return Directory.GetFiles(Path.Combine(CommonVariables.DataFolder, "Exports")).Single();
        }

        private static UCMainManagement ShowManagement(Form form)
        {
            // Fill and Show give the screen a size and run its Load before any handler is invoked.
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
                // radioButton2 is the Disabled Users report, with the columns Name, Logon Name and
                // dn; the result label must carry an error text with the given start and end, and
                // the table stays empty.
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

        [Fact]
        public void A_search_while_a_report_runs_leaves_that_report_running()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                Field<RadioButton>(screen, "radioButton2").Checked = true;
                // The search is started while the report's worker may still be busy; the report
                // must still end with its own header and result text.
                Call(screen, "btnSearch_Click", null, EventArgs.Empty);
                WaitFor(() => !Field<BackgroundWorker>(screen, "bgwReports").IsBusy);
                Application.DoEvents();

                Assert.Equal("Disabled Users", Field<Label>(screen, "lblReportTableInfo").Text);
                Assert.StartsWith("Error: String ", Field<Label>(screen, "lblResult").Text);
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
                // Rows are put in the table by hand, so the search on its DefaultView is tested
                // without the directory; for example, Logon Name does not contain ali drops alice
                // and keeps Bob and Carol, and the is case shows a value with single quotes still
                // matches.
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
                // The three default rows for Disabled_Account users hold attribute names in cell
                // 0.
                Assert.Equal(new[] { "name", "sAMAccountName", "distinguishedName" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                // Cell 2 of row 1 is cleared, cell 3 of row 0 set to 9, and a fourth row added for
                // mail headed E-mail; per the assertions below sAMAccountName is gone, leaving the
                // keys distinguishedName, mail, name and the headers dn, E-mail, Name.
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
            // GetAvailCols puts [ALL] before the table's headers.
            Assert.Equal(new[] { "[ALL]", "dn", "E-mail", "Name" }, ReportEngines.GetAvailCols(ObjectType.User, AvailableFilters.Disabled_Account, true));
        }

        [Fact]
        public void Columns_applied_to_all_are_the_columns_of_every_scope()
        {
            using (var dialog = new FormReportColumns(AvailableFilters.Disabled_Account, ObjectType.Computer, true))
            {
                dialog.Show();
                Field<DataGridView>(dialog, "dgvCols").Rows[0].Cells[2].Value = false;
                // btnGlobal_Click saves the choice for all scopes: read back for an OU scope not
                // used anywhere else here, the computer columns after row 0 was cleared are just
                // distinguishedName.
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
            // One row with a comma and double quotes in the name and commas in the dn, so each
            // format's escaping is put to the test.
            table.Rows.Add("Bob, \"the\" Sample", "bob", "CN=Bob Sample,OU=Staff," + Sample.Base);

            // Result blocks until the export task ends; the file is named after the filter and
            // lands in the Exports folder.
            string path = ReportEngines.SaveToFile(null, table, type).Result;

            Assert.StartsWith(Path.Combine(CommonVariables.DataFolder, "Exports", "Disabled Account "), path);
            switch (type)
            {
                case ReportEngines.SaveType.CSV:
                    // CSV quotes a field that holds a comma or quote and doubles the inner quotes,
                    // so the name gains outer quotes and each inner quote becomes two; the dn is
                    // quoted for its commas, which also shows Sample.Base as the two DC parts.
                    Assert.Equal(new[] { "Name,Logon Name,dn", "\"Bob, \"\"the\"\" Sample\",bob,\"CN=Bob Sample,OU=Staff,DC=sample,DC=test\"" }, File.ReadAllLines(path));
                    break;
                case ReportEngines.SaveType.HTML:
                    // HTML writes the quotes as &quot; entities.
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
        public void An_export_that_no_program_opens_leaves_the_screen_with_the_file_path()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                // Exported without a report run; the label shows the path and the host form stays
                // shown.
                string path = Export(screen, "cSVToolStripMenuItem");

                Assert.Equal("Saved to " + path, Field<Label>(screen, "lblResult").Text);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void An_export_is_named_and_titled_after_the_report_the_screen_shows()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                // radioButton5 is Password Expired Users; both the file name and the HTML title
                // follow the report the screen shows.
                RunReport(screen, "radioButton5");
                string path = Export(screen, "hTMLToolStripMenuItem");

                Assert.StartsWith("Password Expired Users ", Path.GetFileName(path));
                Assert.Contains("<title>Password Expired Users</title>", File.ReadAllText(path));
            }
        }

        [Fact]
        public void The_search_box_is_wide_enough_to_show_what_is_typed()
        {
            // A wide form leaves the tool strip room; the search box must be at least 140 pixels
            // wide.
            using (var form = new Form { Width = 1200 })
            {
                var screen = ShowManagement(form);
                Application.DoEvents();

                Assert.True(Field<ToolStripTextBox>(screen, "tbSearch").Width >= 140);
            }
        }

        [Fact]
        public void The_search_column_list_follows_a_change_of_the_report_columns()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                RunReport(screen, "radioButton2");
                var searchColumn = Field<ToolStripDropDownButton>(screen, "tsbddSearchCols");
                // Item 2 of the column list is Logon Name, after [ALL] and Name.
                Call(screen, "tsbddSearchCols_DropDownItemClicked", searchColumn, new ToolStripItemClickedEventArgs(searchColumn.DropDownItems[2]));
                Assert.Equal("Logon Name", searchColumn.Text);
                // Armed before tsbColumns_Click opens FormReportColumns modally; the timer unticks
                // Logon Name and saves.
                OnDialog<FormReportColumns>(dialog =>
                {
                    Field<DataGridView>(dialog, "dgvCols").Rows[1].Cells[2].Value = false;
                    Call(dialog, "btnSave_Click", null, EventArgs.Empty);
                });
                Call(screen, "tsbColumns_Click", null, EventArgs.Empty);
                WaitFor(() => !Field<BackgroundWorker>(screen, "bgwReports").IsBusy);

                // After the save the list no longer offers Logon Name, and the choice falls back
                // to [ALL] because its column is gone.
                Assert.Equal(new[] { "[ALL]", "Name", "dn" }, searchColumn.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("[ALL]", searchColumn.Text);
            }
        }

        [Fact]
        public void Cancel_in_the_logon_options_keeps_the_report_chosen_before()
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                RunReport(screen, "radioButton2");
                // Armed before radioButton1 is checked, since that report opens the logon options;
                // closing the dialog cancels it.
                OnDialog<FormAdvancedLogon>(dialog => dialog.Close());
                Field<RadioButton>(screen, "radioButton1").Checked = true;

                // After the cancel the earlier radio button, the selected feature and the header
                // all stay on Disabled Users.
                Assert.True(Field<RadioButton>(screen, "radioButton2").Checked);
                Assert.False(Field<RadioButton>(screen, "radioButton1").Checked);
                Assert.Equal(AvailableFilters.Disabled_Account, Field<AvailableFilters>(screen, "_selectfeature"));
                Assert.Equal("Disabled Users", Field<string>(screen, "reportHeader"));
            }
        }

        private const string Alice = "CN=Alice Sample,OU=Staff," + Sample.Base;

        /// <summary>The management screen with one row for Alice selected, its Attributes item mapping the Logon Name column to the attribute.</summary>
        private static List<string> UpdateAliceThroughTheScreen(string attribute, string value)
        {
            using (var form = new Form())
            {
                var screen = ShowManagement(form);
                RunReport(screen, "radioButton2");
                var table = Field<DataTable>(screen, "resultTable");
                // Alice's row carries the test value in its Logon Name column, the column the
                // dialog maps to the attribute.
                table.Rows.Add("Alice Sample", value, Alice);
                var grid = Field<DataGridView>(screen, "dgvReport");
                // Rebinding through null makes the grid show the row added after the report ran.
                grid.DataSource = null;
                grid.DataSource = table;
                Application.DoEvents();
                grid.Rows[0].Selected = true;
                // Armed before the click that opens the mapping dialog: it checks the default
                // rows, keeps one mapping from Logon Name to the attribute, picks add mode and
                // presses OK.
                OnDialog<FormAddRemoveColADObjUpdate>(dialog =>
                {
                    var mapping = Field<DataGridView>(dialog, "dgvAttrs");
                    Assert.Equal(new[] { "Name", "Logon Name", "dn" }, mapping.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                    mapping.Rows.Clear();
                    mapping.Rows.Add("Logon Name", attribute);
                    Field<RadioButton>(dialog, "rbAdd").Checked = true;
                    Field<Button>(dialog, "btnOK").PerformClick();
                });
                // Armed before the click; the result box shows modally during ClickItem, so its
                // text is in the list once that call returns, before the form is disposed.
                var answer = OnMessageBox();
                ClickItem(Field<BindingNavigator>(screen, "bnRightActions"), Field<ToolStripMenuItem>(screen, "tsmiRightAttr"));
                return answer;
            }
        }

        [Fact]
        public void A_mapped_column_value_is_written_to_the_selected_row_s_object()
        {
            // A new GUID makes the value unique, so a description left by another run cannot
            // satisfy the check.
            string note = "Mapped " + Guid.NewGuid().ToString("N");

            var answer = UpdateAliceThroughTheScreen("description", note);

            Assert.Equal(new[] { Alice + ": Successfully Updated Attributes Without Any Error!" }, answer);
            // Reads the attribute back with a base-scope ldapsearch on Alice's entry.
            Assert.Contains("description: " + note, Sample.LdapTool("ldapsearch", "-LLL -b \"" + Alice + "\" -s base description"));
        }

        [Fact]
        public void A_value_the_directory_refuses_is_shown_and_leaves_the_object_as_it_was()
        {
            // A non-numeric value for accountExpires must give one box naming the entry and the
            // attribute, and the entry must not take the text.
            var answer = UpdateAliceThroughTheScreen("accountExpires", "not a number");

            Assert.StartsWith(Alice + ": accountExpires(", Assert.Single(answer));
            Assert.DoesNotContain(Sample.LdapTool("ldapsearch", "-LLL -b \"" + Alice + "\" -s base accountExpires"), l => l.Contains("not a number"));
        }

        [Fact]
        public void A_column_is_added_for_an_attribute_picked_from_the_schema()
        {
            using (var dialog = new FormAddRemoveColADObjUpdate(null, ObjectType.User))
            {
                dialog.Show();
                // Opens the schema picker grid; a double-click on the info row makes it the one
                // mapping row, sets NewColumnsPars and hides the picker.
                Call(dialog, "btnAddColumn_Click", null, EventArgs.Empty);
                var picker = Field<DataGridView>(dialog, "dgvColSearch");
                int info = picker.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Attribute"].Value == "info").Index;
                Call(dialog, "dgvColSearch_CellDoubleClick", picker, new DataGridViewCellEventArgs(0, info));

                Assert.Equal("info", dialog.NewColumnsPars.LdapName);
                Assert.Equal("info", Field<DataGridView>(dialog, "dgvAttrs").Rows.Cast<DataGridViewRow>().Single().Cells["Atribut"].Value);
                Assert.False(picker.Visible);
            }
        }

        [Fact]
        public void Replace_mode_takes_one_attribute_only()
        {
            // Two mappings in replace mode: the warning box is awaited, OK with two rows is
            // refused with DialogResult None, and with the second row removed OK passes, leaving
            // description mapped to Logon Name alone.
            var columns = new Dictionary<string, string> { { "description", "Logon Name" }, { "info", "Name" } };
            using (var dialog = new FormAddRemoveColADObjUpdate(columns, ObjectType.User))
            {
                dialog.Show();
                var warning = OnMessageBox();
                Field<RadioButton>(dialog, "rbReplace").Checked = true;
                WaitFor(() => warning.Count > 0);
                Field<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal(DialogResult.None, dialog.DialogResult);

                Field<DataGridView>(dialog, "dgvAttrs").Rows.RemoveAt(1);
                Field<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(new[] { "Logon Name" }, dialog.DicReplace["description"]);
            }
        }

        [Fact]
        public void The_logon_options_give_the_idle_days_and_the_controllers_that_answer()
        {
            using (var dialog = new FormAdvancedLogon(AvailableFilters.Inactive_Account, ObjectType.User))
            {
                dialog.Show();
                // 45 idle days, then the refresh lists the answering controllers on
                // backgroundWorker1; ReportArg slot 0 must be within a minute of now minus 45
                // days, slot 2 the list holding localhost, and the server box the domain.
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
                // Screen 3 is the reporting home; its counts arrive in the background, so the test
                // waits until the user count leaves 0.
                main.ShowScreen(3);
                var home = (UcMainHome)Field<Panel>(main, "pnlContent").Controls[0];
                WaitFor(() => Field<Label>(home, "lblUserCount").Text != "0");

                Assert.Equal("Domain : sample.test", Field<Label>(home, "lblDomain").Text);
                Assert.Equal("Server : localhost", Field<Label>(home, "lblServer").Text);
                // Users are counted as objectCategory Person with objectClass user.
                Assert.Equal(Sample.Count("(&(objectCategory=Person)(objectClass=user))").ToString(), Field<Label>(home, "lblUserCount").Text);
                Assert.Equal(Sample.Count("(objectCategory=computer)").ToString(), Field<Label>(home, "lblComputerCount").Text);
                WaitForHome(main);
            }
        }

        [Fact]
        public void The_reporting_home_names_the_controller_of_an_OU_scope()
        {
            // The static scope is set to the Staff OU and reset in finally so later tests see
            // none; the server label holds a placeholder with XXX until the controller is found,
            // then shows its name in capitals.
            CurrentSettings.currentScopeMgmt = new GeneralLib.ScopeManagement { DomainName = "sample.test", Scope = "OU=Staff," + Sample.Base, ConnectedDC = "localhost", Username = "Administrator@sample.test", Password = "Passw0rd!" };
            try
            {
                using (var form = new Form())
                {
                    var home = new UcMainHome();
                    form.Controls.Add(home);
                    form.Show();
                    WaitFor(() => !Field<Label>(home, "lblServer").Text.Contains("XXX"));

                    Assert.Equal("Server : LOCALHOST", Field<Label>(home, "lblServer").Text);
                }
            }
            finally
            {
                CurrentSettings.currentScopeMgmt = null;
            }
        }

        [Fact]
        public void Each_configuration_entry_of_the_reporting_home_opens_its_page()
        {
            // Maps each entry text to the page type it must open; the keys also serve as the
            // strip's expected item texts in order.
            var pages = new Dictionary<string, Type>
            {
                { "Managed Domains", typeof(UCMainConfigDomain) }, { "AD Property Settings", typeof(UCMainConfigProperties) },
                { "Ad Management", typeof(UCMainConfigData) }, { "Email Settings", typeof(UCMainConfigSMTP) },
                { "Auto Mail Settings", typeof(UCMainConfigNotifications) }, { "Macro Settings", typeof(UCMainMacros) },
            };
            using (var main = new FormStartup())
            {
                main.Show();
                var panel = Field<Panel>(main, "pnlContent");
                foreach (var page in pages)
                {
                    // Shown anew each pass, since a click replaces the home in pnlContent and
                    // disposes it.
                    main.ShowScreen(3);
                    var home = (UcMainHome)panel.Controls[0];
                    var strip = Field<BindingNavigator>(home, "bnConfigs");
                    Assert.True(strip.Visible && Field<Label>(home, "lblHeaderConfig").Visible);
                    Assert.Equal(pages.Keys, strip.Items.Cast<ToolStripItem>().Select(i => i.Text));

                    ClickItem(strip, strip.Items.Cast<ToolStripItem>().Single(i => i.Text == page.Key));
                    Assert.IsType(page.Value, panel.Controls[0]);
                    Assert.True(home.IsDisposed);
                }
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
                // The handler gets the named report button; the management screen takes the home's
                // place, and the wait ends once the header matches and the worker is idle.
                Call(home, "bnReporting_ItemClicked", null, new ToolStripItemClickedEventArgs(Field<ToolStripButton>(home, button)));
                var screen = (UCMainManagement)panel.Controls[0];
                WaitFor(() => Field<Label>(screen, "lblReportTableInfo").Text == report && !Field<BackgroundWorker>(screen, "bgwReports").IsBusy);

                Assert.Equal(report, Field<Label>(screen, "lblReportTableInfo").Text);
                Assert.True(home.IsDisposed);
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
                // A cancelled progress form is put in the screen's private progressForm; its
                // FormClosed handler must set stopped, after which SetRecord adds no row for a
                // late result.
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
