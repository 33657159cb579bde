/*
 * Builds a fixed-size dialog for one Alert schedule at run time, placing each labelled field on
 * its own row with a shared y cursor and filling the fields from the alert passed in. Frequency,
 * subject and account-status values are clamped into the choices the controls offer. The Pick
 * buttons search the directory and list the values found in a context menu; a chosen value
 * replaces the OU or is added to the leave-out names. OK runs Accept, which checks the name and
 * days, builds a new Alert into _bBusiness and closes with OK; Cancel closes without setting it.
 */
using System;
using System.DirectoryServices;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ADAccountTracker.Business.ObjectHelpers;
using ADAccountTracker.DataAccessLayer;
using BELLARIADesktopControlsLib;

namespace ADAccountTracker
{
    /// <summary>Adds or changes an alert schedule of the schedules list; the OU and the users left out are picked from the directory.</summary>
    public class FormAlertDetails : FormBase
    {
        public TextBox txtName, txtEmail, txtDaysMin, txtDaysMax, txtEmailMessage, txtOrganizationUnit, txtCommaSeparatedSamAccountNames;
        public RadioButton rbDaily, rbWeekly, rbMonthly, rbQuarterly, rbSemiAnnually, rbAnnually;
        public NumericUpDown nmFrequency, nmTimeHours, nmTimeMins;
        public Label lblAddRemoveRecipients;
        /// <summary>The schedule as the dialog gives it back on OK.</summary>
        public Alert _bBusiness;

        /// <summary>
        /// DropDownList stops typed text, so each selection is one of the listed items and the
        /// index maps straight onto the Query and UserStatus numbers.
        /// </summary>
        private readonly ComboBox cbQuery = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbUserStatus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtRecipient = new TextBox();
        private readonly ContextMenuStrip cmsPick = new ContextMenuStrip();

        /// <summary>What the alert is about: 0 account expiration, 1 password expiration.</summary>
        public int query
        {
            // SelectedIndex is -1 while nothing is selected; the constructor always selects an
            // item, so a value read after construction is 0 or 1.
            get { return cbQuery.SelectedIndex; }
            // The setter accepts only an index that is in the list, so callers must pass 0 or 1,
            // as the constructor's clamp does.
            set { cbQuery.SelectedIndex = value; }
        }

        /// <summary>Which accounts: 0 all, 1 enabled, 2 disabled.</summary>
        public int userStatus
        {
            // The constructor always selects an item here too, so the value read is 0, 1 or 2.
            get { return cbUserStatus.SelectedIndex; }
        }

