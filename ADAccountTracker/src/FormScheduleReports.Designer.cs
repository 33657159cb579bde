using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ActiveDirectoryCore.ActiveDirectoryCore;
using CommonLibrary;
using GeneralLib.DataManager;
using Helper;

namespace ADAccountTracker
{
    partial class FormScheduleReports
    {
        /// <summary>The scope the schedule is for: the current one, "" for the current domain.</summary>
        private readonly string scope = CurrentSettings._currentScope ?? string.Empty;
        private readonly DateTime defaultDate = DateTime.Today;
        private bool m_bVerifyCredential;
        private ADATSchedule globalADATSchedule;
        private ReportScheduleBridge m_BridgeHandler;
        /// <summary>The reports the schedule has written, one row each.</summary>
        private readonly DataTable m_DataTable = new DataTable();

        private Label lblHeader, tiMsg, lblStatus;
        private GroupBox groupBox1, groupBox2, groupBox3, gbSchedule;
        private CheckBox CheckBox1, CheckBox2, CheckBox3, CheckBox4, CheckBox5, CheckBox6, CheckBox7, CheckBox8, CheckBox9;
        private CheckBox chbEnableThisSchedule, chbNewAccount, chbFirstTimeOt, chbInactiveAccount;
        private DateTimePicker dtpScheduleTime, dtpStartTime, dtpEndTime;
        private NumericUpDown nudRepeatEvery;
        private ComboBox cbSpecificUserQuery, cbResultSet;
        private TextBox txtUserName, txtPassword;
        private Button btnSelect, btnReports, btnSave, btnCancel, btnReset;
        private LinkLabel lbllinkverifycredentials, lnklbllastTriggerSummary, lnklblRefresh;
        private DataGridView dgvReports;
        private BackgroundWorker bgwCheck, bgwOVAReports, ReportGenerator, BGWSendMail;
        private Timer alarm;

        private static DateTimePicker TimePicker()
        {
            return new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.bgwCheck = new BackgroundWorker();
            this.bgwOVAReports = new BackgroundWorker();
            this.ReportGenerator = new BackgroundWorker();
            this.BGWSendMail = new BackgroundWorker();
            this.alarm = new Timer(this.components);
            this.lblHeader = Add(this, new Label { Text = "Report schedule", Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold), Height = 26 }, 10, 6, 600);

            this.groupBox1 = Add(this, new GroupBox { Text = "Reports", Height = 70 }, 10, 34, 640);
            this.chbEnableThisSchedule = Add(groupBox1, new CheckBox { Text = "Enable this schedule" }, 10, 18, 170);
            this.chbInactiveAccount = Add(groupBox1, new CheckBox { Text = "Inactive accounts" }, 190, 18, 140);
            this.chbNewAccount = Add(groupBox1, new CheckBox { Text = "New accounts" }, 340, 18, 120);
            this.chbFirstTimeOt = Add(groupBox1, new CheckBox { Text = "First time only" }, 470, 18, 150);
            Add(groupBox1, new Label { Text = "Query:" }, 10, 44, 50);
            this.cbSpecificUserQuery = Add(groupBox1, new ComboBox(), 70, 42, 300);

            this.gbSchedule = Add(this, new GroupBox { Text = "Days and time", Height = 110 }, 10, 108, 640);
            string[] days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Every day", "Weekdays", "Sun", "Sat" };
            var boxes = new CheckBox[9];
            for (int i = 0; i < 9; i++)
                boxes[i] = new CheckBox { Name = "CheckBox" + (i + 1), Text = days[i] };
            this.CheckBox1 = boxes[0]; this.CheckBox2 = boxes[1]; this.CheckBox3 = boxes[2]; this.CheckBox4 = boxes[3]; this.CheckBox5 = boxes[4];
            this.CheckBox6 = boxes[5]; this.CheckBox7 = boxes[6]; this.CheckBox8 = boxes[7]; this.CheckBox9 = boxes[8];
            // The single days come first: UIValidation reads the boxes in this order and stops at "Every day".
            int x = 10;
            foreach (var box in new[] { CheckBox1, CheckBox2, CheckBox3, CheckBox4, CheckBox5, CheckBox9, CheckBox8, CheckBox7, CheckBox6 })
            {
                box.AutoSize = true;
                Add(gbSchedule, box, x, 20, box.PreferredSize.Width);
                x += box.PreferredSize.Width + 8;
            }
            Add(gbSchedule, new Label { Text = "At:" }, 10, 52, 40);
            this.dtpScheduleTime = Add(gbSchedule, TimePicker(), 50, 50, 90);
            Add(gbSchedule, new Label { Text = "Between:" }, 150, 52, 60);
            this.dtpStartTime = Add(gbSchedule, TimePicker(), 210, 50, 90);
            this.dtpEndTime = Add(gbSchedule, TimePicker(), 305, 50, 90);
            Add(gbSchedule, new Label { Text = "Repeat every (minutes):" }, 410, 52, 140);
            this.nudRepeatEvery = Add(gbSchedule, new NumericUpDown { Maximum = 1440 }, 555, 50, 60);
            this.tiMsg = Add(gbSchedule, new Label { ForeColor = Color.Firebrick, Visible = false }, 10, 82, 610);

            this.groupBox2 = Add(this, new GroupBox { Text = "Run as", Height = 80 }, 10, 222, 640);
            this.txtUserName = Add(groupBox2, new TextBox(), 10, 20, 250);
            this.txtPassword = Add(groupBox2, new TextBox { PasswordChar = '*' }, 270, 20, 200);
            this.btnSelect = Add(groupBox2, new Button { Text = "Check" }, 480, 18, 70);
            this.lbllinkverifycredentials = Add(groupBox2, new LinkLabel { Text = "Verify credentials" }, 10, 50, 120);
            this.lblStatus = Add(groupBox2, new Label(), 140, 50, 480);

