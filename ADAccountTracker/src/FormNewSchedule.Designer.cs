using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ADAccountTracker
{
    partial class FormNewSchedule
    {
        private Label lblHeader, lblCredStatus, lblSummary;
        private GroupBox gbgeneral, groupBox1, gbRunAs, gbSummary;
        private Panel pnlAccExpiration, pnlPassExpiration, pnlRunAs, pnlmailattribute;
        private ComboBox cbScope;
        private Button btnScope, btnselect, btnOK, btnCancel, btnReset, btnAdd, btnRemove;
        private NumericUpDown nudHour, nudMinute, nudAccDays, nudPassDays;
        private TextBox txtTargetMails, txtAccSubject, txtAccContent, txtPassSubject, txtPassContent, txtUserName, txtPassword, txtAdminSubject, txtAlertMsg;
        private CheckBox cbAccexpAlert, cbPassexpAlert, chkChildOUs;
        private LinkLabel lnkAccSubOption, lnkPassSubOption, lnkAccContentOption, lnkPassContentOption, lbllinkverifycredentials, lnklbllastTriggerSummary, lnklblRefresh;
        private ListBox lbMailAttrs, lbSelectedAttrs;
        private ContextMenuStrip cmsRightClick;
        private BackgroundWorker bgwCheck;
        private PictureBox picLoading;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.cmsRightClick = new ContextMenuStrip(this.components);
            this.bgwCheck = new BackgroundWorker();
            this.lblHeader = new Label { Text = "Account and password expiration alerts", Dock = DockStyle.Top, Height = 30, Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold) };

            this.gbgeneral = Add(this, new GroupBox { Text = "General", Height = 110 }, 10, 36, 610);
            Add(gbgeneral, new Label { Text = "Scope or OU:" }, 10, 22, 90);
            this.cbScope = Add(gbgeneral, new ComboBox(), 100, 20, 360);
            this.btnScope = Add(gbgeneral, new Button { Text = "Load" }, 470, 19, 60);
            this.btnselect = Add(gbgeneral, new Button { Text = "Check" }, 535, 19, 60);
            Add(gbgeneral, new Label { Text = "Send at:" }, 10, 52, 90);
            this.nudHour = Add(gbgeneral, new NumericUpDown { Maximum = 23 }, 100, 50, 50);
            this.nudMinute = Add(gbgeneral, new NumericUpDown { Maximum = 59 }, 155, 50, 50);
            this.chkChildOUs = Add(gbgeneral, new CheckBox { Text = "Leave out the users of child containers" }, 220, 50, 300);
            Add(gbgeneral, new Label { Text = "Admin mails:" }, 10, 82, 90);
            this.txtTargetMails = Add(gbgeneral, new TextBox(), 100, 80, 495);

            this.groupBox1 = Add(this, new GroupBox { Text = "Alerts", Height = 150 }, 10, 150, 610);
            this.cbAccexpAlert = Add(groupBox1, new CheckBox { Text = "Account expiration" }, 10, 18, 150);
            this.lnkAccSubOption = Add(groupBox1, new LinkLabel { Text = "Options" }, 170, 22, 60);
            this.lnkAccContentOption = Add(groupBox1, new LinkLabel { Text = "Macros" }, 240, 22, 60);
            this.pnlAccExpiration = Add(groupBox1, new Panel { Height = 52 }, 10, 40, 590);
            this.nudAccDays = Add(pnlAccExpiration, new NumericUpDown { Maximum = 365 }, 0, 2, 50);
            this.txtAccSubject = Add(pnlAccExpiration, new TextBox(), 60, 2, 525);
            this.txtAccContent = Add(pnlAccExpiration, new TextBox(), 0, 26, 585);
            this.cbPassexpAlert = Add(groupBox1, new CheckBox { Text = "Password expiration" }, 10, 92, 150);
            this.lnkPassSubOption = Add(groupBox1, new LinkLabel { Text = "Options" }, 170, 96, 60);
            this.lnkPassContentOption = Add(groupBox1, new LinkLabel { Text = "Macros" }, 240, 96, 60);
            this.pnlPassExpiration = Add(groupBox1, new Panel { Height = 52 }, 10, 112, 590);
            this.groupBox1.Height = 168;
            this.nudPassDays = Add(pnlPassExpiration, new NumericUpDown { Maximum = 365 }, 0, 2, 50);
            this.txtPassSubject = Add(pnlPassExpiration, new TextBox(), 60, 2, 525);
            this.txtPassContent = Add(pnlPassExpiration, new TextBox(), 0, 26, 585);

            this.pnlmailattribute = Add(this, new Panel { Height = 70 }, 10, 322, 610);
            Add(pnlmailattribute, new Label { Text = "Mail attributes:" }, 0, 0, 95);
            this.lbMailAttrs = Add(pnlmailattribute, new ListBox { Height = 60 }, 100, 0, 200);
            this.btnAdd = Add(pnlmailattribute, new Button { Text = ">" }, 310, 4, 40);
            this.btnRemove = Add(pnlmailattribute, new Button { Text = "<" }, 310, 32, 40);
            this.lbSelectedAttrs = Add(pnlmailattribute, new ListBox { Height = 60 }, 360, 0, 200);

            this.gbRunAs = Add(this, new GroupBox { Text = "Run as", Height = 100 }, 10, 396, 300);
            this.pnlRunAs = Add(gbRunAs, new Panel { Height = 78 }, 6, 16, 288);
            this.txtUserName = Add(pnlRunAs, new TextBox(), 0, 0, 280);
            this.txtPassword = Add(pnlRunAs, new TextBox { PasswordChar = '*' }, 0, 26, 280);
            this.lbllinkverifycredentials = Add(pnlRunAs, new LinkLabel { Text = "Verify credentials" }, 0, 54, 110);
            this.lblCredStatus = Add(pnlRunAs, new Label(), 115, 54, 170);
            this.gbSummary = Add(this, new GroupBox { Text = "Last trigger", Height = 100 }, 320, 396, 300);
            this.lblSummary = Add(gbSummary, new Label { Height = 46 }, 10, 18, 280);
            this.lnklbllastTriggerSummary = Add(gbSummary, new LinkLabel { Text = "Show last trigger" }, 10, 70, 120);
            this.lnklblRefresh = Add(gbSummary, new LinkLabel { Text = "Refresh" }, 140, 70, 60);
            this.picLoading = Add(gbSummary, new PictureBox { Image = Properties.Resources.wait, Visible = false, Height = 16 }, 260, 70, 16);

            Add(this, new Label { Text = "Admin message:" }, 10, 504, 95);
            this.txtAdminSubject = Add(this, new TextBox(), 110, 502, 510);
            this.txtAlertMsg = Add(this, new TextBox(), 110, 528, 510);
            this.btnOK = Add(this, new Button { Text = "Save" }, 380, 560, 75);
            this.btnReset = Add(this, new Button { Text = "Reset" }, 462, 560, 75);
            this.btnCancel = Add(this, new Button { Text = "Cancel" }, 545, 560, 75);

            this.lblHeader.Paint += new PaintEventHandler(this.lblHeader_Paint);
            this.gbgeneral.Paint += new PaintEventHandler(this.gbgeneral_Paint);
            this.groupBox1.Paint += new PaintEventHandler(this.groupBox1_Paint);
            this.pnlAccExpiration.Paint += new PaintEventHandler(this.pnlAccExpiration_Paint);
            this.pnlPassExpiration.Paint += new PaintEventHandler(this.pnlPassExpiration_Paint);
            this.pnlRunAs.Paint += new PaintEventHandler(this.pnlRunAs_Paint);
            this.gbRunAs.Paint += new PaintEventHandler(this.gbRunAs_Paint);
            this.gbSummary.Paint += new PaintEventHandler(this.gbSummary_Paint);
            this.pnlmailattribute.Paint += new PaintEventHandler(this.pnlmailattribute_Paint);
            this.btnScope.Click += new System.EventHandler(this.btnScope_Click);
            this.btnselect.Click += new System.EventHandler(this.btnselect_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.cbAccexpAlert.CheckedChanged += new System.EventHandler(this.cbAccexpAlert_CheckedChanged);
            this.cbPassexpAlert.CheckedChanged += new System.EventHandler(this.cbPassexpAlert_CheckedChanged);
            this.cmsRightClick.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsRightClick_ItemClicked);
            this.lnkAccSubOption.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkAccSubOption_LinkClicked);
            this.lnkPassSubOption.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkPassSubOption_LinkClicked);
            this.lnkAccContentOption.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkAccContentOption_LinkClicked);
            this.lnkPassContentOption.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkPassContentOption_LinkClicked);
            this.lbllinkverifycredentials.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbllinkverifycredentials_LinkClicked);
            this.lnklbllastTriggerSummary.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbllastTriggerSummary_LinkClicked);
            this.lnklblRefresh.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklblRefresh_LinkClicked);
            this.bgwCheck.DoWork += new DoWorkEventHandler(this.bgwCheck_DoWork);
            this.bgwCheck.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwCheck_RunWorkerCompleted);
            this.Load += new System.EventHandler(this.FormNewSchedule_Load);

            this.Controls.Add(this.lblHeader);
            this.ClientSize = new Size(630, 592);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Alert schedule";
            this.Name = "FormNewSchedule";
        }
    }
}
