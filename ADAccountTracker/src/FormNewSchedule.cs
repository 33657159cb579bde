using System;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.DirectoryServices;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using GeneralLib;
using CommonLibrary;
using Helper;
using System.ComponentModel;
using BELLARIAExportLib;

using BELLARIADesktopControlsLib;
using GeneralLib.Install;

namespace ADAccountTracker
{
    public partial class FormNewSchedule : FormBase
    {
        /// <summary>The scope the schedule is for: the current one, "" for the current domain.</summary>
        private readonly string scope = CurrentSettings._currentScope ?? string.Empty;

        public FormNewSchedule()
        {
            InitializeComponent();
            InitializeToUI();
        }

        /// <summary>
        /// content menustrip right click loadaction 
        /// </summary>
        private void CmsRightClickLoadActions()
        {
                // Clearing first keeps repeated calls from adding a second pair of entries to the
                // menu.
                cmsRightClick.Items.Clear();
                // The two entries are added as plain text, so the click handler can only tell them
                // apart by their text; renaming either one here means changing that handler to
                // match.
                cmsRightClick.Items.Add("Select All");
                cmsRightClick.Items.Add("Clear All");


        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            // Each Paint handler draws the same 2-pixel solid dark-blue line on its own control.
            // The line is redrawn on every paint, so it stays visible after the control is resized
            // or uncovered.
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        /// <summary>Lists the scope and the OUs under it, read from the directory.</summary>
        private void btnScope_Click(object sender, EventArgs e)
        {
            try
            {
                var scopeMgmt = CurrentSettings.currentScopeMgmt;
                using (var root = scopeMgmt == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password))
                using (var searcher = new DirectorySearcher(root, "(objectClass=organizationalUnit)", new[] { "distinguishedName" }))
                using (SearchResultCollection found = searcher.FindAll())
                {
                    cbScope.Items.Clear();
                    foreach (SearchResult ou in found)
                        cbScope.Items.Add(ou.Properties["distinguishedName"][0].ToString());
                }
            }
            catch (Exception ex)
            {
                lblSummary.Text = "The scope cannot be read: " + ex.Message;
            }
        }

        private void btnselect_Click(object sender, EventArgs e)
        {
            UICredentialValidation();
        }

