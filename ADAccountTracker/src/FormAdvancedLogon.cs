/*
 * A dialog that collects the options for an inactive-logon report: a domain, the domain
 * controllers to read, and an idle threshold in days. Both constructors build a Groups set from
 * the stored server entries and fill the domain combo. Picking a domain fills lstServers with one
 * checked NodeTextBox per controller. OK and Refresh start a BackgroundWorker whose steps run on
 * the UI thread: PrepareServers locks the controls, LoadServers fetches and saves the controllers
 * whose flag is true and rebuilds the lists, and CompleteServerLoad unlocks them and, after OK,
 * accepts the dialog. A caller then reads ReportArg, which pairs the checked controller names with
 * a date range taken from the threshold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using ADReportsLib;
using CommonLibrary;
using System.DirectoryServices;
using GeneralLib.DesktopControls;
using APIHelper;
using BELLARIADesktopControlsLib;
using IADAccountTracker;
using CommonForms;
using BELLARIAExportLib;

namespace ADAccountTracker
{
    /// <summary>
    /// The options of the inactive-logon report: the domain and which of its controllers to read,
    /// and how many days idle. ReportArg hands them on as { from, to, controllers }.
    /// </summary>
    public partial class FormAdvancedLogon : FormBase
    {
        /// <summary>
        /// The server entries as a table, rebuilt by LoadServers; userGroups is built from it and
        /// is indexed once per domain.
        /// </summary>
        private DataTable objServerEntries;
        private Groups userGroups;
        private AvailableFilters objFilters;
        /// <summary>
        /// Read only by lblTitle_Paint, where it makes the title show the form text.
        /// </summary>
        private bool showAuthUsers;
        /// <summary>
        /// Set by btnOK_Click and read by CompleteServerLoad, so only a load started from OK closes
        /// the dialog.
        /// </summary>
        private bool acceptAfterLoad;
        private readonly ComponentResourceManager resource = new ComponentResourceManager(typeof(FormAdvancedLogon));

        /// <summary>Gives what the report runs on: the checked controllers.</summary>
        public Func<object> DoReport;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a title panel at the top, the OK and Cancel buttons at the bottom, and the
        /// option table filling the space between. The threshold's decimals are built from int[4]
        /// with only the low 32 bits set, which gives a Maximum of 999999 and a starting Value of
        /// 100. The minimum stays at the NumericUpDown default of 0. The worker's events are
        /// attached near the end, next to the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelTop = new Panel();
            this.lblTitle = new Label();
            this.panelBottom = new Panel();
            this.btnOK = new Button();
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.lblServer = new Label();
            this.lblLogon = new Label();
            this.lblDebugModeOption = new Label();
            this.lnkRefresh = new LinkLabel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.lstServers = new Panel();
            this.cmbServer = new ComboBox();
            this.num_THRESHOLD = new NumericUpDown();
            this.cb_ShowAuth = new CheckBox();
            this.radioButton2 = new RadioButton();
            this.cb_DebugMode = new CheckBox();
            this.radioButton1 = new RadioButton();
            this.panel3 = new Panel();
            this.btnCancel = new Button();
            this.backgroundWorker1 = new BackgroundWorker();
            this.errProvider = new ErrorProvider(this.components);
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)this.num_THRESHOLD).BeginInit();
            ((ISupportInitialize)this.errProvider).BeginInit();
            base.SuspendLayout();
            this.panelTop.Controls.Add(this.lblTitle);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(528, 58);
            this.panelTop.TabIndex = 1;
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Location = new Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(528, 58);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.lblTitle.Paint += this.lblTitle_Paint;
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 284);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(528, 60);
            this.panelBottom.TabIndex = 2;
            this.btnOK.Location = new Point(132, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(104, 40);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += this.btnOK_Click;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(512, 85);
            this.panel1.TabIndex = 3;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 58);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(8);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(528, 226);
            this.tableLayoutPanel1.TabIndex = 4;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblServer, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblLogon, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblDebugModeOption, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lnkRefresh, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbServer, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.num_THRESHOLD, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cb_ShowAuth, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.radioButton2, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.cb_DebugMode, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.radioButton1, 0, 3);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(11, 11);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new Padding(3);
            this.tableLayoutPanel2.RowCount = 8;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(506, 135);
            this.tableLayoutPanel2.TabIndex = 2;
            this.lblServer.Dock = DockStyle.Right;
            this.lblServer.Location = new Point(6, 27);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(72, 21);
            this.lblServer.TabIndex = 3;
            this.lblServer.Text = "Server(s) :";
            this.lblServer.TextAlign = ContentAlignment.MiddleLeft;
            this.lblLogon.AutoSize = true;
            this.lblLogon.Dock = DockStyle.Right;
            this.lblLogon.Location = new Point(33, 3);
            this.lblLogon.Name = "lblLogon";
            this.lblLogon.Size = new Size(45, 21);
            this.lblLogon.TabIndex = 0;
            this.lblLogon.Text = "Logon :";
            this.lblLogon.TextAlign = ContentAlignment.MiddleRight;
            this.lblDebugModeOption.AutoSize = true;
            this.lblDebugModeOption.Dock = DockStyle.Right;
            this.lblDebugModeOption.Location = new Point(10, 54);
            this.lblDebugModeOption.Name = "lblDebugModeOption";
            this.lblDebugModeOption.Size = new Size(68, 19);
            this.lblDebugModeOption.TabIndex = 6;
            this.lblDebugModeOption.Text = "Threshold : ";
            this.lblDebugModeOption.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkRefresh.AutoSize = true;
            this.lnkRefresh.Dock = DockStyle.Right;
            this.lnkRefresh.Location = new Point(463, 3);
            this.lnkRefresh.Name = "lnkRefresh";
            this.lnkRefresh.Size = new Size(40, 21);
            this.lnkRefresh.TabIndex = 5;
            this.lnkRefresh.Tag = "";
            this.lnkRefresh.TabStop = true;
            this.lnkRefresh.Text = "Refresh";
            this.lnkRefresh.TextAlign = ContentAlignment.MiddleCenter;
            this.lnkRefresh.LinkClicked += this.lnkRefresh_LinkClicked;
            this.tableLayoutPanel2.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.lstServers);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(84, 30);
            this.panel2.Name = "panel2";
            // One row: the threshold below it has the next row to itself.
            this.tableLayoutPanel2.SetRowSpan(this.panel2, 1);
            this.panel2.Size = new Size(413, 74);
            this.panel2.TabIndex = 10;
            this.lstServers.BorderStyle = BorderStyle.Fixed3D;
            this.lstServers.Dock = DockStyle.Fill;
            this.lstServers.Location = new Point(0, 0);
            this.lstServers.Name = "lstServers";
            this.lstServers.Size = new Size(405, 66);
            this.lstServers.TabIndex = 2;
            this.tableLayoutPanel2.SetColumnSpan(this.cmbServer, 2);
            this.cmbServer.Dock = DockStyle.Fill;
            this.cmbServer.Location = new Point(84, 3);
            this.cmbServer.Name = "cmbServer";
            this.cmbServer.Size = new Size(419, 21);
            this.cmbServer.TabIndex = 8;
            this.cmbServer.SelectedIndexChanged += this.cmbServer_SelectedIndexChanged;
            this.num_THRESHOLD.Dock = DockStyle.Left;
            this.num_THRESHOLD.Location = new Point(84, 57);
            NumericUpDown numericUpDown = this.num_THRESHOLD;
            int[] bits = new int[4];
            bits[0] = 999999;
            numericUpDown.Maximum = new decimal(bits);
            this.num_THRESHOLD.Name = "num_THRESHOLD";
            this.num_THRESHOLD.Size = new Size(60, 20);
            this.num_THRESHOLD.TabIndex = 15;
            NumericUpDown numericUpDown2 = this.num_THRESHOLD;
            bits = new int[4];
            bits[0] = 100;
            numericUpDown2.Value = new decimal(bits);
            this.cb_ShowAuth.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cb_ShowAuth, 2);
            this.cb_ShowAuth.Dock = DockStyle.Fill;
            this.cb_ShowAuth.Location = new Point(84, 134);
            this.cb_ShowAuth.Name = "cb_ShowAuth";
            this.cb_ShowAuth.Size = new Size(419, 17);
            this.cb_ShowAuth.TabIndex = 16;
            this.cb_ShowAuth.Text = "Show only AUTHORIZED User Accounts";
            this.cb_ShowAuth.UseVisualStyleBackColor = true;
            this.radioButton2.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.radioButton2, 2);
            this.radioButton2.Dock = DockStyle.Fill;
            this.radioButton2.Location = new Point(84, 157);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(419, 17);
            this.radioButton2.TabIndex = 19;
            this.radioButton2.Text = "Show only HIGH PRIVELEGED User Accounts";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.cb_DebugMode.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cb_DebugMode, 3);
            this.cb_DebugMode.Dock = DockStyle.Fill;
            this.cb_DebugMode.Location = new Point(6, 180);
            this.cb_DebugMode.Name = "cb_DebugMode";
            this.cb_DebugMode.Size = new Size(497, 17);
            this.cb_DebugMode.TabIndex = 17;
            this.cb_DebugMode.Text = "DEBUG : Use Predefined Server";
            this.cb_DebugMode.UseVisualStyleBackColor = true;
            this.radioButton1.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.radioButton1, 2);
            this.radioButton1.Dock = DockStyle.Fill;
            radioButton1.Checked = true;
            this.radioButton1.Location = new Point(84, 134);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(419, 17);
            this.radioButton1.TabIndex = 20;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Show all User Accounts";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.panel3.BackColor = Color.FromArgb(238, 238, 238);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(11, 152);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(506, 1);
            this.panel3.TabIndex = 3;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(244, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(104, 40);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += this.btnCancel_Click;
            this.errProvider.ContainerControl = this;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(528, 344);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdvancedLogon";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += this.FormAdvancedLogon_Load;
            this.backgroundWorker1.DoWork += this.backgroundWorker1_DoWork;
            this.backgroundWorker1.RunWorkerCompleted += this.backgroundWorker1_RunWorkerCompleted;
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((ISupportInitialize)this.num_THRESHOLD).EndInit();
            ((ISupportInitialize)this.errProvider).EndInit();
            base.ResumeLayout(false);
        }

        public FormAdvancedLogon()
        {
            this.InitializeComponent();
            // InitializeComponent must run first, because LoadObjectsInsideForm below works on the
            // controls it creates.
            objServerEntries = CollectionHelper<string>.ConvertStringArrayToDataTable(((Array)constants.GetClearedServer()).Cast<string>().ToArray<string>());
            // userGroups needs this dictionary before LoadObjectsInsideForm can list the domains.
            Dictionary<string, string> tableAsDictionary = ClearedServer.GetTableAsDictionary(objServerEntries);
            this.userGroups = new Groups(tableAsDictionary);
            // Errors starts as an empty list, so it is never null when the objects load.
            this.userGroups.Errors = new List<string>();
            this.LoadObjectsInsideForm();
        }

        public FormAdvancedLogon(AvailableFilters filter, ObjectType objType)
        {
            this.InitializeComponent();
            // Control attributes are applied right after the controls exist and before the filter
            // and groups are set.
            AddControlAttributes(objType);
            objServerEntries = CollectionHelper<string>.ConvertStringArrayToDataTable(((Array)constants.GetClearedServer()).Cast<string>().ToArray<string>());
            this.objFilters = filter;
            Dictionary<string, string> tableAsDictionary = ClearedServer.GetTableAsDictionary(objServerEntries);
            this.userGroups = new Groups(tableAsDictionary);
            this.userGroups.Errors = new List<string>();
            this.LoadObjectsInsideForm();
        }

        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            // The text is reset before the comparison below, so the first branch is taken exactly
            // when the form text equals this string.
            this.lblTitle.Text = "Inactive ADObject";
            // Any exception while drawing is caught and ignored, so painting never raises from
            // this handler.
            try
            {
                // The fonts are drawn with, not given to the label: setting its Font would repaint
                // it, and this handler would run again without end.
                Font font = new Font(this.lblTitle.Font.FontFamily, 14f, FontStyle.Bold);
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                // This chooses the title. If the label text matches the form text, the label text
                // is drawn. If showAuthUsers is set, the form text is drawn. Otherwise a smaller
                // two-line title with the idle threshold is drawn.
                if (this.lblTitle.Text == base.Text)
                {
                    // Width minus Size.Width is always 0, so the text starts at the left edge and
                    // is centred only vertically.
                    e.Graphics.DrawString(this.lblTitle.Text, font, SystemBrushes.WindowText, this.lblTitle.Width - this.lblTitle.Size.Width, ((float)this.lblTitle.Height - e.Graphics.MeasureString(this.lblTitle.Text, font).Height) / 2f);
                }
                else if (this.showAuthUsers)
                {
                    e.Graphics.DrawString(base.Text, font, SystemBrushes.WindowText, this.lblTitle.Width - this.lblTitle.Size.Width, ((float)this.lblTitle.Height - e.Graphics.MeasureString(this.lblTitle.Text, font).Height) / 2f);
                }
                else
                {
                    // The two-line title uses a smaller 12pt font and sits 10 pixels further up
                    // and to the left, so both lines fit in the 58-pixel-high label.
                    Font font2 = new Font(this.lblTitle.Font.FontFamily, 12f, FontStyle.Bold);
                    e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    // A threshold of 0 reads as "currently idle". A threshold of 100 gives
                    // "(Authorized users with 100 days idle)".
                    if (this.num_THRESHOLD.Value > decimal.Zero)
                    {
                        e.Graphics.DrawString(string.Concat(new object[]
                        {
                            base.Text,
                            constants.objNL,
                            "(Authorized users with ",
                            this.num_THRESHOLD.Value,
                            " days idle)"
                        }), font2, SystemBrushes.WindowText, this.lblTitle.Width - this.lblTitle.Size.Width - 10f, ((float)this.lblTitle.Height - e.Graphics.MeasureString(this.lblTitle.Text, font2).Height) / 2f - 10f);
                    }
                    else
                    {
                        e.Graphics.DrawString(string.Concat(new object[]
                        {
                            base.Text,
                            constants.objNL,
                            "(Authorized users currently idle)"
                        }), font2, SystemBrushes.WindowText, this.lblTitle.Width - this.lblTitle.Size.Width - 10f, ((float)this.lblTitle.Height - e.Graphics.MeasureString(this.lblTitle.Text, font2).Height) / 2f - 10f);
                    }
                    // Each paint creates new fonts, so both are released before the handler
                    // returns.
                    font2.Dispose();
                }
                font.Dispose();
            }
            catch (Exception)
            {
            }
        }

        private void FormAdvancedLogon_Load(object sender, EventArgs e)
        {
            // Resources are applied before the saved settings, so stored values take precedence
            // over resource defaults.
            resource.ApplyResources(this, "$this");
            ApplicationHelper.LoadSettings(this);
        }

        public object ReportArg
        {
            get
            {
                // Returns null when no DoReport handler is attached. Each read calls DoReport
                // again.
                if (this.DoReport != null)
                {
                    // By default DoReport is the lambda from LoadObjectsInsideForm, which gives a
                    // List<string> holding the Text of each checked node.
                    object arg = this.DoReport();
                    return this.CreateReportArg(arg);
                }
                return null;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK and Refresh both start the same load. The IsBusy check stops a second run while
            // one is still going. A load started by OK accepts the options when it ends.
            this.acceptAfterLoad = true;
            if (!this.backgroundWorker1.IsBusy)
            {
                this.StartServerLoad();
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Both steps are marshalled to the UI thread through Invoke, so they run there in
                // this order. The worker thread only waits for them, and PrepareServers always
                // finishes before LoadServers starts.
                base.Invoke(new MethodInvoker(this.PrepareServers));
                base.Invoke(new MethodInvoker(this.LoadServers));
            }
            catch (Exception ex)
            {
                // Any error from either step is shown here, and RunWorkerCompleted still runs
                // afterward.
                MessageBox.Show(ex.Message, constants.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // CompleteServerLoad also goes through Invoke, so it runs on the UI thread whichever
            // thread raises this event.
            base.Invoke(new MethodInvoker(this.CompleteServerLoad));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also has DialogResult Cancel, so a modal caller sees Cancel.
            base.Close();
        }

        private void lnkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike OK, Refresh leaves acceptAfterLoad unchanged, so a refresh on its own keeps
            // the dialog open.
            if (!this.backgroundWorker1.IsBusy)
            {
                this.StartServerLoad();
            }
        }

        private void cmbServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clear first so that changing the domain replaces the server nodes instead of adding
            // to the old ones.
            this.lstServers.Controls.Clear();
            // Combo item i reads userGroups.Servers[i - 1] and GetDomainPath(i - 1), so the first
            // combo entry has no server list of its own and lists none. For example, picking item
            // 2 shows the servers at index 1.
            int domainIndex = this.cmbServer.SelectedIndex - 1;
            if (domainIndex < 0)
                return;
            IEnumerator enumerator = this.userGroups.Servers[domainIndex].ToArray().GetEnumerator();
            while (enumerator.MoveNext())
            {
                NodeTextBox nodeTextBox;
                UnclearedServerPath unclearedServerPath;
                // Each server gets a new node that InitializeNode checks, so every listed
                // controller goes into the report unless the user unchecks it.
                this.InitializeNode(nodeTextBox = new NodeTextBox(), unclearedServerPath = new UnclearedServerPath());
                nodeTextBox.flags.RootPath.DistinguishedName = this.userGroups.GetDomainPath(domainIndex);
                // The relative name is built as "CN=" plus the server name, inside the domain path
                // set just above.
                nodeTextBox.flags.RootPath.RelativeName = "CN=" + Convert.ToString(GetServerName(enumerator.Current));
                nodeTextBox.flags.RootPath.TreePath = "domain";
                nodeTextBox.flags.Name = Convert.ToString(CollectionHelper<SearchResult, string>.GetPropertyValue(nodeTextBox.flags.RootPath.DistinguishedName));
                this.lstServers.Controls.Add(nodeTextBox);
                // Left docking places the nodes side by side across lstServers.
                nodeTextBox.Dock = DockStyle.Left;
            }
        }

        /// <summary>Lists the domains, after an entry that names none, and picks the first domain.</summary>
        private void LoadObjectsInsideForm()
        {
            // The lambda reads lstServers each time it runs, so it reflects checks the user makes
            // after loading. It is replaced on every reload.
            this.DoReport = () => this.lstServers.Controls.OfType<NodeTextBox>().Where(n => n.Checked).Select(n => n.Text).ToList();
            this.cmbServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbServer.Items.Clear();
            // This placeholder at index 0 is the reason cmbServer_SelectedIndexChanged subtracts
            // one.
            this.cmbServer.Items.Add("(choose a domain)");
            for (int i = 0; i < this.userGroups.Count; i++)
            {
                // The display name drops each "DC=" and turns commas into dots, so a domain part
                // "DC=a,DC=b" shows as "a.b".
                this.cmbServer.Items.Add(GeneralLib.ADUtil.LDAPUtil.ParseDomainDnFromDN(this.userGroups.GetDomainPath(i)).Replace("DC=", "").Replace(",", "."));
            }
            // When the index changes, the handler fills lstServers for the chosen domain. With no
            // domains, index 0 is chosen and the list stays empty.
            this.cmbServer.SelectedIndex = this.cmbServer.Items.Count > 1 ? 1 : 0;
        }

        /// <summary>Words the options for the object type the report is on.</summary>
        private void AddControlAttributes(ObjectType objType)
        {
            // Any object type other than Computer is worded as user accounts.
            string accounts = objType == ObjectType.Computer ? "Computer Accounts" : "User Accounts";
            this.radioButton1.Text = "Show all " + accounts;
            this.radioButton2.Text = "Show only HIGH PRIVELEGED " + accounts;
            this.cb_ShowAuth.Text = "Show only AUTHORIZED " + accounts;
        }

        private void StartServerLoad()
        {
            // RunWorkerAsync throws if the worker is already busy, so both callers check IsBusy
            // before calling here.
            this.backgroundWorker1.RunWorkerAsync();
        }

        private void PrepareServers()
        {
            this.lstServers.Controls.Clear();
            // Locking OK and Refresh means no second load can start during this one. Cancel stays
            // enabled.
            this.cmbServer.Enabled = this.lnkRefresh.Enabled = this.btnOK.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
        }

        /// <summary>Finds the controllers of the domain that answer now, keeps them, and lists them.</summary>
        private void LoadServers()
        {
            // With no scope set, the domain falls back to the machine's current Active Directory
            // domain. The using block disposes its DirectoryEntry.
            GeneralLib.ScopeManagement scopeMgmt = CurrentSettings.currentScopeMgmt;
            string domainDn;
            if (scopeMgmt == null)
            {
                using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry())
                    domainDn = domain.Properties["distinguishedName"].Value.ToString();
            }
            else
            {
                domainDn = GeneralLib.ADUtil.LDAPUtil.ParseDomainDnFromDN(scopeMgmt.Scope);
            }
            // Only pairs whose Value is true are kept, each written as "domainDn|name". For
            // example, controllers x (true) and y (false) give the single entry domainDn + "|x".
            var entries = Helper.ADUtil.GetDomainControllers(scopeMgmt).Where(dc => dc.Value).Select(dc => domainDn + "|" + dc.Key).ToArray();
            // The ";"-joined list replaces what is stored under ClearedServersKey.
            Settings.WriteString(constants.ClearedServersKey, string.Join(";", entries));
            this.objServerEntries = CollectionHelper<string>.ConvertStringArrayToDataTable(entries);
            this.userGroups = new Groups(ClearedServer.GetTableAsDictionary(this.objServerEntries)) { Errors = new List<string>() };
            // The controls are rebuilt here rather than by the worker, because this method runs on
            // the UI thread through Invoke.
            this.LoadObjectsInsideForm();
        }

        /// <summary>Gives the controls back; a load started by OK then accepts the options.</summary>
        private void CompleteServerLoad()
        {
            this.cmbServer.Enabled = this.lnkRefresh.Enabled = this.btnOK.Enabled = true;
            this.Cursor = Cursors.Default;
            // Setting DialogResult on a modal form closes it, and the caller sees OK.
            if (this.acceptAfterLoad)
                this.DialogResult = DialogResult.OK;
        }

        private void InitializeNode(NodeTextBox node, UnclearedServerPath path)
        {
            // The path object is attached first because cmbServer_SelectedIndexChanged writes the
            // node's DN, relative name and tree path into it afterward.
            node.flags.RootPath = path;
            node.Checked = true;
            node.AutoSize = true;
        }

        private object GetServerName(object server)
        {
            // Leading and trailing whitespace is dropped, so the "CN=" prefix meets the name
            // directly.
            return Convert.ToString(server).Trim();
        }

        /// <summary>The report's argument: from the threshold's days ago until now, on the chosen controllers.</summary>
        private object CreateReportArg(object arg)
        {
            // DateTime.Now is read twice, so the two ends can differ by a moment. For example, a
            // threshold of 100 gives a start 100 days before now, and a threshold of 0 gives a
            // start of about now.
            return new object[] { DateTime.Now.AddDays(-(double)this.num_THRESHOLD.Value), DateTime.Now, arg };
        }
    }
}
