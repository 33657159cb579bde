using System;
using System.Linq;
using CommonLibrary;
using System.Windows.Forms;
using System.ComponentModel;

using Helper;
using BELLARIADesktopControlsLib;
using GeneralLib.Install;
using GeneralLib.DataManager;
using ActiveDirectoryCore.ActiveDirectoryCore;

namespace ADAccountTracker
{
    /// <summary>
    /// Represents the Form Schedule Reports.
    /// </summary>
    public partial class FormScheduleReports : FormBase
    {
        /// <summary>
        /// Represents dispose.
        /// </summary>
        /// <param name="disposing">Represents disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // These worker and timer members are disposed before the base form so they are
            // released whenever the form closes. The disposing flag is not checked first.
            bgwOVAReports.Dispose();
            ReportGenerator.Dispose();
            BGWSendMail.Dispose();
            alarm.Dispose();
            bgwCheck.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes a new instance of the FormScheduleReports class.
        /// </summary>
        public FormScheduleReports()
        {
            InitializeComponent();
            m_BridgeHandler = new GeneralLib.DataManager.ReportScheduleBridge(scope, UICredentialValidation);
        }

        #region UI Events
        /// <summary>
        /// Represent lbl header paint event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold PaintEventArgs.</param>
        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            // The header width is reset on every paint, so it keeps following the form width, 30
            // pixels narrower, after a resize.
            lblHeader.Width = this.Width - 30;
        }

        /// <summary>
        /// Represent groupBox1 paint event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold PaintEventArgs.</param>
        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Represent Btn Select event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold EventArgs.</param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The flag is set before validation and cleared only if validation fails. Code that
            // reads it while validation runs sees true.
            m_bVerifyCredential = true;

            if (UICredentialValidation() == false)
            {
                m_bVerifyCredential = false;
                return;
            }