        /// <summary>Saves the schedule and arms it when the service runs.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!UIValidation() || !UICredentialValidation())
                return;
            AccPwdAlertInfo alert = GetAlertMgmtFromUI();
            string message;
            if (!ExpireAlertTriggerUtil.SaveAndStartAlertSchedule(alert, out message))
            {
                lblSummary.Text = "The schedule was not saved.";
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>Shows when the schedule runs next and last ran, and the state of the service that runs it.</summary>
        private void ScheduleStatus(AccPwdAlertInfo alert)
        {
            lblSummary.Text = string.Format("Next run: {0:g}{1}\nService: {2}", ExpireAlertTriggerUtil.GetNextRun(alert),
                alert.LastRun == DateTime.MinValue ? string.Empty : string.Format(", last run: {0:g}", alert.LastRun), ServiceHelpUtil.GetServiceState());
        }

        /// <summary>
        /// All UI Validation will happen in this method
        /// </summary>
        /// <returns>If UI Validation Failed false will be returned</returns>
        private bool UIValidation()
        {
            string error = null;
            if (!cbAccexpAlert.Checked && !cbPassexpAlert.Checked)
                error = "Choose the account or the password expiration alert, or both.";
            else if (cbScope.Text.Trim().Length == 0)
                error = "Choose the scope or OU.";
            else if (Recipients().Any(mail => !Utility.ValidateEmailAddress(mail)))
                error = "An administrator mail address is not valid.";
            lblSummary.Text = error ?? string.Empty;
            return error == null;
        }

        private string[] Recipients()
        {
            return txtTargetMails.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(mail => mail.Trim()).ToArray();
        }

        /// <summary>
        /// Method to validate the credential from UI.
        /// </summary>
        /// <returns></returns>
        private bool UICredentialValidation()
        {
            string error = CheckCredentials(txtUserName.Text, txtPassword.Text);
            lblCredStatus.Text = error ?? "Credentials verified.";
            return error == null;
        }

        /// <summary>
        /// Binds to the scope with the run-as account; none runs as the program's identity. Gives the reason it
        /// cannot, or null.
        /// </summary>
        internal static string CheckCredentials(string user, string password)
        {
            if (user.Trim().Length == 0)
                return null;
            var scopeMgmt = CurrentSettings.currentScopeMgmt;
            try
            {
                using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain())
                using (var entry = new DirectoryEntry(scopeMgmt == null ? "LDAP://" + domain.Name : string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scopeMgmt.Scope), user, password))
                {
                    var bound = entry.NativeObject;
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Fills the Alert information from User Interface.  
        /// </summary>
        /// <returns></returns>
        private AccPwdAlertInfo GetAlertMgmtFromUI()
        {
            var alert = new AccPwdAlertInfo
            {
                TargetDomain = scope,
                ManagedScope = cbScope.Text.Trim(),
                UserName = txtUserName.Text.Trim(),
                Password = txtPassword.Text,
                SendTime = new[] { (int)nudHour.Value, (int)nudMinute.Value },
                IsNeedAccExpAlert = cbAccexpAlert.Checked,
                IsNeedPassExpAlert = cbPassexpAlert.Checked,
                IsNotNeedChildContUsers = chkChildOUs.Checked,
                TargetMailIds = Recipients().ToList(),
                MailAttribute = lbSelectedAttrs.Items.Cast<string>().ToList(),
                AdminMailSubject = txtAdminSubject.Text,
                AdminMailContent = txtAlertMsg.Text,
            };
            alert.AccAlertInfo.ExpiredDays = (int)nudAccDays.Value;
            alert.AccAlertInfo.MailSubject = txtAccSubject.Text;
            alert.AccAlertInfo.MailContent = txtAccContent.Text;
            alert.PassAlertInfo.ExpiredDays = (int)nudPassDays.Value;
            alert.PassAlertInfo.MailSubject = txtPassSubject.Text;
            alert.PassAlertInfo.MailContent = txtPassContent.Text;
            if (alert.IsNeedAccExpAlert)
                alert.AlertTypes.Add(AlertType.Account.ToString());
            if (alert.IsNeedPassExpAlert)
                alert.AlertTypes.Add(AlertType.Password.ToString());
            return alert;
        }

        /// <summary>
        /// Sets the AlertMgmt information to User Interface.
        /// </summary>
        /// <param name="AlertInfo"></param>
        private void SetToUI(AccPwdAlertInfo AlertInfo)
        {
            cbScope.Text = AlertInfo.ManagedScope ?? string.Empty;
            txtUserName.Text = AlertInfo.UserName ?? string.Empty;
            txtPassword.Text = AlertInfo.Password ?? string.Empty;
            nudHour.Value = AlertInfo.SendTime[0];
            nudMinute.Value = AlertInfo.SendTime[1];
            cbAccexpAlert.Checked = AlertInfo.IsNeedAccExpAlert;
            cbPassexpAlert.Checked = AlertInfo.IsNeedPassExpAlert;
            chkChildOUs.Checked = AlertInfo.IsNotNeedChildContUsers;
            txtTargetMails.Text = string.Join("; ", AlertInfo.TargetMailIds);
            lbSelectedAttrs.Items.Clear();
            lbSelectedAttrs.Items.AddRange(AlertInfo.MailAttribute.Cast<object>().ToArray());
            lbMailAttrs.Items.Clear();
            lbMailAttrs.Items.AddRange(new[] { "mail", "userPrincipalName", "otherMailbox", "proxyAddresses" }.Except(AlertInfo.MailAttribute).Cast<object>().ToArray());
            nudAccDays.Value = AlertInfo.AccAlertInfo.ExpiredDays;
            txtAccSubject.Text = AlertInfo.AccAlertInfo.MailSubject ?? string.Empty;
            txtAccContent.Text = AlertInfo.AccAlertInfo.MailContent ?? string.Empty;
            nudPassDays.Value = AlertInfo.PassAlertInfo.ExpiredDays;
            txtPassSubject.Text = AlertInfo.PassAlertInfo.MailSubject ?? string.Empty;
            txtPassContent.Text = AlertInfo.PassAlertInfo.MailContent ?? string.Empty;
            txtAdminSubject.Text = AlertInfo.AdminMailSubject ?? string.Empty;
            txtAlertMsg.Text = AlertInfo.AdminMailContent ?? string.Empty;
            pnlAccExpiration.Enabled = cbAccexpAlert.Checked;
            pnlPassExpiration.Enabled = cbPassexpAlert.Checked;
        }
        /// <summary>
        /// Event triggers when checked or unchecked the password expiration.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void cbPassexpAlert_CheckedChanged(Object sender, EventArgs e)
        {
            pnlPassExpiration.Enabled = cbPassexpAlert.Checked;
        }

        /// <summary>
        /// Event triggers when checked or unchecked the account expiration.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void cbAccexpAlert_CheckedChanged(Object sender, EventArgs e)
        {
            pnlAccExpiration.Enabled = cbAccexpAlert.Checked;
        }

        /// <summary>
        /// To fill the multi selection combobox from menustrip right click values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsRightClick_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // "Select All" turns both alerts on, "Clear All" both off.
            cbAccexpAlert.Checked = cbPassexpAlert.Checked = e.ClickedItem.Text == "Select All";
        }

        /// <summary>
        /// To set default or UI value in textbox
        /// </summary>
        private void SetDefaultOrSavedText()
        {
            // Trim makes a message of only spaces or line breaks count as empty, so it is replaced
            // too; any other text, even a single character, is kept unchanged.
            if (txtAlertMsg.Text.Trim().Length == 0)
            {
                // The default text is applied only when the box is blank, so a saved or typed
                // message is never overwritten.
                txtAlertMsg.Text = GlbConstants.globalDefinedValue;
            }            
        } 

        /// <summary>
        /// Event Triggers when source DropDown  visising.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void cmsDropDown_Opening(object sender, CancelEventArgs e)
        {
            
            
        }

        /// <summary>
        /// OU Ou opyions Event. 
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void lnkAccSubOption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
                // The account and password option links share this one menu, so its entries apply
                // the same way from either link. MousePosition is in screen coordinates, which is
                // what Show expects here.
                cmsRightClick.Show(MousePosition);
        }

