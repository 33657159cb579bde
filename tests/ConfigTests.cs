/*
 * Drives the configuration screens of the tracker as a user would. Each test places a page or
 * dialog in a shown form, sets its private controls and invokes its private handlers by name
 * through Field and Call, then checks what the settings classes load back from the data folder.
 * The constructor gives every test an empty sample data folder and no current scope, so settings
 * saved by one test do not reach another. The domain and mail tests talk to a live directory on
 * localhost and to a local SMTP server, whose port and log come from environment variables.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ADAccountTracker;
using CommonLibrary;
using GeneralLib;
using GeneralLib.DesktopControls;
using Helper;
using Xunit;
using static Tests.ManagementTests;

namespace Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every one. Both static
        /// scope fields are cleared because UseSelected in the scope test makes a scope current for
        /// the whole process.
        /// </summary>
        public ConfigTests()
        {
            Sample.NewDataFolder();
            CurrentSettings.currentScopeMgmt = null;
            CurrentSettings._currentScope = null;
        }

        /// <summary>
        /// Docks the page to fill the form, shows the form and pumps pending window messages once,
        /// so load handlers and layout have run before the test touches any control. The same page
        /// is returned so calls can chain, as in Show(form, new UCMainConfigSMTP()).
        /// </summary>
        internal static T Show<T>(Form form, T page) where T : Control
        {
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            form.Show();
            Application.DoEvents();
            return page;
        }

        /// <summary>
        /// The page a configuration screen is showing is read as the first control of its pnlMain
        /// panel, so this relies on the screen keeping a single page there.
        /// </summary>
        private static Control ShownPage(UCMainConfig config)
        {
            return Field<Panel>(config, "pnlMain").Controls[0];
        }

        [Fact]
        public void Configuration_opens_on_the_page_asked_and_again_on_the_page_last_shown()
        {
            using (var main = new FormStartup())
            using (var form = new Form())
            {
                main.Show();
                // UCMainConfig(4) asks for a page by index, and the assertion pins index 4 to the
                // data columns page.
                var config = Show(form, new UCMainConfig(4));
                Assert.IsType<UCMainConfigData>(ShownPage(config));

                // ShowScreen(2) puts a new configuration screen into pnlContent without asking for
                // a page, so it has to reopen the page that the previous screen left as the last
                // one shown.
                main.ShowScreen(2);
                Assert.IsType<UCMainConfigData>(ShownPage((UCMainConfig)Field<Panel>(main, "pnlContent").Controls[0]));
                WaitForHome(main);
            }
        }

        [Fact]
        public void A_scope_checked_against_the_domain_gets_its_controller_and_is_saved()
        {
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigDomain());
                var grid = Field<DataGridView>(page, "dgvScopes");
                // The cells are domain, scope, controller, user and password; the controller is
                // left empty, so the check has to find one in the domain.
                grid.Rows.Add("sample.test", "OU=Staff," + Sample.Base, "", "Administrator@sample.test", "Passw0rd!");
                grid.CurrentCell = grid.Rows[0].Cells[0];

                Call(page, "CheckSelected");
                // On success the status names the controller found, in upper case.
                Assert.Equal("Connected to LOCALHOST", Field<Label>(page, "lblStatus").Text);
                Call(page, "Save");

                var saved = DomainSettings.Load().Scopes.Single();
                // Load gives back the controller that the check filled in and the password in
                // readable form.
                Assert.Equal(new[] { "OU=Staff," + Sample.Base, "LOCALHOST", "Passw0rd!" }, new[] { saved.Scope, saved.ConnectedDC, saved.Password });
                // The file on disk must not hold the password as it was typed.
                Assert.DoesNotContain("Passw0rd!", File.ReadAllText(Path.Combine(CommonVariables.DataFolder, "Domains.xml")));

                // UseSelected makes this row the current scope, which is what the constructor's
                // reset keeps out of later tests.
                Call(page, "UseSelected");
                Assert.Equal("OU=Staff," + Sample.Base, CurrentSettings.currentScopeMgmt.Scope);
            }
        }

        [Theory]
        [InlineData("localhost", "Administrator@sample.test", "wrong", "Not connected: The user name or password is incorrect.")]
        [InlineData("nosuchdc.invalid", "Administrator@sample.test", "Passw0rd!", "Not connected: The server is not operational.")]
        [InlineData("localhost", "", "Passw0rd!", "Fill in the domain, the scope and the user name.")]
        public void Checking_a_scope_says_why_it_cannot_be_worked_in(string controller, string user, string password, string status)
        {
            // The three cases are a wrong password, a controller name that cannot resolve, and an
            // empty user name, which gets a fill-in message instead of a connection error.
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigDomain());
                var grid = Field<DataGridView>(page, "dgvScopes");
                grid.Rows.Add("sample.test", Sample.Base, controller, user, password);
                grid.CurrentCell = grid.Rows[0].Cells[0];

                Call(page, "CheckSelected");

                // StartsWith, since a connection message may carry more detail after the fixed
                // text.
                Assert.StartsWith(status, Field<Label>(page, "lblStatus").Text);
                // A failed check must not rewrite the controller cell.
                Assert.Equal(controller, grid.Rows[0].Cells[2].Value);
            }
        }

        [Fact]
        public void The_scope_dialog_saves_the_scopes_in_the_order_listed()
        {
            // A domain scope with controller and credentials is saved first; the dialog's scopes
            // carry only a domain and a scope, and they take their controller and password from it
            // when saved.
            new DomainSettings { Scopes = { new ScopeManagement { DomainName = "sample.test", Scope = "OU=Staff," + Sample.Base, ConnectedDC = "localhost", Username = "Administrator@sample.test", Password = "Passw0rd!" } } }.Save();
            var current = new ScopeManagement();
            current.Scopes.Add(new ScopeType { DomainName = "sample.test", Scope = "OU=Staff," + Sample.Base });
            using (var dialog = new FormNewScopeManagement("Scope Priority"))
            {
                dialog.SetToUI(current);
                dialog.Show();
                // Types a second scope, adds it at the end, moves it up above the first and
                // confirms.
                Field<TextBox>(dialog, "txtScope").Text = "OU=Groups," + Sample.Base;
                Call(dialog, "btnAdd_Click", null, EventArgs.Empty);
                Call(dialog, "btnUp_Click", null, EventArgs.Empty);
                Call(dialog, "btnOk_Click", null, EventArgs.Empty);
                // Waits until the OK handler has set the dialog result before the saved settings
                // are read.
                WaitFor(() => dialog.DialogResult == DialogResult.OK);

                Assert.Equal("Scope Priority", Field<Label>(dialog, "lblHeader").Text);
            }

            var saved = DomainSettings.Load().Scopes;
            // After the move Groups comes before Staff, and that order reaches the file.
            Assert.Equal(new[] { "OU=Groups," + Sample.Base, "OU=Staff," + Sample.Base }, saved.Select(s => s.Scope));
            // Both entries take the saved scope's controller, in upper case as the domain check
            // gives it, and the first also takes its password.
            Assert.Equal(new[] { "LOCALHOST", "LOCALHOST" }, saved.Select(s => s.ConnectedDC));
            Assert.Equal("Passw0rd!", saved[0].Password);
        }

        [Fact]
        public void A_test_mail_reaches_the_SMTP_server_through_the_saved_settings()
        {
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigSMTP());
                Field<TextBox>(page, "txtHost").Text = "127.0.0.1";
                // The SMTP server's port comes from SMTP_PORT, or 2525 when that is not set.
                Field<NumericUpDown>(page, "numPort").Value = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");
                Field<TextBox>(page, "txtSender").Text = "tracker@sample.test";
                Field<TextBox>(page, "txtTestTo").Text = "admin@sample.test";
                // Saved before sending, so the test mail has to go through the stored settings.
                Call(page, "Save");
                Call(page, "SendTestMail");

                Assert.Equal("Mail sent successfully.", Field<Label>(page, "lblStatus").Text);
            }

            Assert.Equal("tracker@sample.test", CurrentSettings.MailServerSettings.SenderId);
            // SMTP_LOG names the file the local server writes received mail to; it is polled
            // because the server may write after the send has returned.
            string log = Environment.GetEnvironmentVariable("SMTP_LOG");
            WaitFor(() => File.ReadAllText(log).Contains("Subject: Test mail from AD Account Tracker"));
            Assert.Contains("Subject: Test mail from AD Account Tracker", File.ReadAllText(log));
        }

        [Fact]
        public void The_SMTP_page_wants_a_server_and_a_sender()
        {
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigSMTP());
                Field<TextBox>(page, "txtHost").Text = "127.0.0.1";
                // Only a host is filled in, so Save must refuse with a status message and store
                // nothing, which Load(null) shows by returning null.
                Call(page, "Save");

                Assert.Equal("Fill in the SMTP server and the sender address.", Field<Label>(page, "lblStatus").Text);
                Assert.Null(MailServerConfiguration.Load(null));
            }
        }

        [Fact]
        public void An_action_notice_is_saved_and_handed_to_the_helper()
        {
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigNotifications());
                // Edits the DisableUser notice, then switches the combo to AccountCtl before
                // saving, so the switch has to keep the edits made for DisableUser.
                Field<ComboBox>(page, "cmbAction").SelectedItem = ADAction.DisableUser;
                Field<CheckBox>(page, "cbSend").Checked = true;
                Field<TextBox>(page, "txtAttribute").Text = "mail";
                Field<TextBox>(page, "txtSubject").Text = "Your account";
                Field<TextBox>(page, "txtBody").Text = "It was disabled.";
                Field<ComboBox>(page, "cmbAction").SelectedItem = ADAction.AccountCtl;
                Call(page, "Save");
            }

            // The notify arguments come as send flag, attribute, a null third item, subject and
            // body.
            Assert.Equal(new object[] { true, "mail", null, "Your account", "It was disabled." }, MailContentSettings.Load(false, null).GetNotifyArgs(ADAction.DisableUser));
            // AccountCtl was never edited, so it is not sent.
            Assert.Equal(false, MailContentSettings.Load(false, null).GetNotifyArgs(ADAction.AccountCtl)[0]);
        }

        [Fact]
        public void The_first_action_s_notice_survives_opening_the_page()
        {
            // A page opened on default settings shows mail as the attribute of the first action.
            using (var form = new Form())
                Assert.Equal("mail", Field<TextBox>(Show(form, new UCMainConfigNotifications()), "txtAttribute").Text);
            var saved = MailContentSettings.Load(false, null);
            // Changes the AccountCtl notice outside the page. The page then opens on it, and
            // saving must write back what the page loaded rather than defaults.
            saved.Notices[ADAction.AccountCtl] = new MailContent { Send = true, Subject = "Changed", Body = "Your account changed." };
            saved.Save(false, null);

            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigNotifications());
                // The body shown is AccountCtl's, so that is the action the page opens on.
                Assert.Equal("Your account changed.", Field<TextBox>(page, "txtBody").Text);
                Call(page, "Save");
            }

            Assert.Equal("Your account changed.", MailContentSettings.Load(false, null).Notices[ADAction.AccountCtl].Body);
        }

        [Fact]
        public void A_tab_added_in_the_tab_configuration_is_saved_with_its_attributes()
        {
            using (var dialog = new FormAttrConfig(ObjectType.User))
            {
                dialog.Show();
                var template = Field<ListBox>(dialog, "lbTemplate");
                // Items are found with IndexOf on a new ADPropertyParameters, which relies on
                // parameters comparing equal by property name.
                foreach (string name in new[] { "mail", "telephoneNumber" })
                    template.SetSelected(template.Items.IndexOf(new ADPropertyParameters { PropertyName = name }), true);
                // Adds the selected attributes, names the tab Contact and adds it with them.
                Call(dialog, "btnAddAttr_Click", null, EventArgs.Empty);
                Field<ComboBox>(dialog, "cmbTabs").Text = "Contact";
                Call(dialog, "btnAddTab_Click", null, EventArgs.Empty);

                var page = Field<TabControl>(dialog, "tcMain").TabPages["Contact"];
                Assert.IsType<ucAttribute>(page.Controls[0]);
                // The new tab holds a ucAttribute first and a dgvSummary grid that lists the two
                // attributes in the order selected.
                Assert.Equal(new[] { "mail", "telephoneNumber" }, page.Controls.Cast<Control>().OfType<DataGridView>().Single(g => g.Name == "dgvSummary").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["cAttribute"].Value));
                Call(dialog, "btnSaveTop_Click", null, EventArgs.Empty);
            }

            // A new ADPropertiesConfiguration reads the saved tabs back, which shows that the tab
            // and its attributes reached storage.
            using (var conf = new ADPropertiesConfiguration(true))
                Assert.Equal(new[] { "mail", "telephoneNumber" }, conf.GetTabs().Single(t => t.Name == "Contact").Properties);
        }

        [Fact]
        public void The_attributes_offered_are_those_of_the_domain_s_schema()
        {
            // Counts attributeSchema entries one level under the schema container.
            // pr=1000/noprompt pages through all results, 1.1 asks for no attributes, and each
            // entry gives one dn: line.
            int inSchema = Sample.LdapTool("ldapsearch", "-LLL -E pr=1000/noprompt -b CN=Schema,CN=Configuration," + Sample.Base + " -s one (objectClass=attributeSchema) 1.1").Count(l => l.StartsWith("dn:"));

            using (var properties = new ADProperties())
            {
                // ADProperties must offer every schema attribute, no more and no fewer.
                Assert.Equal(inSchema, properties.Keys.Count);
                // Matched by equality on the property name, as in the tab test.
                Assert.Contains(new ADPropertyParameters { PropertyName = "sAMAccountName" }, properties.Keys);
            }
        }

        [Fact]
        public void The_tab_list_gives_back_the_tabs_in_their_new_order_and_names()
        {
            // Starts with Personal, then Account.
            using (var dialog = new FormAttrTab(new System.Collections.Generic.Dictionary<string, string> { { "Personal", "mail" }, { "Account", "sAMAccountName" } }))
            {
                dialog.Show();
                var list = Field<ListView>(dialog, "lvTabs");
                // Selects Account and moves it up, then adds a third tab and renames it by calling
                // the label-edit handler directly.
                list.Items[1].Selected = true;
                Call(dialog, "btnUp_Click", null, EventArgs.Empty);
                Call(dialog, "btnAdd_Click", null, EventArgs.Empty);
                var rename = new LabelEditEventArgs(2, "Contact");
                Call(dialog, "lvTabs_AfterLabelEdit", list, rename);
                Assert.False(rename.CancelEdit);
                // The handler runs without a real edit, so the list item takes the new label only
                // when the test sets it.
                list.Items[2].Text = rename.Label;

                // Tabs follows the list's order and names, and Personal keeps its attribute after
                // the move.
                Assert.Equal(new[] { "Account", "Personal", "Contact" }, dialog.Tabs.Keys);
                Assert.Equal("mail", dialog.Tabs["Personal"]);
                // The button states show the selection on the last item, which can be removed but
                // not moved down.
                Assert.True(Field<Button>(dialog, "btnRemove").Enabled && !Field<Button>(dialog, "btnDown").Enabled);
            }
        }

        [Theory]
        [InlineData("account", "A tab with this name already exists.")]
        [InlineData("Con/tact", "The tab name is empty or contains invalid characters.")]
        public void A_tab_cannot_be_renamed_to_a_name_in_use_or_with_invalid_characters(string name, string message)
        {
            // account clashes with Account although the case differs, and a slash makes a name
            // invalid; either way the edit is cancelled with one message.
            using (var dialog = new FormAttrTab(new System.Collections.Generic.Dictionary<string, string> { { "Personal", "mail" }, { "Account", "sAMAccountName" } }))
            {
                dialog.Show();
                // shown collects the text of each message box raised from here on.
                var shown = OnMessageBox();
                var rename = new LabelEditEventArgs(0, name);
                Call(dialog, "lvTabs_AfterLabelEdit", Field<ListView>(dialog, "lvTabs"), rename);

                Assert.True(rename.CancelEdit);
                Assert.Equal(new[] { message }, shown);
            }
        }

        [Fact]
        public void The_tab_list_cannot_be_left_empty()
        {
            using (var dialog = new FormAttrTab(new System.Collections.Generic.Dictionary<string, string> { { "Personal", "mail" } }))
            {
                dialog.Show();
                var list = Field<ListView>(dialog, "lvTabs");
                list.Items[0].Selected = true;
                // Removes the only tab, then presses OK.
                Call(dialog, "btnRemove_Click", null, EventArgs.Empty);
                var shown = OnMessageBox();
                Field<Button>(dialog, "ibcOK").PerformClick();

                Assert.Equal(new[] { "Add at least one tab." }, shown);
                // The dialog result stays None, so the dialog does not close without a tab.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
        }

        [Fact]
        public void The_preferences_are_what_the_screens_read()
        {
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigProperties());
                Field<ComboBox>(page, "cmbDoubleClick").SelectedItem = "Reset Password";
                Field<CheckBox>(page, "cbRightClick").Checked = false;
                Field<CheckBox>(page, "cbLoadChart").Checked = false;
                // Cleared first, so the assertion proves that Save sets it and asks the screens to
                // reload.
                IADAccountTracker.GF.NeedRefresh = false;
                Call(page, "Save");
            }

            Assert.Equal("Reset Password", PropertiesPage.GetDoubleClickPref());
            Assert.False(new DisplaySettings().isRightClickActions);
            // IsTrue gives 0 for the stored chart setting, which was unchecked.
            Assert.Equal(0, IADAccountTracker.GF.IsTrue(Settings.ReadString("UCHome_LoadChart")));
            Assert.True(IADAccountTracker.GF.NeedRefresh);
        }

        [Fact]
        public void A_search_setting_becomes_the_filter_the_object_picker_builds()
        {
            using (var form = new Form())
            {
                var page = Show(form, new UCMainConfigSearch());
                // The user editor sits on the first tab, as the User setting read back below
                // shows.
                var editor = Field<TabControl>(page, "tabTypes").TabPages[0].Controls.OfType<UCSearchSettings>().Single();
                var grid = Field<DataGridView>(editor, "dgvQueryData");
                // Adds a query row and ends the grid's edit, so the new row's cells can be set.
                Call(editor, "btnAddQueryAttr_Click", null, EventArgs.Empty);
                grid.EndEdit();
                grid.Rows[0].Cells[0].Value = "sn";
                grid.Rows[0].Cells[1].Value = "StartWith, Exclude";
                // Unchecked, conditions are joined with OR, yet a single condition is written
                // without an (|...) wrapper, as the expected filter shows.
                Field<CheckBox>(editor, "cbSatisfyConditions").Checked = false;
                // Adds mail as a display column headed E-mail and moves it up, giving name, mail,
                // distinguishedName.
                Field<TextBox>(editor, "txtDisplayAttr").Text = "mail=E-mail";
                Call(editor, "btnAddDisAttr_Click", null, EventArgs.Empty);
                editor.MoveUp();
                // The edits mark the page as changed, which enables Save.
                Assert.True(Field<Button>(page, "btnSave").Enabled);
                Call(page, "Save");
            }

            var setting = SearchSetting.Load(null).searchPars[ObjectType.User];
            Assert.Equal(new[] { "name", "mail", "distinguishedName" }, setting.propColList.Keys);
            // For x: StartWith gives (sn=x*), Exclude adds (!(sn=*x*)), and the name contains-test
            // (name=*x*) follows the conditions.
            Assert.Equal("(&(objectClass=User)(objectCategory=User)(sn=x*)(!(sn=*x*))(name=*x*))", ObjectPickerUtil.GetFilterQueryString(setting, "x"));
        }

        [Fact]
        public void The_columns_page_lists_the_columns_of_each_report()
        {
            // Saves custom columns for the computer Deleted_Accounts report, with cn shown as
            // Computer.
            new ReportColumnSettings { ObjType = ObjectType.Computer, AllFeatureColumns = { { AvailableFilters.Deleted_Accounts, new System.Collections.Generic.Dictionary<string, string> { { "cn", "Computer" } } } } }.Save(false, null);
            using (var form = new Form())
            {
                var list = Field<ListView>(Show(form, new UCMainConfigData()), "lvReports");

                // That report is listed as Deleted Computers with the saved column.
                Assert.Equal("Computer", list.Items.Cast<ListViewItem>().Single(i => i.Text == "Deleted Computers").SubItems[1].Text);
                // The first report keeps its default columns.
                Assert.Equal("Name, Logon Name, dn", list.Items[0].SubItems[1].Text);
            }
        }

        [Fact]
        public void The_macros_page_lists_the_macros_of_the_alert_mails()
        {
            using (var form = new Form())
            {
                var list = Field<ListView>(Show(form, new UCMainMacros()), "lvMacros");

                // Both expiration macros must be among the listed macros.
                Assert.Contains("[PasswordExpirationDate]", list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Contains("[AccountExpirationDate]", list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }
    }
}