        public FormAlertDetails(string title, Alert alert, DataAccess dataAccess)
        {
            Text = title;
            ClientSize = new Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // y is the top of the next row. The row helper advances it by 28, so a control placed
            // at y - 28 after a call sits on the row just added.
            int y = 10;
            Func<string, Control, int, Control> row = (label, control, width) =>
            {
                // The label is set 3 pixels lower than its control so that its text lines up with
                // the text in the box.
                Add(this, new Label { Text = label }, 10, y + 3, 130);
                Add(this, control, 140, y, width);
                y += 28;
                return control;
            };
            txtName = (TextBox)row("Name:", new TextBox { Text = alert.Name }, 360);
            txtEmail = (TextBox)row("Sender:", new TextBox { Text = alert.Email }, 360);
            txtDaysMin = (TextBox)row("From days:", new TextBox { Text = alert.DaysMin.ToString() }, 60);
            // A missing upper bound shows as an empty box, and Accept turns an empty box back into
            // null.
            txtDaysMax = (TextBox)row("To days:", new TextBox { Text = alert.DaysMax == null ? "" : alert.DaysMax.ToString() }, 60);
            var frequency = (FlowLayoutPanel)row("Frequency:", new FlowLayoutPanel { Height = 48 }, 370);
            // The frequency panel is 48 high, so the extra 24 plus the row's 28 keeps the next row
            // below it.
            y += 24;
            rbDaily = new RadioButton { Text = "Daily", AutoSize = true };
            rbWeekly = new RadioButton { Text = "Weekly", AutoSize = true };
            rbMonthly = new RadioButton { Text = "Monthly", AutoSize = true };
            rbQuarterly = new RadioButton { Text = "Quarterly", AutoSize = true };
            rbSemiAnnually = new RadioButton { Text = "Semi-annually", AutoSize = true };
            rbAnnually = new RadioButton { Text = "Annually", AutoSize = true };
            var frequencies = new[] { rbDaily, rbWeekly, rbMonthly, rbQuarterly, rbSemiAnnually, rbAnnually };
            frequency.Controls.AddRange(frequencies);
            // Frequency 1 to 6 picks button 0 to 5, and values outside that range are clamped: 0
            // gives Daily, 9 gives Annually, 3 gives Monthly.
            frequencies[Math.Max(1, Math.Min(6, alert.Frequency)) - 1].Checked = true;
            nmFrequency = (NumericUpDown)row("Occurs:", new NumericUpDown { Minimum = 1, Maximum = 31, Value = Math.Max(1, alert.Occurs) }, 60);
            nmTimeHours = (NumericUpDown)row("At hour:", new NumericUpDown { Maximum = 23, Value = alert.Hour }, 60);
            // The minutes box is placed by hand, not through the row helper, so it shares the hour
            // row (y - 28) beside the hour box.
            nmTimeMins = new NumericUpDown { Maximum = 59, Value = alert.Minute };
            Add(this, nmTimeMins, 210, y - 28, 60);
            txtRecipient = (TextBox)row("Recipients:", txtRecipient, 270);
            var btnAddRecipient = Add(this, new Button { Text = "Add" }, 420, y - 28, 80);
            lblAddRemoveRecipients = (Label)row("", new Label { Text = alert.Recipients ?? "" }, 360);
            btnAddRecipient.Click += (s, e) =>
            {
                // Blank input is ignored. RemoveEmptyEntries drops stray separators, so "a;;b"
                // plus "c" becomes "a;b;c"; a name already in the list is added again. The box is
                // cleared either way.
                if (txtRecipient.Text.Trim().Length > 0)
                    lblAddRemoveRecipients.Text = string.Join(";", lblAddRemoveRecipients.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Concat(new[] { txtRecipient.Text.Trim() }));
                txtRecipient.Text = "";
            };
            txtEmailMessage = (TextBox)row("Message:", new TextBox { Text = alert.EmailMessage }, 360);
            cbQuery.Items.AddRange(new object[] { "Account expiration", "Password expiration" });
            row("About:", cbQuery, 200);
            query = Math.Max(0, Math.Min(1, alert.Query));
            cbUserStatus.Items.AddRange(new object[] { "All accounts", "Enabled accounts", "Disabled accounts" });
            row("Accounts:", cbUserStatus, 200);
            cbUserStatus.SelectedIndex = Math.Max(0, Math.Min(2, alert.UserStatus));
            txtOrganizationUnit = (TextBox)row("OU:", new TextBox { Text = alert.OU }, 270);
            // The OU picker lists organizational units by distinguishedName, and the chosen one
            // replaces the OU text.
            Add(this, new Button { Text = "Pick..." }, 420, y - 28, 80).Click += (s, e) => Pick("(objectClass=organizationalUnit)", "distinguishedName", picked => txtOrganizationUnit.Text = picked);
            txtCommaSeparatedSamAccountNames = (TextBox)row("Leave out:", new TextBox { Text = alert.ExcludeUsers }, 270);
            // The user picker lists sAMAccountNames and adds the chosen one to the comma list,
            // dropping empty entries, so "x,,y" plus "z" gives "x,y,z".
            Add(this, new Button { Text = "Pick..." }, 420, y - 28, 80).Click += (s, e) => Pick("(&(objectCategory=person)(objectClass=user))", "sAMAccountName",
                picked => txtCommaSeparatedSamAccountNames.Text = string.Join(",", txtCommaSeparatedSamAccountNames.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Concat(new[] { picked })));
            var btnOK = Add(this, new Button { Text = "OK" }, 340, y + 6, 80);
            var btnCancel = Add(this, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, 425, y + 6, 80);
            // The final height comes from y after all rows, which leaves room for the buttons
            // placed at y + 6.
            ClientSize = new Size(520, y + 40);
            // OK has no DialogResult of its own, so the dialog stays open when Accept rejects the
            // input.
            btnOK.Click += (s, e) => Accept();
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>Offers the objects of the OU given (else of the domain) that the filter finds, by that attribute.</summary>
        private void Pick(string filter, string attribute, Action<string> picked)
        {
            // Clearing the menu removes the items of an earlier pick.
            cmsPick.Items.Clear();
            string ou = txtOrganizationUnit.Text.Trim();
            // A non-empty OU narrows only the user search. The OU search always starts at the
            // current domain, so the OU list does not depend on what is already typed in the OU
            // box.
            using (var root = ou.Length > 0 && attribute != "distinguishedName" ? new DirectoryEntry("LDAP://" + ou) : System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry())
            using (var searcher = new DirectorySearcher(root, filter, new[] { attribute }))
            using (SearchResultCollection found = searcher.FindAll())
            {
                foreach (SearchResult result in found)
                {
                    // value is declared inside the loop, so each menu item's handler captures its
                    // own value and not the last one found.
                    string value = result.Properties[attribute][0].ToString();
                    cmsPick.Items.Add(value, null, (s, e) => picked(value));
                }
            }
            // MousePosition is in screen coordinates and is converted so that the menu opens where
            // the pointer is.
            cmsPick.Show(this, PointToClient(MousePosition));
        }

        /// <summary>A schedule needs a name, and whole numbers of days.</summary>
        private void Accept()
        {
            int min, max;
            // An empty From box counts as 0 and an empty To box is allowed. "abc" in either box,
            // or a blank name, brings up the warning.
            if (txtName.Text.Trim().Length == 0 || !int.TryParse(txtDaysMin.Text.Trim() == "" ? "0" : txtDaysMin.Text.Trim(), out min) || (txtDaysMax.Text.Trim() != "" && !int.TryParse(txtDaysMax.Text.Trim(), out max)))
            {
                MessageBox.Show(this, "Give the schedule a name, and the days as whole numbers.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning without setting DialogResult keeps the dialog open with the user's
                // input.
                return;
            }
            // Same order as in the constructor, so the checked button's index + 1 gives back the
            // 1-6 Frequency value.
            var frequencies = new[] { rbDaily, rbWeekly, rbMonthly, rbQuarterly, rbSemiAnnually, rbAnnually };
            _bBusiness = new Alert
            {
                Name = txtName.Text.FullTrim(), Email = txtEmail.Text.FullTrim(), DaysMin = min, DaysMax = txtDaysMax.Text.Trim() == "" ? (int?)null : int.Parse(txtDaysMax.Text.Trim()),
                Frequency = Array.FindIndex(frequencies, rb => rb.Checked) + 1, Occurs = (int)nmFrequency.Value, Hour = (int)nmTimeHours.Value, Minute = (int)nmTimeMins.Value,
                Recipients = lblAddRemoveRecipients.Text, EmailMessage = txtEmailMessage.Text, Query = query, OU = txtOrganizationUnit.Text, UserStatus = userStatus,
                ExcludeUsers = txtCommaSeparatedSamAccountNames.Text,
            };
            // Setting DialogResult on a modal form closes it, and _bBusiness is already filled.
            DialogResult = DialogResult.OK;
        }
    }
}