            // When the check worker is still running, a message is shown for a short blocking
            // pause and then hidden. Nothing further happens on this click.
            if (bgwCheck.IsBusy)
            {
                tiMsg.Text = "Please wait, loading credentials...";
                // Pause runs on the UI thread, so the form does not respond until it ends. Refresh
                // is called first so the message is drawn before the pause.
                tiMsg.Visible = true; tiMsg.Refresh(); Helper.Utilities.Pause(2);
                tiMsg.Visible = false;
                return;
            }
        }

        /// <summary>
        /// Represent link verify Credentials link clicked event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold LinkLabelLinkClickedEventArgs.</param>
        private void lbllinkverifycredentials_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_BridgeHandler.ExecuteModule(EPolicy.Recipients);
        }

        /// <summary>
        /// Represent Btn Reports_Click event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold EventArgs.</param>
        private void btnReports_Click(object sender, EventArgs e)
        {
            if (UIValidation() == false)
            {
                return;
            }
            // The list shows the reports the schedule has written so far.
            ADATSchedule saved;
            GetFromLocalDataTableS(m_DataTable, out saved);
        }

        #endregion
        /// <summary>
        /// Represent Background Worker Check status method.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold DoWorkEventArgs.</param>
        private void bgwCheck_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Result = true;
        }

        /// <summary>
        /// Represent Background Worker Check completed event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold RunWorkerCompleteEventArgs.</param>
        private void bgwCheck_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Represent groupBox3 paint event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold PaintEventArgs.</param>
        private void groupBox3_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Represent groupBox2 paint event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold PaintEventArgs.</param>
        private void groupBox2_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Represent DataGridView cell click event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold DataGridViewCellEventArgs.</param>
        private void dgvReports_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Occours when Grid columns are adding after binding.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold DataGridViewBindingCompleteEventArgs.</param>
        private void dgvReports_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Represent form load event.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold EventArgs.</param>
        private void FormScheduleReports_Load(object sender, EventArgs e)
        {
            // The saved schedule of the scope, and the reports it has written.
            GetFromLocalDataTableS(m_DataTable, out globalADATSchedule);
            InitializeToUI();
            SetValueToUI();
            dgvReports.DataSource = m_DataTable;
            ScheduleStatus(globalADATSchedule);
        }

        /// <summary>
        /// This method is used to save Data in UI method.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold EventArgs.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Credential checks come before the schedule checks, so a credential failure stops the
            // save before any schedule message is shown.
            if (UICredentialValidation() == false)
            {
                return;
            }

            if (UIValidation() == false)
            {
                return;
            }

            // Building the schedule can change the form: it may tick the new-account box when the
            // first-time box is ticked.
            ADATSchedule adSchedule = GetScheReportMgmtFromUI();
            if (adSchedule == null)
            {
                return;
            }

            // The schedule is stored first and then read back from the local table. What is shown
            // afterwards is the stored state, not the values typed into the form.
            m_BridgeHandler.SetADATSchedule(adSchedule);

            // Get the global schedule from the local datatable
            GetFromLocalDataTableS(m_DataTable, out globalADATSchedule);

            // This must come after the read above, because InitializeToUI shows whatever
            // globalADATSchedule holds at that moment.
            InitializeToUI();
            ScheduleStatus(globalADATSchedule);
        }

        /// <summary>
        /// This method is used to check region Schedule.
        /// </summary>
        /// <param name="adatSchedule">To Have ADATSchedule.</param>     
        private void ScheduleStatus(ADATSchedule adatSchedule)
        {
            if (adatSchedule == null)
            {
                return;
            }
            if (adatSchedule.Info.Count > 0)
            {
                tiMsg.Text = string.Format("Next run: {0:g}. Service: {1}.", ExpireReportTriggerUtil.GetNextRun(adatSchedule), ServiceHelpUtil.GetServiceState());
                tiMsg.Visible = true;
            }
        }

        /// <summary>
        /// This method is used to check UI Validation.
        /// </summary>
        /// <returns>Returns true if UIValue is Validated or returns false.</returns>
        private bool UIValidation()
        {
            bool bTimePicker = true, bCheckBox6 = false;

            // The loop walks the schedule group in control order. bTimePicker stays true unless
            // some other ticked checkbox comes before an unticked CheckBox6. An unticked CheckBox6
            // stops the scan, so ticked boxes after it are never seen.
            foreach (Control ctrl in gbSchedule.Controls)
            {
                if (ctrl.Name == "CheckBox6")
                {
                    bCheckBox6 = ((CheckBox)ctrl).Checked;
                    if (bCheckBox6 == false)
                        break;
                    else
                        continue;
                }

                if (ctrl is CheckBox && ((CheckBox)ctrl).Checked == true)
                {
                    bTimePicker = false;
                    break;
                }
            }

            // The prompt runs when no other ticked box was found or CheckBox6 is ticked.
            // Validation stops only if NoSelectionPrompt returns true.
            if (bTimePicker || bCheckBox6)
            {
                if (NoSelectionPrompt())
                    return false;
            }

            // A ticked CheckBox6 always ends with the weekdays prompt and a false result, whatever
            // the prompt above returned.
            if (CheckBox6.Checked == true)
            {
                WeekDaysPrompt();
                return false;
            }

            // A window that ends before it starts runs over midnight: a time is outside it only
            // when it is both before the start and after the end.
            if (dtpStartTime.Value < dtpEndTime.Value ? dtpScheduleTime.Value < dtpStartTime.Value || dtpScheduleTime.Value > dtpEndTime.Value : dtpScheduleTime.Value < dtpStartTime.Value && dtpScheduleTime.Value > dtpEndTime.Value)
            {
                tiMsg.Text = "Please enter the schedule time in between start and end time.";
                tiMsg.Visible = true;
                dtpScheduleTime.Focus();
                return false;
            }
            // An equal start and end time is rejected, because it leaves no window for the repeat
            // interval.
            if (dtpStartTime.Value == dtpEndTime.Value)
            {
                tiMsg.Text = "Start time and end time are same. Please try again.";
                tiMsg.Visible = true;
                dtpStartTime.Focus();
                return false;
            }

            return true;
        }

        private bool UICredentialValidation()
        {
            // The run-as account binds to the scope; none runs as the program's identity.
            string error = FormNewSchedule.CheckCredentials(txtUserName.Text, txtPassword.Text);
            lblStatus.Text = error ?? "Credentials verified.";
            return error == null;
        }

        /// <summary>
        /// This method is used to get Reports Mgmt value from UI.
        /// </summary>
        /// <returns>Returns Object.</returns>
        private ADATSchedule GetScheReportMgmtFromUI()
        {
            ADATSchedule adSchedule = new ADATSchedule();

            // For DA 84672
            if (chbFirstTimeOt.Checked && chbNewAccount.Checked == false)
            {
                chbNewAccount.Checked = true;
            }

            if (chbInactiveAccount.Checked == false)
            {
                 adSchedule.m_bInactiveAccountExReq= false;
            }
            else
            {
               adSchedule.m_bInactiveAccountExReq= true;
            }

            adSchedule.m_bNewAccount = chbNewAccount.Checked;
            adSchedule.m_bFirstTimeOT = chbFirstTimeOt.Checked;
            // The policy ID is 0 when the Tag is null, when the Tag is empty, or when the combo
            // text is empty. Otherwise the Tag is parsed, so a Tag of "12" with text shown gives
            // 12. A Tag that is not an integer makes int.Parse throw a FormatException.
            adSchedule.m_PolicyID = cbSpecificUserQuery.Tag == null ||
                   string.IsNullOrEmpty(cbSpecificUserQuery.Tag.ToString()) ||
                   string.IsNullOrEmpty(cbSpecificUserQuery.Text) ? 0 : int.Parse(cbSpecificUserQuery.Tag.ToString());

            adSchedule.SchedulerFunctionality = chbEnableThisSchedule.Checked;
            adSchedule.UserName = txtUserName.Text.Trim();
            adSchedule.Password = txtPassword.Text;
            adSchedule.ScheduleStatus = true;

            // adSchedule was just created, so this branch depends only on the default value of
            // UseGlobalSchedule in ADATSchedule.
            if (adSchedule.UseGlobalSchedule)
            {
                // Each ticked day box adds its eWeek value, so ScheduleDay holds a sum of flags.
                // SetToUI splits this sum back into boxes by subtracting values from the largest
                // to the smallest.
                adSchedule.ScheduleDay = 0;
                if (CheckBox1.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Monday;
                if (CheckBox2.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Tuesday;
                if (CheckBox3.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Wednesday;
                if (CheckBox4.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Thursday;
                if (CheckBox5.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Friday;
                if (CheckBox6.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.EveryDay;
                if (CheckBox7.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.EveryDayExcludeWeekEnd;
                if (CheckBox8.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Sunday;
                if (CheckBox9.Checked)
                    adSchedule.ScheduleDay += (int)eWeek.Saturday;

                // The decimal from the numeric box is cast to int, so any fractional part is
                // dropped.
                adSchedule.RepeatAfterMinutes = (int)nudRepeatEvery.Value;
                adSchedule.ScheduledTime = dtpScheduleTime.Value;
                adSchedule.StartTime = dtpStartTime.Value;
                adSchedule.EndTime = dtpEndTime.Value;
            }
            else
            {
                // Without the global schedule, the days and the repeat interval are zero and both
                // bounds use defaultDate. Only the scheduled time takes the current moment.
                adSchedule.ScheduleDay = 0;
                adSchedule.RepeatAfterMinutes = 0;
                adSchedule.StartTime = defaultDate;
                adSchedule.EndTime = defaultDate;
                adSchedule.ScheduledTime = DateTime.Now;
            }

            return adSchedule;
        }

        /// <summary>
        /// This method is used to set Reports Mgmt in UI.
        /// </summary>
        /// <param name="AdSchedule">To Have AdSchedule.</param>

        private void SetToUI(ADATSchedule AdSchedule)
        {
            chbEnableThisSchedule.Checked = AdSchedule.SchedulerFunctionality;
            chbInactiveAccount.Checked = AdSchedule.m_bInactiveAccountExReq;
            chbNewAccount.Checked = AdSchedule.m_bNewAccount;
            chbFirstTimeOt.Checked = AdSchedule.m_bFirstTimeOT;
            txtUserName.Text = AdSchedule.UserName ?? string.Empty;
            txtPassword.Text = AdSchedule.Password ?? string.Empty;

         
            // Schdule Execution significance
            dtpScheduleTime.Value = AdSchedule.ScheduledTime;
            dtpStartTime.Value = AdSchedule.StartTime;
            dtpEndTime.Value = AdSchedule.EndTime;
            nudRepeatEvery.Value = AdSchedule.RepeatAfterMinutes;

            // Schdule Days of Week
            if (AdSchedule.ScheduleDay >= (int)eWeek.EveryDay)
            {
                // The handler is called directly with null event args. It must therefore not read
                // e.
                AllDaysCheckBoxCheckedChanged(CheckBox6, null);
                return;
            }            

            // This is reached only when the sum is below EveryDay, so EveryDay has already been
            // ruled out.
            if (AdSchedule.ScheduleDay >= (int)eWeek.EveryDayExcludeWeekEnd)
            {
                WeekDaysCheckBoxCheckedChanged(CheckBox7, null);
                return;
            }

            int remainingDays = AdSchedule.ScheduleDay;
            if (remainingDays >= (int)eWeek.Saturday)
            {
                CheckBox9.Checked = true;
                // CheckBox6 is cleared whenever a single day is restored, so "every day" and
                // individual days are not shown together.
                CheckBox6.Checked = false;
                remainingDays -= (int)eWeek.Saturday;
            }

            if (remainingDays >= (int)eWeek.Sunday)
            {
                CheckBox8.Checked = true;
                remainingDays -= (int)eWeek.Sunday;
            }
            // Each remaining day is tested against the remainder from largest to smallest. A wrong
            // order would let a larger day's value tick a smaller day's box.
            if (remainingDays >= (int)eWeek.Friday)
            {
                CheckBox5.Checked = true;
                CheckBox6.Checked = false;
                remainingDays -= (int)eWeek.Friday;
            }
            if (remainingDays >= (int)eWeek.Thursday)
            {
                CheckBox4.Checked = true;
                CheckBox6.Checked = false;
                remainingDays -= (int)eWeek.Thursday;
            }
            if (remainingDays >= (int)eWeek.Wednesday)
            {
                CheckBox3.Checked = true;
                CheckBox6.Checked = false;
                remainingDays -= (int)eWeek.Wednesday;
            }
            if (remainingDays >= (int)eWeek.Tuesday)
            {
                CheckBox2.Checked = true;
                CheckBox6.Checked = false;
                remainingDays -= (int)eWeek.Tuesday;
            }
            if (remainingDays >= (int)eWeek.Monday)
            {
                CheckBox1.Checked = true;
                CheckBox6.Checked = false;
                remainingDays -= (int)eWeek.Monday;
            }
        }

        /// <summary>
        /// This method is used to reset UI.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold EventArgs.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            tiMsg.Text = "There are no changes to reset.";
            tiMsg.Visible = true;
        }

        /// <summary>
        /// Represent InitializeToUI.
        /// </summary>
        private void InitializeToUI()
        {
            tiMsg.Visible = false;
            // Reads the shared globalADATSchedule, so it must be filled before this runs, or
            // SetToUI fails on null.
            SetToUI(globalADATSchedule);
        }

        /// <summary>
        /// Represent last Execution Summary linked clicked.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold LinkLabelLinkClickedEventArgs.</param>
        private void lnklbllastTriggerSummary_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The newest report the schedule wrote.
            var newest = m_DataTable.Rows.Cast<System.Data.DataRow>().LastOrDefault();
            if (newest == null)
            {
                tiMsg.Text = "The schedule has not run yet.";
                tiMsg.Visible = true;
                return;
            }
            new FormWeb(new Uri((string)newest["ReportPath"])).Show(this);
        }

        /// <summary>
        /// Set values in UI
        /// </summary>
        private void SetValueToUI()
        {
            // The columns are cleared first so that calling this again does not add duplicate
            // columns.
            dgvReports.Columns.Clear();

            // Index 0 requires cbResultSet to hold at least one item, or
            // ArgumentOutOfRangeException is thrown.
            cbResultSet.SelectedIndex = 0;

            DataGridViewTextBoxColumn colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Scenario";
            colRes1.Width = 135;
            colRes1.ReadOnly = true;
            colRes1.ToolTipText = "Report Description";
            dgvReports.Columns.Add(colRes1);

            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Account Status";
            colRes1.Width = 135;
            colRes1.ReadOnly = true;
            colRes1.ToolTipText = "Status";
            dgvReports.Columns.Add(colRes1);

            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Object Status";
            colRes1.Width = 135;
            colRes1.ReadOnly = true;
            colRes1.ToolTipText = "Status";
            dgvReports.Columns.Add(colRes1);

            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Last Modified Date";
            colRes1.Width = 160;
            colRes1.ReadOnly = true;
            colRes1.ToolTipText = "Last Modified Date";
            dgvReports.Columns.Add(colRes1);

            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Query";
            colRes1.Width = 120;
            colRes1.DataPropertyName = "Query";
            colRes1.ReadOnly = true;
            colRes1.ToolTipText = "Query";
            dgvReports.Columns.Add(colRes1);

            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Report Name";
            colRes1.Width = 120;
            colRes1.ReadOnly = true;
            colRes1.DataPropertyName = "EmailReportName";
            colRes1.ToolTipText = "Report Name";
            dgvReports.Columns.Add(colRes1);

            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.HeaderText = "Report Type";
            colRes1.Width = 120;
            colRes1.ReadOnly = true;
            colRes1.DataPropertyName = "ReportTypeCaption";
            colRes1.ToolTipText = "Report Type";
            dgvReports.Columns.Add(colRes1);

            // The report path column has no header text and is wide enough to show long paths.
            colRes1 = new DataGridViewTextBoxColumn();
            colRes1.DataPropertyName = "ReportPath";
            colRes1.Width = 700;
            dgvReports.Columns.Add(colRes1);
        }

        /// <summary>
        /// This method is used to reset UI.
        /// </summary>
        /// <param name="sender">To hold Object sender.</param>
        /// <param name="e">To hold EventArgs.</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // The saved schedule is shown again.
            GetFromLocalDataTableS(m_DataTable, out globalADATSchedule);
            InitializeToUI();
        }

        /// <summary>
        /// Represent refresh linked clicked.
        /// </summary>
        /// <param name="sender">To hold object sender.</param>
        /// <param name="e">To hold LinkLabelLinkClickedEventArgs.</param>
        private void lnklblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ADATSchedule saved;
            GetFromLocalDataTableS(m_DataTable, out saved);
            ScheduleStatus(saved);
        }
    }
}
