/*
 * A home-screen user control that shows a grid of quick-link buttons, one for each screen of the
 * main form, and two pie charts of computer and user account counts by status. On load it builds
 * the links, reads a setting that decides whether the charts are shown, and starts a
 * BackgroundWorker. The worker gathers the dashboard counts off the UI thread and sends progress
 * text to the status label through SetProgress. It then marshals LoadChart onto the UI thread to
 * bind the charts. The refresh link hides the chart areas and reruns the same worker, and
 * LoadChart shows them again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Helper;
using CL = CommonLibrary;
using BELLARIAExportLib;
using GeneralLib;
using IADAccountTracker;

using System.Windows.Forms.DataVisualization.Charting;

using System.Linq;

namespace ADAccountTracker
{
    public class UCHome : UserControl
    {
        private bool chartLoaded = false;

        #region Form, Control and Component Declarations

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Row 0 holds the quick links and row 1 the dashboard, splitting the height evenly. Row 2
        /// is a fixed 17-pixel status strip.
        /// </summary>
        private TableLayoutPanel tlpMain;
        private Label lblHeaderMgmt;
        private Label lblHeaderReports;
        /// <summary>
        /// Holds lblServer docked left, the fill panel pnlStatRefresh, and lblInfo, which carries
        /// the progress and error text.
        /// </summary>
        private Panel pnlStat;
        private Panel pnlStatRefresh;
        /// <summary>
        /// This link is a child of lblHeaderReports rather than of the status panel, so hiding the
        /// Reports header hides the refresh link as well.
        /// </summary>
        private LinkLabel lnkRefreshChat;
        private Label lblServer;
        private Label lblInfo;
        private TableLayoutPanel tlpDashboard;
        /// <summary>
        /// Each chart has one pie series with the same name as the chart. It takes its X values
        /// from StatusName and its Y values from Computers, and LoadChart sorts the series by that
        /// name.
        /// </summary>
        private Chart Computer;
        private Chart User;
        /// <summary>
        /// Only DoWork is wired, so results reach the controls through Invoke calls made inside
        /// DoWork, not through a completion event.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwUpdate;
        private TableLayoutPanel tlpQuickLinks;        
        #endregion

        public UCHome()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a small table with the rows Enabled, Disabled and Staled for computers, binds the
        /// nonzero rows to the Computer chart, and then repeats this for users. For example, with
        /// CompEnabled 40, CompDisabled 0 and CompStale 5, only two slices appear. The title shows
        /// CompTotal exactly as supplied, not a sum of the slices.
        /// </summary>
        private void LoadChart(CL.DashBoardData data)
        {
            try
            {
                DataTable dt = new DataTable();
                DataRow dr;
                dt.Rows.Clear();
                dt.Columns.Clear();
                // StatusName is added without a type, so it holds strings. Computers is typed as
                // int so that Field<int> can read it in the filters below.
                dt.Columns.Add("StatusName");                
                dt.Columns.Add("Computers", typeof(int));

                dr = dt.NewRow();
                dr["StatusName"] = "Enabled";
                dr["Computers"] = data.CompEnabled;
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["StatusName"] = "Disabled";
                dr["Computers"] = data.CompDisabled;
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["StatusName"] = "Staled";
                dr["Computers"] = data.CompStale;
                dt.Rows.Add(dr);

                // Statuses with a zero count are dropped so the pie draws no empty slices or
                // labels; if all three are zero the chart gets no points and only the title is
                // shown.
                var x = from myRow in dt.AsEnumerable()
                        where myRow.Field<int>("Computers") > 0
                        select myRow;
                // AsDataView turns the filtered row query into a view the chart can bind to.
                // Binding goes through the series' XValueMember and YValueMembers.
                Computer.DataSource = x.AsDataView();
                Computer.Titles.Clear();
                Computer.Titles.Add("Computers (" + data.CompTotal + ")");
                Computer.Titles[0].Font = new Font("Arial", 9);

                // Clone copies only the columns, not the rows, so the user chart starts from an
                // empty table with the same schema. Without it the user counts would be appended
                // after the three computer rows.
                dt = dt.Clone();

                dr = dt.NewRow();
                dr["StatusName"] = "Enabled";
                dr["Computers"] = data.UserEnabled;
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["StatusName"] = "Disabled";
                dr["Computers"] = data.UserDisabled;
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["StatusName"] = "Staled";
                dr["Computers"] = data.UserStale;
                dt.Rows.Add(dr);

                // The user rows reuse the Computers column name because series2 also reads its Y
                // values from Computers.
                var u = from myRow in dt.AsEnumerable()
                        where myRow.Field<int>("Computers") > 0
                        select myRow;

                User.DataSource = u.AsDataView();
                User.Titles.Clear();
                User.Titles.Add("Users (" + data.UserTotal + ")");
                User.Titles[0].Font = new Font("Arial", 9);
                chartLoaded = true;

                // The refresh link hides the chart areas and legends while data is reloading; they
                // are shown again only here, after new data is bound.
                Computer.ChartAreas[0].Visible = true;
                Computer.Legends[0].Enabled = true;
                User.ChartAreas[0].Visible = true;
                User.Legends[0].Enabled = true;

                // Sorting runs after DataSource is set and puts the largest slice first. Sort takes
                // the series name; both series read their values from the "Computers" column.
                Computer.DataManipulator.Sort(PointSortOrder.Descending, "Computer");
                User.DataManipulator.Sort(PointSortOrder.Descending, "User");
            }
            catch (Exception ex) { lblInfo.Text = ex.Message; }
        }

        /// <summary>
        /// Passed to GenerateDashBoardData as its progress callback. Exceptions from Invoke, such
        /// as those raised while the control is going away, are swallowed so that progress
        /// reporting cannot end the load.
        /// </summary>
        private void SetProgress(string progressText)
        {
            try
            {
                // Called from the worker thread, so the label is updated through Invoke. An empty
                // string resets the status line to "Ready!".
                this.Invoke(new EventHandler(delegate
                {
                    if(progressText != "")
                        lblInfo.Text = progressText;
                    else
                        lblInfo.Text = "Ready!";
                }));
            }
            catch { }
        }

        /// <summary>
        /// Exceptions from gathering the data or from the marshalled call are written to the status
        /// line through SetProgress. LoadChart catches its own errors separately.
        /// </summary>
        private void bgwUpdate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                var data = CL.DashBoardData.GenerateDashBoardData(SetProgress);
                // LoadChart touches controls, so it must run on the UI thread; DoWork runs on a
                // worker thread.
                this.Invoke(new MethodInvoker(delegate()
                {
                    LoadChart(data);
                }));
            }
            catch (Exception ex) { SetProgress(ex.Message); }            
        }

        #region Events
        private void UCHome_Load(object sender, EventArgs e)
        {
            GF.NeedRefresh = false;
            // DesignMode is checked after NeedRefresh is cleared, so the designer still resets
            // that flag but never starts the settings read or the background load.
            if (DesignMode) return;
            // The quick links are built before the setting is read, so they appear whether or not
            // the charts are shown.
            LoadQuickLinks();
            bool loadChart = true;
            try
            {
                string lStr = CommonLibrary.Settings.ReadString("UCHome_LoadChart");
                // An empty or unreadable setting keeps the default of showing the charts; only a
                // value that GF.IsTrue maps to 0 hides them.
                if (lStr != "")
                    loadChart = GF.IsTrue(lStr) != 0;
            }
            catch { }

            tlpDashboard.Visible = loadChart;
            // Hiding this header also hides the refresh link placed inside it, so the charts
            // cannot be refreshed while they are turned off.
            lblHeaderReports.Visible = loadChart;
            // With the dashboard hidden, the quick links fill the whole panel instead of sitting
            // at the top.
            tlpQuickLinks.Dock = loadChart ? DockStyle.Top : DockStyle.Fill;

            // The worker starts even when the charts are hidden, so the counts are still gathered
            // and the status line still reports progress.
            bgwUpdate.RunWorkerAsync();
        }

        private void lblHeaderReports_Paint(object sender, PaintEventArgs e)
        {
            // Draws a light grey underline two pixels above the bottom edge of the Reports header.
            e.Graphics.DrawLine(new Pen(Brushes.LightGray), 0, lblHeaderReports.Height - 2, lblHeaderReports.Width, lblHeaderReports.Height - 2);
        }

        private void User_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Hiding the areas and legends here keeps the previous counts from being shown while new
        /// ones load.
        /// </summary>
        private void lnkRefreshChat_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // RunWorkerAsync throws if the worker is already running, so a click during a load is
            // ignored.
            if (bgwUpdate.IsBusy) return;
            Computer.ChartAreas[0].Visible = false;
            Computer.Legends[0].Enabled = false;
            User.ChartAreas[0].Visible = false;
            User.Legends[0].Enabled = false;
            bgwUpdate.RunWorkerAsync();
        }

        /// <summary>
        /// Screens is a two-dimensional array with the button text in column 0 and the icon name in
        /// column 1, and row 0 is skipped. Each index i goes to cell (1 + (i-1) % 6, 1 + (i-1) /
        /// 6). For example, i = 1 goes to (1,1), i = 6 to (6,1) and i = 7 to (1,2). Columns 0 and 7
        /// are 10-pixel margins and row 0 is the header.
        /// </summary>
        private void LoadQuickLinks()
        {
            // One quick link for each screen of the main window but this one, six to a row below
            // the header.
            for (int i = 1; i < FormStartup.Screens.GetLength(0); i++)
            {
                tlpQuickLinks.Controls.Add(GetQuickLinkButton(i, FormStartup.Screens[i, 1], FormStartup.Screens[i, 0]), 1 + (i - 1) % 6, 1 + (i - 1) / 6);
            }
        }

        /// <summary>
        /// The PictureBox is used only to load the icon file. It is never added to a form, and the
        /// button keeps only the loaded image.
        /// </summary>
        private Button GetQuickLinkButton(int index, string imageName, string text)
        {
            PictureBox pb = new PictureBox();
            // Loading waits for the picture, so pb.Image holds it once ImageLocation is set.
            pb.WaitOnLoad = true;
            // The icon path is built from the IconNavigator_LocalPath setting, a backslash and the
            // image name with a ".png" extension, for example "Users" becomes "<path>\Users.png".
            pb.ImageLocation = Properties.Settings.Default.IconNavigator_LocalPath + "\\" + imageName + ".png";
            pb.Size = new Size(48, 48);
            pb.SizeMode = PictureBoxSizeMode.StretchImage;

            Button btn = new BELLARIADesktopControlsLib.NavigatorButton();
            // The three handlers below give the button its navigation and its hover styling.
            btn.Click += new EventHandler(btnNav_Click);
            btn.MouseLeave += new EventHandler(btnNav_MouseLeave);
            btn.MouseHover += new EventHandler(btnNav_MouseHover);
            btn.Image = pb.Image;
            btn.Text = text;
            btn.Dock = DockStyle.Fill;
            btn.TextImageRelation = TextImageRelation.ImageAboveText;
            btn.FlatStyle = FlatStyle.Popup;
            btn.BackColor = Color.FromArgb(255, 255, 255);
            // The index is kept in Tag so btnNav_Click can tell which quick link was pressed.
            btn.Tag = index;
            return btn;
        }

        private void btnNav_Click(object sender, EventArgs e)
        {
            // The Tag holds the row index from FormStartup.Screens, and that same number is passed
            // to the main form to open the matching screen.
            Program.defaultForm.ShowScreen((int)((Button)sender).Tag);
        }

        /// <summary>
        /// Restores the Popup style and white background that GetQuickLinkButton gives every button
        /// at creation.
        /// </summary>
        private void btnNav_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).FlatStyle = FlatStyle.Popup;
            ((Button)sender).BackColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Hover switches to a flat style with a warm tint; MouseLeave restores the Popup style and
        /// white background.
        /// </summary>
        private void btnNav_MouseHover(object sender, EventArgs e)
        {
            ((Button)sender).FlatStyle = FlatStyle.Flat;
            ((Button)sender).BackColor = Color.FromArgb(255, 252, 242);
        }

        #endregion Events

        #region Dispose
        /// <summary>Clean up any resources being used.        ///</summary>
        protected override void Dispose(bool disposing)
        {
            // Components in the designer container are disposed only on an explicit Dispose, not
            // when called from a finalizer. The base class then releases the child controls and
            // the window handle.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>Required method for Designer support - do not modify contents with the code editor.        ///</summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tlpMain = new TableLayoutPanel();
            this.lblHeaderMgmt = new Label();
            this.lblHeaderReports = new Label();
            this.pnlStat = new Panel();
            this.pnlStatRefresh = new Panel();
            this.lnkRefreshChat = new LinkLabel();
            this.lblServer = new Label();
            this.lblInfo = new Label();
            this.tlpDashboard = new TableLayoutPanel();
            this.Computer = new Chart();
            this.User = new Chart();
            this.bgwUpdate = new System.ComponentModel.BackgroundWorker();
            this.tlpQuickLinks = new TableLayoutPanel();
            this.tlpMain.SuspendLayout();
            this.pnlStat.SuspendLayout();
            this.tlpDashboard.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlStat, 0, 2);
            this.tlpMain.Controls.Add(this.tlpDashboard, 0, 1);
            this.tlpMain.Controls.Add(this.tlpQuickLinks, 0, 0);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            this.tlpMain.Size = new System.Drawing.Size(678, 437);
            this.tlpMain.TabIndex = 2;
            // 
            // lblHeaderMgmt
            // 
            this.lblHeaderMgmt.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblHeaderMgmt.Dock = DockStyle.Top;
            this.lblHeaderMgmt.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderMgmt.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderMgmt.Name = "lblHeaderMgmt";
            this.lblHeaderMgmt.Size = new System.Drawing.Size(126, 20);
            this.lblHeaderMgmt.TabIndex = 0;
            this.lblHeaderMgmt.Text = "Quick Links";
            this.lblHeaderMgmt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblHeaderReports
            // 
            this.lblHeaderReports.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblHeaderReports.Controls.Add(this.lnkRefreshChat);
            this.lblHeaderReports.Dock = DockStyle.Top;
            this.lblHeaderReports.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderReports.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderReports.Name = "lblHeaderReports";
            this.lblHeaderReports.Size = new System.Drawing.Size(686, 20);
            this.lblHeaderReports.TabIndex = 0;
            this.lblHeaderReports.Text = "Reports";
            this.lblHeaderReports.TextAlign = ContentAlignment.MiddleLeft;
            this.lblHeaderReports.Paint += new PaintEventHandler(this.lblHeaderReports_Paint);
            // 
            // pnlStat
            // 
            this.pnlStat.Controls.Add(this.lblInfo);
            this.pnlStat.Controls.Add(this.pnlStatRefresh);
            this.pnlStat.Controls.Add(this.lblServer);
            this.pnlStat.Dock = DockStyle.Fill;
            this.pnlStat.Location = new System.Drawing.Point(4, 424);
            this.pnlStat.Margin = new Padding(4, 3, 4, 3);
            this.pnlStat.Name = "pnlStat";
            this.pnlStat.Size = new System.Drawing.Size(670, 13);
            this.pnlStat.TabIndex = 2;
            // 
            // pnlStatRefresh
            // 
            this.pnlStatRefresh.Dock = DockStyle.Fill;
            this.pnlStatRefresh.Location = new System.Drawing.Point(249, 0);
            this.pnlStatRefresh.Name = "pnlStatRefresh";
            this.pnlStatRefresh.Size = new System.Drawing.Size(421, 13);
            this.pnlStatRefresh.TabIndex = 8;
            // 
            // lnkRefreshChat
            // 
            this.lnkRefreshChat.AutoSize = true;
            this.lnkRefreshChat.DisabledLinkColor = System.Drawing.Color.DodgerBlue;
            this.lnkRefreshChat.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));            
            this.lnkRefreshChat.LinkColor = System.Drawing.Color.DodgerBlue;
            this.lnkRefreshChat.Location = new System.Drawing.Point(629, 0);
            this.lnkRefreshChat.Name = "lnkRefreshChat";
            this.lnkRefreshChat.Size = new System.Drawing.Size(55, 17);
            this.lnkRefreshChat.TabIndex = 8;
            this.lnkRefreshChat.TabStop = true;
            this.lnkRefreshChat.Text = "Refresh";
            this.lnkRefreshChat.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkRefreshChat.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRefreshChat_LinkClicked);
            // 
            // lblServer
            // 
            this.lblServer.BackColor = System.Drawing.Color.White;
            this.lblServer.Dock = DockStyle.Left;
            this.lblServer.Location = new System.Drawing.Point(0, 0);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(249, 13);
            this.lblServer.TabIndex = 8;
            this.lblServer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblInfo.Location = new System.Drawing.Point(3, -3);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(493, 14);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Ready!";
            // 
            // tlpDashboard
            // 
            this.tlpDashboard.ColumnCount = 3;
            this.tlpDashboard.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            this.tlpDashboard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpDashboard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpDashboard.Controls.Add(this.Computer, 1, 1);
            this.tlpDashboard.Controls.Add(this.User, 2, 1);
            this.tlpDashboard.Controls.Add(this.lblHeaderReports, 0, 0);
            this.tlpDashboard.SetColumnSpan(this.lblHeaderReports, 3);
            this.tlpDashboard.Dock = DockStyle.Fill;
            this.tlpDashboard.Location = new System.Drawing.Point(1, 149);
            this.tlpDashboard.Margin = new Padding(0);
            this.tlpDashboard.Name = "tlpDashboard";
            this.tlpDashboard.RowCount = 2;
            this.tlpDashboard.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpDashboard.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpDashboard.Size = new System.Drawing.Size(686, 274);
            this.tlpDashboard.TabIndex = 3;
            // 
            // Computer
            // 
            chartArea1.Name = "AccountProperties";
            this.Computer.ChartAreas.Add(chartArea1);
            this.Computer.Dock = DockStyle.Fill;
            legend1.Name = "Computer";
            this.Computer.Legends.Add(legend1);
            this.Computer.Location = new System.Drawing.Point(24, 20);
            this.Computer.Margin = new Padding(0);
            this.Computer.Name = "Computer";
            this.Computer.Palette = ChartColorPalette.BrightPastel;
            series1.BorderColor = System.Drawing.Color.White;
            series1.ChartArea = "AccountProperties";
            series1.ChartType = SeriesChartType.Pie;
            series1["DoughnutRadius"] = "60";
            series1["PieLabelStyle"] = "Inside";
            series1["PieLineColor"] = "Black";
            series1.Legend = "Computer";
            series1.MarkerBorderColor = System.Drawing.Color.White;
            series1.Name = "Computer";
            series1.XValueMember = "StatusName";
            series1.YValueMembers = "Computers";
            this.Computer.Series.Add(series1);
            this.Computer.Size = new System.Drawing.Size(329, 254);
            this.Computer.TabIndex = 5;
            // 
            // User
            // 
            chartArea2.Name = "AccountProperties";
            this.User.ChartAreas.Add(chartArea2);
            this.User.Dock = DockStyle.Fill;
            legend2.Name = "User";
            this.User.Legends.Add(legend2);
            this.User.Location = new System.Drawing.Point(353, 20);
            this.User.Margin = new Padding(0);
            this.User.Name = "User";
            this.User.Palette = ChartColorPalette.BrightPastel;
            series2.BorderColor = System.Drawing.Color.White;
            series2.ChartArea = "AccountProperties";
            series2.ChartType = SeriesChartType.Pie;
            series2["DoughnutRadius"] = "60";
            series2["PieLabelStyle"] = "Inside";
            series2["PieLineColor"] = "Black";
            series2.Legend = "User";
            series2.MarkerBorderColor = System.Drawing.Color.White;
            series2.Name = "User";
            series2.XValueMember = "StatusName";
            series2.YValueMembers = "Computers";
            this.User.Series.Add(series2);
            this.User.Size = new System.Drawing.Size(329, 254);
            this.User.TabIndex = 6;
            this.User.Paint += new PaintEventHandler(this.User_Paint);
            // 
            // bgwUpdate
            // 
            this.bgwUpdate.DoWork += bgwUpdate_DoWork;
            // 
            // tlpQuickLinks
            // 
            this.tlpQuickLinks.ColumnCount = 8;
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tlpQuickLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tlpQuickLinks.Controls.Add(this.lblHeaderMgmt, 0, 0);
            this.tlpQuickLinks.SetColumnSpan(this.lblHeaderMgmt, 8);
            this.tlpQuickLinks.Dock = DockStyle.Top;
            this.tlpQuickLinks.Location = new System.Drawing.Point(1, 1);
            this.tlpQuickLinks.Margin = new Padding(0);
            this.tlpQuickLinks.Name = "tlpQuickLinks";
            this.tlpQuickLinks.RowCount = 3;
            this.tlpQuickLinks.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpQuickLinks.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpQuickLinks.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpQuickLinks.Size = new System.Drawing.Size(686, 147);
            this.tlpQuickLinks.TabIndex = 7;
            // 
            // UCHome
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.tlpMain);
            this.Name = "UCHome";
            this.Size = new System.Drawing.Size(678, 437);
            this.Load += new System.EventHandler(this.UCHome_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.pnlStat.ResumeLayout(false);
            this.tlpDashboard.ResumeLayout(false);
            this.ResumeLayout(false);

        }        
        #endregion Component Designer generated code
    }
}
