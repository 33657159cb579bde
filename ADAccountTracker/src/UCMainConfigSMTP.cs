/*
 * Edits the mail server settings of the current scope. Load fills the fields from the stored
 * configuration. Save and the test mail both build a new configuration from the fields through
 * FromUI, which stops either one and explains why on the shared status label when the server or
 * sender is blank. The test mail uses the fields as they stand, so a server can be tried before it
 * is saved.
 */
using System;
using System.Windows.Forms;
using CommonLibrary;
using GeneralLib;
using GeneralLib.MailUtil;

namespace ADAccountTracker
{
    /// <summary>The SMTP page: the mail server of the current scope, saved, and tried with a test mail.</summary>
    public class UCMainConfigSMTP : UserControl
    {
        private readonly TextBox txtHost = new TextBox();
        /// <summary>
        /// Port 25 is shown when nothing is stored; the maximum matches the highest TCP port.
        /// </summary>
        private readonly NumericUpDown numPort = new NumericUpDown { Maximum = 65535, Value = 25 };
        private readonly TextBox txtLogin = new TextBox();
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox cbSsl = new CheckBox { Text = "Use SSL" };
        private readonly TextBox txtSender = new TextBox();
        private readonly TextBox txtTestTo = new TextBox();
        private readonly Label lblStatus = new Label { AutoSize = true };

        public UCMainConfigSMTP()
        {
            var table = UCMainConfig.NewTable();
            UCMainConfig.AddRow(table, "SMTP server:", txtHost);
            UCMainConfig.AddRow(table, "Port:", numPort);
            UCMainConfig.AddRow(table, "Login:", txtLogin);
            UCMainConfig.AddRow(table, "Password:", txtPassword);
            UCMainConfig.AddRow(table, "", cbSsl);
            UCMainConfig.AddRow(table, "Sender address:", txtSender);
            var btnSave = UCMainConfig.AddRow(table, "", new Button { Text = "Save" });
            UCMainConfig.AddRow(table, "Send a test mail to:", txtTestTo);
            var btnTest = UCMainConfig.AddRow(table, "", new Button { Text = "Send Test Mail" });
            UCMainConfig.AddRow(table, "", lblStatus);
            btnSave.Click += (s, e) => Save();
            btnTest.Click += (s, e) => SendTestMail();
            Controls.Add(table);
            Load += (s, e) => LoadSettings();
        }

        private void LoadSettings()
        {
            // Null means no settings are stored for the scope, and the fields keep their defaults.
            var settings = MailServerConfiguration.Load(CurrentSettings._currentScope);
            if (settings == null)
                return;
            txtHost.Text = settings.HostName;
            // A stored port outside 0 to 65535 makes NumericUpDown throw
            // ArgumentOutOfRangeException here.
            numPort.Value = settings.Port;
            txtLogin.Text = settings.LoginMailId;
            txtPassword.Text = settings.LoginPassword;
            cbSsl.Checked = settings.EnableSSL;
            txtSender.Text = settings.SenderId;
        }

        /// <summary>The settings on the page, or null with the reason when the server or the sender is missing.</summary>
        private MailServerConfiguration FromUI()
        {
            // Whitespace-only text counts as blank; the login and password may be empty.
            if (txtHost.Text.Trim() == "" || txtSender.Text.Trim() == "")
            {
                lblStatus.Text = "Fill in the SMTP server and the sender address.";
                return null;
            }
            // The password is kept untrimmed, so its leading or trailing spaces survive; the other
            // texts are trimmed.
            return new MailServerConfiguration { HostName = txtHost.Text.Trim(), Port = (int)numPort.Value, LoginMailId = txtLogin.Text.Trim(), LoginPassword = txtPassword.Text, EnableSSL = cbSsl.Checked, SenderId = txtSender.Text.Trim() };
        }

        private void Save()
        {
            var settings = FromUI();
            if (settings == null)
                return;
            settings.Save(CurrentSettings._currentScope);
            lblStatus.Text = "Saved.";
        }

        private void SendTestMail()
        {
            var settings = FromUI();
            if (settings == null)
                return;
            // This is checked after FromUI, so a missing server or sender is reported before a
            // missing recipient.
            if (txtTestTo.Text.Trim() == "")
            {
                lblStatus.Text = "Fill in the address the test mail goes to.";
                return;
            }
            var client = new MailClient(settings.HostName, settings.Port, settings.LoginMailId, settings.LoginPassword, settings.EnableSSL);
            string status;
            // The body names the server the mail went through; for example, host "smtp1" with port
            // 587 gives "smtp1:587". Whatever status SendMail hands back is shown as is.
            client.SendMail(settings.SenderId, txtTestTo.Text.Trim(), "Test mail from " + CommonVariables.ApplicationName, "This test mail was sent through " + settings.HostName + ":" + settings.Port + ".", false, out status);
            client.ReleaseResources();
            lblStatus.Text = status;
        }
    }
}