        /// <summary>
        /// Account Message content Event.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void lnkAccContentOption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var macros = new MacroDialog())
                macros.ShowDialog(this);
        }

        /// <summary>
        /// Password Message content Event
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void lnkPassContentOption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lnkAccContentOption_LinkClicked(sender, e);
        }

        /// <summary>
        /// User Ou option Event
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void lnkPassSubOption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
                // This opens the same menu as the account option link, at the current cursor
                // position.
                cmsRightClick.Show(MousePosition);
        }

      


        /// <summary>
        /// Event for Credential validation.
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">LinkLabelLinkClicked Event Argument</param>
        private void lbllinkverifycredentials_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (bgwCheck.IsBusy)
                return;
            lblCredStatus.Text = "Verifying...";
            bgwCheck.RunWorkerAsync(new[] { txtUserName.Text, txtPassword.Text });
        }
        private void bgwCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            var credentials = (string[])e.Argument;
            e.Result = CheckCredentials(credentials[0], credentials[1]);
        }

        private void bgwCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblCredStatus.Text = (string)e.Result ?? "Credentials verified.";
        }

        /// <summary>
        /// Event for Adding the selected attributes to the seperate listbox
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">EventArgs Event Argument</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            MoveSelected(lbMailAttrs, lbSelectedAttrs);
        }

        private static void MoveSelected(ListBox from, ListBox to)
        {
            if (from.SelectedItem == null)
                return;
            to.Items.Add(from.SelectedItem);
            from.Items.Remove(from.SelectedItem);
        }

        /// <summary>
        /// Event for removing the selected attributes from the seperate listbox
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">EventArgs Event Argument</param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            MoveSelected(lbSelectedAttrs, lbMailAttrs);
        }

        private void gbgeneral_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void pnlAccExpiration_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void pnlPassExpiration_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void pnlRunAs_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void gbSummary_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void pnlmailattribute_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void FormNewSchedule_Load(object sender, EventArgs e)
        {
            // The load is recorded with the performance meter before the page keys are saved, so
            // the measurement does not include those registry writes.
            PerformanceMeterInvoker(PerfKey.Formnewschedule, FormId.FormNewScheduleId, FormState.FormLoaded, FactoryId.Perfmeterfactory);

            // These three calls record which page is current in the object, schedule and report
            // areas, so the application can return to the same place later.
            FormManager.GblRegManage.SavePage(SavePageKey.Adobjpage, SavePageKey.ADObjTrackerNAD);
            FormManager.GblRegManage.SavePage(SavePageKey.Schdpage, SavePageKey.ADObjTrackerNewCPA);
            FormManager.GblRegManage.SavePage(SavePageKey.ReportPage, SavePageKey.ADObjLogManagementNA);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
           
               
                // Only a Yes answer closes the dialog; No leaves it open with every field as
                // entered. Abort rather than Cancel lets the caller tell a confirmed discard apart
                // from other ways the form can close.
                if (MessageBox.Show("Confirm that you want to cancel and go back?\r\n\r\nAny changes made to this schedule will be reset", GlbConstants.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Setting DialogResult on a modal form closes it, so no explicit Close call is
                    // needed here.
                    DialogResult = DialogResult.Abort;
                }
        }


        /// <summary>
        /// Initialize the all the fields from UI.
        /// </summary>
        private void InitializeToUI()
        {   
            CmsRightClickLoadActions();
            string saved = ExpireAlertTriggerUtil.LoadConfiguredAlertSchedule(scope);
            AccPwdAlertInfo alert = saved.Length == 0 ? new AccPwdAlertInfo { TargetDomain = scope, MailAttribute = { "mail" } } : AccPwdAlertInfo.ConvertStringToInstance(saved);
            if (saved.Length == 0)
                ResetAccandPassAlert(alert);
            SetToUI(alert);
            SetDefaultOrSavedText();
            ScheduleStatus(alert);
        }

        /// <summary>The account and password alerts as they are before any is set: a week ahead, with their macros.</summary>
        private void ResetAccandPassAlert(AccPwdAlertInfo alert)
        {
            alert.AccAlertInfo = new AlertInfo { Type = AlertType.Account.ToString(), ExpiredDays = 7, MailSubject = "Your account expires soon", MailContent = "Your account expires on [AccountExpirationDate]." };
            alert.PassAlertInfo = new AlertInfo { Type = AlertType.Password.ToString(), ExpiredDays = 7, MailSubject = "Your password expires soon", MailContent = "Your password expires in [DaysUntilPasswordExpiration] days, on [PasswordExpirationDate]." };
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            AccPwdAlertInfo alert = GetAlertMgmtFromUI();
            ResetAccandPassAlert(alert);
            SetToUI(alert);
        }

        private void gbRunAs_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        /// <summary>Shows the log of the schedule's last run.</summary>
        private void lnklbllastTriggerSummary_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The loading indicator shows while the log is found and opened.
            picLoading.Visible = true;
            string log = System.IO.Path.Combine(ServiceHelpUtil.GetScheduleAlertFolder(scope), "Log.html");
            if (System.IO.File.Exists(log))
                new FormWeb(new Uri(log)).Show(this);
            else
                lblSummary.Text = "The schedule has not run yet.";
            picLoading.Visible = false;
        }

        private void lnklblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The loading indicator shows while the saved schedule is read again.
            picLoading.Visible = true;
            string saved = ExpireAlertTriggerUtil.LoadConfiguredAlertSchedule(scope);
            ScheduleStatus(saved.Length == 0 ? GetAlertMgmtFromUI() : AccPwdAlertInfo.ConvertStringToInstance(saved));
            picLoading.Visible = false;
        }
    }
}
