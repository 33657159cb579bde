/*
 * Drives the mail body editor FormMailContent, opened for the user disable notice, through its
 * private handlers and fields with the Call and Field helpers of ManagementTests, and reads the
 * body back as list rows. Saved results are checked by reloading MailContentSettings and by
 * reopening the editor; one test edits the same body on the Notifications page in between. Message
 * boxes and dialogs are answered by timers from OnMessageBox, OnDialog and OnForm, each armed
 * before the call that shows them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADAccountTracker;
using CommonLibrary;
using GeneralLib.DesktopControls;
using Xunit;
using static Tests.ConfigTests;
using static Tests.ManagementTests;

namespace Tests
{
    public class MailContentTests
    {
        private readonly string folder;

        public MailContentTests()
        {
            folder = Sample.NewDataFolder();
            // A static field, so a scope left by an earlier test in the same process would
            // otherwise carry into this one.
            CurrentSettings._currentScope = null;
        }

        private static FormMailContent Editor()
        {
            var form = new FormMailContent(ObjectType.User, ADAction.DisableUser, false);
            form.Show();
            return form;
        }

        private static void Menu(FormMailContent form, string item)
        {
            // Invokes the context menu's ItemClicked handler with the named menu item, as a choice
            // from the right-click menu would.
            Call(form, "cmsRightClick_ItemClicked", null, new ToolStripItemClickedEventArgs(Field<ToolStripMenuItem>(form, item)));
        }

        private static string[] Lines(FormMailContent form)
        {
            return Field<ListView>(form, "lvMailContent").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static void Select(FormMailContent form, int index)
        {
            var list = Field<ListView>(form, "lvMailContent");
            // Clearing first leaves only the given row selected when the next menu action runs.
            list.SelectedItems.Clear();
            list.Items[index].Selected = true;
        }

        [Fact]
        public void A_body_edited_and_saved_is_the_notice_the_helper_sends()
        {
            using (var form = Editor())
            {
                // As the final assertions bear out, two additions give blank, New line, New line,
                // blank; row 2 is then edited to the notice text, quoted and moved up, leaving
                // blank, the notice, New line, blank.
                Menu(form, "tsMailContent");
                Menu(form, "tsMailContent");
                Select(form, 2);
                // Armed before tsEdit opens TextEdit; the timer fills the box and sets OK, which
                // closes the dialog.
                OnDialog<TextEdit>(edit =>
                {
                    Field<TextBox>(edit, "tbValue").Text = "Your account is disabled.";
                    edit.DialogResult = DialogResult.OK;
                });
                Menu(form, "tsEdit");
                Menu(form, "tsQuoted");
                Menu(form, "tsUp");
                Call(form, "btnSave_Click", null, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // Slot 4 of the notify arguments holds the body: the quoted row keeps its quotes in
            // the stored text, while the editor row shows it bare.
            Assert.Equal("\"Your account is disabled.\"" + Environment.NewLine + "New line", MailContentSettings.Load(false, null).GetNotifyArgs(ADAction.DisableUser)[4]);
            using (var form = Editor())
                Assert.Equal(new[] { "", "Your account is disabled.", "New line", "" }, Lines(form));
        }

        [Fact]
        public void A_line_saved_on_the_Notifications_page_shows_in_the_editor_and_survives_its_save()
        {
            using (var form = Editor())
            {
                Menu(form, "tsMailContent");
                Select(form, 1);
                Menu(form, "tsBold");
                Call(form, "btnSave_Click", null, EventArgs.Empty);
            }
            using (var host = new Form())
            {
                var page = Show(host, new UCMainConfigNotifications());
                Field<ComboBox>(page, "cmbAction").SelectedItem = ADAction.DisableUser;
                // Appends a line to the stored body on the Notifications page and saves it there,
                // so the reopened editor shows the body as that page stored it.
                Field<TextBox>(page, "txtBody").Text += Environment.NewLine + "Call the help desk.";
                Call(page, "Save");
            }

            using (var form = Editor())
            {
                Assert.Equal(new[] { "", "New line", "Call the help desk.", "" }, Lines(form));
                // Skip(1) passes the blank first row; only the line bolded earlier is shown red,
                // the appended one is not.
                Assert.Equal(new[] { true, false }, Field<ListView>(form, "lvMailContent").Items.Cast<ListViewItem>().Skip(1).Take(2).Select(i => i.ForeColor == Color.Red));
                Call(form, "btnSave_Click", null, EventArgs.Empty);
            }
            // After a save from the editor the stored body is still the two plain lines, with no
            // bold mark in that text.
            Assert.Equal("New line" + Environment.NewLine + "Call the help desk.", MailContentSettings.Load(false, null).GetNotifyArgs(ADAction.DisableUser)[4]);
        }

        [Theory]
        [InlineData(ObjectType.User, ADAction.AccountExpirationSetup)]
        [InlineData(ObjectType.Computer, ADAction.DisableComputer)]
        public void Saving_the_mail_of_an_action_closes_the_editor_with_OK(ObjectType type, ADAction action)
        {
            using (var form = new FormMailContent(type, action, false))
            {
                form.Show();
                // Any message box the save shows for these pairs is closed; disposing the timer at
                // the end of the using stops it acting on later forms.
                using (OnForm(f => f.GetType().Name == "MessageBoxForm", box => box.Close()))
                    Call(form, "btnSave_Click", null, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void Restore_all_shows_the_default_body()
        {
            using (var form = Editor())
            {
                Call(form, "btnRestoreAll_Click", null, EventArgs.Empty);

                var lines = Lines(form);
                Assert.Equal(16, lines.Length);
                Assert.Equal("LAST WARNING: Your account will be disabled ...", lines[1]);
            }
        }

        [Fact]
        public void Administrator_recipients_separated_by_semicolons_or_commas_are_saved()
        {
            using (var form = Editor())
            {
                Field<CheckBox>(form, "cbEnableAdminNotify").Checked = true;
                // Mixed separators with spaces: the stored value drops the space after a separator
                // and keeps each separator as typed.
                Field<TextBox>(form, "tbAdminRecipientValue").Text = "admin@sample.test; help@sample.test,boss@sample.test";
                Call(form, "btnSave_Click", null, EventArgs.Empty);
            }

            var saved = MailContentSettings.Load(false, null);
            Assert.True(saved.EnableAdminNotification);
            Assert.Equal("admin@sample.test;help@sample.test,boss@sample.test", saved.AdminRecipientValue);
        }

        [Fact]
        public void An_administrator_recipient_that_is_no_address_is_refused()
        {
            using (var form = Editor())
            {
                Field<CheckBox>(form, "cbEnableAdminNotify").Checked = true;
                Field<TextBox>(form, "tbAdminRecipientValue").Text = "admin@sample.test;help desk";
                // Armed before the save, whose refusal shows one box; DialogResult stays None so
                // the editor remains open, and nothing is stored.
                var shown = OnMessageBox();
                Call(form, "btnSave_Click", null, EventArgs.Empty);

                Assert.StartsWith("Not saved!", Assert.Single(shown));
                Assert.Equal(DialogResult.None, form.DialogResult);
            }

            Assert.False(MailContentSettings.Load(false, null).EnableAdminNotification);
        }

        [Fact]
        public void A_header_image_is_loaded_as_base64()
        {
            string image = Path.Combine(folder, "header.png");
            using (var bitmap = new Bitmap(4, 4))
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);

            // The expected value is a PNG data URI built from the written file's own bytes.
            Assert.Equal("data:image/png;base64," + Convert.ToBase64String(File.ReadAllBytes(image)), BELLARIAExportLib.B64Helper.LoadImage(image, true));
        }

        [Fact]
        public void The_preview_is_written_to_the_data_folder_and_shown()
        {
            using (var form = Editor())
            {
                Menu(form, "tsMailContent");
                Select(form, 1);
                Menu(form, "tsBold");
                Field<TabControl>(form, "tabControlADMails").SelectedIndex = 4;
                Field<TextBox>(form, "tbDefLanguage").Text = "DA";
                var languages = Field<ComboBox>(form, "cmbLanguages");
                Call(form, "lblHeader_Paint", null, null);
                var shown = OnMessageBox();
                // With no language chosen the preview is refused with one box; once da-DK is
                // picked the page is written to the data folder with the bold line in b tags and
                // shown in a FormWeb, which the test closes.
                Call(form, "btnGlobal_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Missing selection!" }, shown);
                languages.SelectedItem = languages.Items.Cast<System.Globalization.CultureInfo>().First(c => c.Name == "da-DK");
                Call(form, "btnGlobal_Click", null, EventArgs.Empty);

                string page = Path.Combine(folder, "en_da_bellaria.html");
                Assert.Contains("<p><b>New line</b></p>", File.ReadAllText(page));
                Application.OpenForms.OfType<FormWeb>().Single().Close();
            }
        }

        [Fact]
        public void Lines_do_not_move_or_toggle_past_the_ends_of_the_list()
        {
            using (var form = Editor())
            {
                // Restoring gives a known list; Up on row 1, Down on the second-last row, and bold
                // or delete on the blank row 0 must all leave the rows as they were, and row 0
                // must gain no subitem.
                Call(form, "btnRestoreAll_Click", null, EventArgs.Empty);
                var before = Lines(form);
                Select(form, 1);
                Menu(form, "tsUp");
                Select(form, before.Length - 2);
                Menu(form, "tsDown");
                Select(form, 0);
                Menu(form, "tsBold");
                Menu(form, "tsDel");

                Assert.Equal(before, Lines(form));
                Assert.Single(Field<ListView>(form, "lvMailContent").Items[0].SubItems);
            }
        }

        [Fact]
        public void The_diff_shows_the_lines_not_yet_saved()
        {
            using (var form = Editor())
            {
                Menu(form, "tsMailContent");
                Select(form, 1);
                Menu(form, "tsBold");

                // The unsaved line appears with a plus sign and its format in brackets.
                Assert.Equal("+ New line [bold]", Field<TextBox>(form, "tbDiff").Text);
            }
        }

        [Fact]
        public void Without_its_folder_the_lookup_file_is_asked_for_and_the_folder_made()
        {
            // Sets the variable for the whole process, so the editor makes its folder under this
            // test's data folder; choosing the container option then asks for the lookup file with
            // one box.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", folder);
            using (var form = Editor())
            {
                var shown = OnMessageBox();
                Field<RadioButton>(form, "rbLKPContainer").Checked = true;

                Assert.StartsWith("Please place the *.lkp file", Assert.Single(shown));
                Assert.True(Directory.Exists(Path.Combine(folder, "HrOutOfOfficeNotifier")));
            }
        }
    }
}
