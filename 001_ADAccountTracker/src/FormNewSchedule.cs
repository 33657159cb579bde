using System;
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
        public FormNewSchedule()
        {
            InitializeComponent();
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

        private void btnScope_Click(object sender, EventArgs e)
        {
          

        }

        private void btnselect_Click(object sender, EventArgs e)
        {
            
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
         

        }

       
        private void ScheduleStatus(AccPwdAlertInfo alert)
        {
           
        }

        /// <summary>
        /// All UI Validation will happen in this method
        /// </summary>
        /// <returns>If UI Validation Failed false will be returned</returns>
        private bool UIValidation()
        {
            
            // Always returns true, so a save is never blocked by UI validation.
            return true;
        }

        /// <summary>
        /// Method to validate the credential from UI.
        /// </summary>
        /// <returns></returns>
        private bool UICredentialValidation()
        {
            // Always returns true, so the credential check never rejects a value.
            return true;
        }

        /// <summary>
        /// Fills the Alert information from User Interface.  
        /// </summary>
        /// <returns></returns>
        private AccPwdAlertInfo GetAlertMgmtFromUI()
        {

            // Always returns null; a caller that uses the result without checking it will fail.
            return null;
        }

        /// <summary>
        /// Sets the AlertMgmt information to User Interface.
        /// </summary>
        /// <param name="AlertInfo"></param>
        private void SetToUI(AccPwdAlertInfo AlertInfo)
        {

        }
        /// <summary>
        /// Event triggers when checked or unchecked the password expiration.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void cbPassexpAlert_CheckedChanged(Object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Event triggers when checked or unchecked the account expiration.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void cbAccexpAlert_CheckedChanged(Object sender, EventArgs e)
        {

        }

        /// <summary>
        /// To fill the multi selection combobox from menustrip right click values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsRightClick_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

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
          
        }

        /// <summary>
        /// Password Message content Event
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void lnkPassContentOption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
          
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
            
        }
        private void bgwCheck_DoWork(object sender, DoWorkEventArgs e)
        {
          
        }

        private void bgwCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           
        }

        /// <summary>
        /// Event for Adding the selected attributes to the seperate listbox
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">EventArgs Event Argument</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Event for removing the selected attributes from the seperate listbox
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">EventArgs Event Argument</param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
         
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
        }

        private void ResetAccandPassAlert(AccPwdAlertInfo alert)
        {
           

        }

        private void btnReset_Click(object sender, EventArgs e)
        {
           

        }

        private void gbRunAs_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            DrawLine(sender, e.Graphics, Color.DarkBlue, 2, DashStyle.Solid);
        }

        private void lnklbllastTriggerSummary_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only the loading indicator is shown here; nothing in this handler hides it again.
            picLoading.Visible = true;
        }

        private void lnklblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Like the summary link, this only shows the loading indicator and never hides it.
            picLoading.Visible = true;
        }
    }
}
