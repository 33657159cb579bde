using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IADAccountTracker;

namespace ADAccountTracker
{
    /// <summary>
    /// The main window: a navigation strip over a content panel that hosts one screen at a time. It
    /// opens on the home screen.
    /// </summary>
    public class FormStartup : Form
    {
        /// <summary>The screens, by index: the text, and the image name in Properties.Resources and among the quick-link icons.</summary>
        internal static readonly string[,] Screens = { { "Home", "home" }, { "Management", "mgmt" }, { "Configuration", "config" }, { "Reporting", "reportgray" } };

        private ToolStrip tsNavigation;
        private ToolStripDropDownButton tsSchedules;
        private FormServiceConfig serviceWindow;
        private Panel pnlContent;
        private UCHome home;
        private int configIndex;

        private static SessionModel session;

        /// <summary>The session of the account the program runs as (App.config's DirectoryUser).</summary>
        public static SessionModel SESSION_MODEL
        {
            get { return session ?? (session = new SessionModel(System.Configuration.ConfigurationManager.AppSettings["DirectoryUser"])); }
            set { session = value; }
        }

        public FormStartup()
        {
            InitializeComponent();
            Program.defaultForm = this;
            Program.configTemp = this;
            ShowScreen(0);
        }

        /// <summary>The domain the screens work in: "local" for the machine's own domain.</summary>
        public string _currentDomainName
        {
            get { return CommonLibrary.CurrentSettings.currentScopeMgmt == null ? "local" : CommonLibrary.CurrentSettings.currentScopeMgmt.DomainName; }
        }

        public bool _isCurrentDomain
        {
            get { return CommonLibrary.CurrentSettings.currentScopeMgmt == null; }
        }

        /// <summary>Records the configuration page shown, so that Configuration opens on it again.</summary>
        public void SetActiveIndex(int index)
        {
            configIndex = index;
        }

        /// <summary>
        /// Shows the screen of that index in the content panel. The home screen is kept while other
        /// screens are shown, and built anew only when GF.NeedRefresh says its settings changed.
        /// </summary>
        public void ShowScreen(int index)
        {
            Control screen;
            switch (index)
            {
                case 1:
                    screen = new UCMainManagement();
                    break;
                case 2:
                    var config = new UCMainConfig(configIndex);
                    config.SetFormBaseToControls();
                    screen = config;
                    break;
                case 3:
                    screen = new UcMainHome();
                    break;
                default:
                    if (home == null || GF.NeedRefresh)
                    {
                        home?.Dispose();
                        home = new UCHome();
                    }
                    screen = home;
                    break;
            }
            foreach (Control old in pnlContent.Controls.Cast<Control>().ToList())
            {
                pnlContent.Controls.Remove(old);
                if (old != home) old.Dispose();
            }
            screen.Dock = DockStyle.Fill;
            pnlContent.Controls.Add(screen);
        }

        private void tsNavigation_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem != tsSchedules)
                ShowScreen(tsNavigation.Items.IndexOf(e.ClickedItem));
        }

        private void ShowDialogOf(Form dialog)
        {
            using (dialog)
                dialog.ShowDialog(this);
        }

        /// <summary>The service window, placed under the item that opens it; the item closes it again.</summary>
        private void ShowServiceWindow()
        {
            if (serviceWindow != null)
            {
                serviceWindow.Close();
                return;
            }
            serviceWindow = new FormServiceConfig { Location = tsNavigation.PointToScreen(new Point(tsSchedules.Bounds.Left, tsSchedules.Bounds.Bottom)) };
            serviceWindow.FormClosed += (s, e) => serviceWindow = null;
            serviceWindow.Show(this);
        }

        private void InitializeComponent()
        {
            this.tsNavigation = new ToolStrip();
            this.pnlContent = new Panel();
            this.SuspendLayout();
            // 
            // tsNavigation
            // 
            for (int i = 0; i < Screens.GetLength(0); i++)
            {
                this.tsNavigation.Items.Add(new ToolStripButton(Screens[i, 0], (Image)Properties.Resources.ResourceManager.GetObject(Screens[i, 1])));
            }
            this.tsSchedules = new ToolStripDropDownButton("Schedules", (Image)Properties.Resources.ResourceManager.GetObject("config"));
            this.tsSchedules.DropDownItems.Add("Alert schedule", null, (s, e) => ShowDialogOf(new FormNewSchedule()));
            this.tsSchedules.DropDownItems.Add("Report schedule", null, (s, e) => ShowDialogOf(new FormScheduleReports()));
            this.tsSchedules.DropDownItems.Add("Alert schedules list", null, (s, e) => ShowDialogOf(new FormSchedules()));
            this.tsSchedules.DropDownItems.Add("Service", null, (s, e) => ShowServiceWindow());
            this.tsNavigation.Items.Add(this.tsSchedules);
            this.tsNavigation.GripStyle = ToolStripGripStyle.Hidden;
            this.tsNavigation.ImageScalingSize = new Size(24, 24);
            this.tsNavigation.Name = "tsNavigation";
            this.tsNavigation.ItemClicked += new ToolStripItemClickedEventHandler(this.tsNavigation_ItemClicked);
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = DockStyle.Fill;
            this.pnlContent.Name = "pnlContent";
            // 
            // FormStartup
            // 
            this.ClientSize = new Size(1000, 640);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.tsNavigation);
            this.Name = "FormStartup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "AD Account Tracker";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