            this.groupBox3 = Add(this, new GroupBox { Text = "Generated reports", Height = 200 }, 10, 306, 640);
            this.cbResultSet = Add(groupBox3, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 10, 18, 200);
            this.cbResultSet.Items.AddRange(new object[] { "All reports" });
            this.btnReports = Add(groupBox3, new Button { Text = "Reports" }, 220, 16, 80);
            this.lnklbllastTriggerSummary = Add(groupBox3, new LinkLabel { Text = "Last trigger" }, 320, 20, 90);
            this.lnklblRefresh = Add(groupBox3, new LinkLabel { Text = "Refresh" }, 420, 20, 60);
            this.dgvReports = Add(groupBox3, new DataGridView { Height = 140, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false }, 10, 48, 620);

            this.btnSave = Add(this, new Button { Text = "Save" }, 410, 512, 75);
            this.btnReset = Add(this, new Button { Text = "Reset" }, 492, 512, 75);
            this.btnCancel = Add(this, new Button { Text = "Cancel" }, 575, 512, 75);

            this.lblHeader.Paint += new PaintEventHandler(this.lblHeader_Paint);
            this.groupBox1.Paint += new PaintEventHandler(this.groupBox1_Paint);
            this.groupBox2.Paint += new PaintEventHandler(this.groupBox2_Paint);
            this.groupBox3.Paint += new PaintEventHandler(this.groupBox3_Paint);
            this.CheckBox6.CheckedChanged += new EventHandler(this.AllDaysCheckBoxCheckedChanged);
            this.CheckBox7.CheckedChanged += new EventHandler(this.WeekDaysCheckBoxCheckedChanged);
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            this.btnReports.Click += new EventHandler(this.btnReports_Click);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lbllinkverifycredentials.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbllinkverifycredentials_LinkClicked);
            this.lnklbllastTriggerSummary.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklbllastTriggerSummary_LinkClicked);
            this.lnklblRefresh.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklblRefresh_LinkClicked);
            this.dgvReports.CellClick += new DataGridViewCellEventHandler(this.dgvReports_CellClick);
            this.dgvReports.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgvReports_DataBindingComplete);
            this.bgwCheck.DoWork += new DoWorkEventHandler(this.bgwCheck_DoWork);
            this.bgwCheck.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwCheck_RunWorkerCompleted);
            this.Load += new EventHandler(this.FormScheduleReports_Load);

            this.ClientSize = new Size(660, 546);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report schedule";
            this.Name = "FormScheduleReports";
        }

        /// <summary>Says that no day is chosen; true when it had to.</summary>
        private bool NoSelectionPrompt()
        {
            tiMsg.Text = "Please choose the days the reports run on.";
            tiMsg.Visible = true;
            return true;
        }

        /// <summary>"Every day" stands for the seven days: they are chosen instead.</summary>
        private void WeekDaysPrompt()
        {
            AllDaysCheckBoxCheckedChanged(CheckBox6, EventArgs.Empty);
            tiMsg.Text = "Every day is now the seven days chosen; save again.";
            tiMsg.Visible = true;
        }

        /// <summary>"Every day" checks the seven days.</summary>
        private void AllDaysCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (sender == CheckBox6 && (e == null || CheckBox6.Checked))
            {
                foreach (var day in new[] { CheckBox1, CheckBox2, CheckBox3, CheckBox4, CheckBox5, CheckBox8, CheckBox9 })
                    day.Checked = true;
                CheckBox6.Checked = false;
            }
        }

        /// <summary>"Weekdays" checks Monday to Friday, and not the weekend.</summary>
        private void WeekDaysCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (sender == CheckBox7 && (e == null || CheckBox7.Checked))
            {
                foreach (var day in new[] { CheckBox1, CheckBox2, CheckBox3, CheckBox4, CheckBox5 })
                    day.Checked = true;
                CheckBox8.Checked = CheckBox9.Checked = false;
                CheckBox7.Checked = false;
            }
        }

        /// <summary>The saved schedule of the scope (a new one when there is none), and the reports its folder holds in the table.</summary>
        private void GetFromLocalDataTableS(DataTable table, out ADATSchedule schedule)
        {
            string saved = ExpireReportTriggerUtil.LoadConfiguredReportSchedule(scope);
            schedule = saved.Length == 0 ? new ADATSchedule { TargetScope = scope } : ADATSchedule.GetInstanceFromXmlStr(saved);
            // A schedule that never had its times set (a new one, or one saved elsewhere) runs at nine, any hour of the day.
            if (schedule.StartTime == DateTime.MinValue)
            {
                schedule.ScheduledTime = defaultDate.AddHours(9);
                schedule.StartTime = defaultDate;
                schedule.EndTime = defaultDate.AddHours(23).AddMinutes(59);
            }
            if (table.Columns.Count == 0)
            {
                foreach (string column in new[] { "Query", "EmailReportName", "ReportTypeCaption", "ReportPath" })
                    table.Columns.Add(column);
            }
            table.Rows.Clear();
            foreach (string report in Directory.GetFiles(ServiceHelpUtil.GetScheduleReportFolder(scope), "*.html").OrderBy(f => f))
                table.Rows.Add(string.Join(", ", schedule.Info.Select(i => i.FilterType)), Path.GetFileName(report), "HTML", report);
        }
    }
}
