/*
 * A home screen that, on load, looks up the domain, the answering controller and the user and
 * computer account counts for the current scope on a background worker and shows them in labels.
 * Two navigator strips open other screens: the reporting strip matches a button's tooltip and the
 * configuration strip matches its text. Either handler then disables the clicked button and
 * re-enables the other plain buttons. It empties the host panel, disposing every screen in it
 * including this one, and adds the new screen. Paint handlers draw a blue rule under the headers
 * and the statistics panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.DirectoryServices;
using GeneralLib.DesktopControls;
using GeneralLib;
using CommonLibrary;
using GeneralLib.ADUtil;
using Helper;
using BELLARIADesktopControlsLib;
using System.ComponentModel;

using ADAccountTracker.Properties;

namespace ADAccountTracker
{
	/// <summary>
	/// Home screen hosted inside a Panel of the FormStartup main window. Its navigator buttons replace
	/// the whole content of that panel with the chosen screen, including this control itself.
	/// </summary>
	public class UcMainHome : UserControl
	{
		#region Definition
		/// <summary>
		/// Assigned by whoever creates this control, before it is added to the host panel.
		/// </summary>
		public string _currentScope;
		/// <summary>
		/// Copied from the host FormStartup when the Configurations Home branch builds a new home
		/// screen.
		/// </summary>
		public bool _isCurrentDomain;

		private System.ComponentModel.IContainer components;
		private BindingNavigator miniToolStrip;
		private Label lblHeaderConfig;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel pnlContentReports;
		/// <summary>
		/// Reporting strip whose clicks are dispatched on each button's ToolTipText.
		/// </summary>
		private BindingNavigator bnReporting;
		private ToolStripButton InactiveUsers;
		private ToolStripButton DisabledUsers;
		private ToolStripButton NeverLoggedOn;
		private ToolStripButton PasswordExpired;
		private ToolStripButton PasswordAboutExpire;
		private ToolStripButton AccountExpired;
		private ToolStripButton AccountAboutExpire;
		private ToolStripButton DeletedUsers;
		private ToolStripButton Locked;
		private ToolStripButton DisabledComputers;
		private ToolStripButton DeletedComputers;
		private Label lblHeaderReports;
		private Panel pnlStatistics;
		private PictureBox pictureBox1;
		private PictureBox pbSupport;
		private PictureBox pbSales;
		private LinkLabel linkLabel1;
		private Label label4;
		private LinkLabel lnkSupportMail;
		private Label label3;
		private LinkLabel lnkSalesMail;
		private Label label2;
		private Label label1;
		/// <summary>
		/// Set from the worker result's fourth element; it keeps its designer text "0" if the
		/// worker fails.
		/// </summary>
		private Label lblComputerCount;
		/// <summary>
		/// Set from the worker result's third element; it keeps "0" on failure.
		/// </summary>
		private Label lblUserCount;
		private Label label12;
		private Label label11;
		/// <summary>
		/// Configuration strip whose clicks are dispatched on each button's Text.
		/// </summary>
		private BindingNavigator bnConfigs;
		private ToolStripButton managedomains;
		private ToolStripButton adsearchsettings;
		private ToolStripButton smtpsettings;
		private ToolStripButton admgmtsettings;
		private ToolStripButton adpropertysettings;
		private ToolStripButton adcreationupdationsettings;
		private ToolStripButton marcosettings;
		/// <summary>
		/// Written by the Configurations Home branch before the new home loads, then overwritten by
		/// the count worker's completion, on success or error.
		/// </summary>
		private Label lblServer;
		private Label lblDomain;
		#endregion

		#region Main Constructor
		public UcMainHome()
		{
			// Also wires Load to UcMainHome_Load, which starts the directory lookups.
			InitializeComponent();
			// Fill lets each swapped-in screen take the whole host panel.
			this.Dock = DockStyle.Fill;			
		}
		#endregion

		#region Events
		/// <summary>
		/// A new worker is created on each load. Its result is a four-element string array whose
		/// fixed order (domain, server, user count, computer count) the completion handler indexes
		/// by position.
		/// </summary>
		private BackgroundWorker bgwCount;

		/// <summary>Names the domain and controller worked with, and counts its accounts in the background.</summary>
		private void UcMainHome_Load(object sender, EventArgs e)
		{
			// Keeps the designer from running directory queries when it hosts this control.
			if (DesignMode)
				return;
			bgwCount = new BackgroundWorker();
			bgwCount.DoWork += bgwCount_DoWork;
			// On error only the server label shows the exception message, and the domain and count
			// labels keep their previous text.
			bgwCount.RunWorkerCompleted += (s, a) =>
			{
				if (a.Error != null)
				{
					lblServer.Text = "Server : " + a.Error.Message;
					return;
				}
				var found = (string[])a.Result;
				lblDomain.Text = "Domain : " + found[0];
				lblServer.Text = "Server : " + found[1];
				lblUserCount.Text = found[2];
				lblComputerCount.Text = found[3];
			};
			// The scope is handed to the worker as its argument. A null scope means the machine's
			// current domain.
			bgwCount.RunWorkerAsync(CommonLibrary.CurrentSettings.currentScopeMgmt);
		}

		/// <summary>The domain, the controller that answers, and the numbers of user and computer accounts of the scope.</summary>
		private void bgwCount_DoWork(object sender, DoWorkEventArgs e)
		{
			var scope = (GeneralLib.ScopeManagement)e.Argument;
			string domain = scope == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name : scope.DomainName;
			// The entry is disposed when the counts are done. Any exception thrown here or below
			// reaches the completion handler as a.Error.
			using (var entry = scope == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scope.ConnectedDC, scope.Scope), scope.Username, scope.Password))
			{
				// The controllers are looked for in the whole domain, as the Domains page checks a scope.
				string server = scope == null ? ADUtil.GetConnectedDNS(null) : null, message;
				// With a scope, the server comes from the status check's out parameter and its
				// message is discarded.
				if (scope != null)
					ServiceHelpUtil.CheckScopeStatus(scope, out message, out server);
				// The computer count searches under the bound entry with the computer category
				// filter. The user count is passed the scope itself.
				e.Result = new[] { domain, server, ObjectPickerUtil.GetADUsersCount(scope).ToString(), DashBoadUpdater.GetObjectsCount(entry, "(objectCategory=Computer)", false).ToString() };
			}
		}
		#endregion

		/// <summary>
		/// The font is rebuilt at the item's current size so that only the style changes. The hover
		/// handler adds the underline and this one removes it.
		/// </summary>
		private void itemMainReport_MouseLeave(object sender, EventArgs e)
		{
			((ToolStripItem)sender).Font = new System.Drawing.Font("Arial Narrow", ((ToolStripItem)sender).Font.Size, System.Drawing.FontStyle.Regular);
		}

		private void itemMainReport_MouseHover(object sender, EventArgs e)
		{
			((ToolStripItem)sender).Font = new System.Drawing.Font("Arial Narrow", ((ToolStripItem)sender).Font.Size, System.Drawing.FontStyle.Underline);
		}
		


		private void tsmMgmtCreate_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}

		private void lblHeaderConfig_Paint(object sender, PaintEventArgs e)
		{
			Label label1 = (Label)sender;
			// y is the last row of pixels, so the line runs along the bottom edge of the label as a
			// header rule starting 2 px in.
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Brushes.CornflowerBlue), 2, label1.Height - 1, label1.Width, label1.Height - 1);
		}

		private void pnlStatistics_Paint(object sender, PaintEventArgs e)
		{
			Panel mainpanel = (Panel)sender;
			// Same bottom-edge rule as the header labels, drawn under the statistics panel.
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Brushes.CornflowerBlue), 2, mainpanel.Height - 1, mainpanel.Width, mainpanel.Height - 1);
		}

		#region Configurations
		/// <summary>
		/// The clicked item is cast to ToolStripButton, so any other item type throws. Each button
		/// placed on bnConfigs needs a matching branch, because an unmatched text leaves control
		/// null and the Dock assignment below throws after the panel has already been emptied.
		/// </summary>
		private void bnConfigs_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			Control control = null;
			ToolStripButton clickedControl = (ToolStripButton)e.ClickedItem;

			// Dispatch here is keyed on the button Text, not the tooltip, so these strings must
			// match the Text of the buttons on bnConfigs exactly.
			if (clickedControl.Text.Equals("Managed Domains"))
				control = new ADAccountTracker.UCMainConfigDomain();

			else  if (clickedControl.Text.Equals("AD Property Settings"))
                control = new ADAccountTracker.UCMainConfigProperties();

			else if (clickedControl.Text.Equals("Ad Management"))
                control = new ADAccountTracker.UCMainConfigData();

			else if (clickedControl.Text.Equals("Email Settings"))
                control = new ADAccountTracker.UCMainConfigSMTP();

			else if (clickedControl.Text.Equals("Auto Mail Settings"))
				control = new ADAccountTracker.UCMainConfigNotifications();

			else if (clickedControl.Text.Equals("Macro Settings"))
				control = new ADAccountTracker.UCMainMacros();

			else if (clickedControl.Text.Equals("Home"))
			{
				// The new home copies scope and domain state from the host form, which must be a
				// FormStartup. These fields are assigned before the control is added to the
				// panel, so they are already in place when it loads.
				control = new ADAccountTracker.UcMainHome();
				((UcMainHome)control)._currentScope = ((FormStartup)this.ParentForm)._currentDomainName;
				((UcMainHome)control)._isCurrentDomain = ((FormStartup)this.ParentForm)._isCurrentDomain;

				// For "local" the server label keeps its designer placeholder text.
				if(((FormStartup)this.ParentForm)._currentDomainName != "local" )
					((UcMainHome)control).lblServer.Text = "Server : " + ((FormStartup)this.ParentForm)._currentDomainName;
			}
			else if (clickedControl.Text.Equals("Statistical Reports"))
				control = new ADAccountTracker.UcMainHome();			

			// The disabled button marks the screen that is currently shown and blocks a second
			// click that would rebuild it.
			clickedControl.Enabled = false;
			// Only items whose exact type is ToolStripButton are re-enabled. Separators, labels
			// and subclasses are left as they are, so the clicked button stays the only disabled
			// one.
			foreach (ToolStripItem j in clickedControl.Owner.Items)
				if (j.GetType() == typeof(ToolStripButton) && j != e.ClickedItem)
					j.Enabled = true;

			// this.Parent must be a Panel or the cast throws. The count is read once because
			// RemoveAt(0) shrinks the collection. With 3 children, three removals at index 0 empty
			// it, and this control goes with them. Each removed screen is disposed.
			var ctrls = ((Panel)this.Parent).Controls;
			if (ctrls.Count >= 1)
			{
				int count = ctrls.Count;
				for (int startControl = 0; startControl < count; startControl++)
					using (ctrls[0])
						ctrls.RemoveAt(0);
			}

			// Fill is applied here. The reporting handler adds its screen without this step.
			control.Dock = DockStyle.Fill;
			// Once the new screen is created in the panel its Load runs, and for a new home that
			// starts its own count worker.
			ctrls.Add(control);
		}
		#endregion

		/// <summary>
		/// Same bottom-edge rule as lblHeaderConfig_Paint, drawn under the Reporting header.
		/// </summary>
		private void lblHeaderReports_Paint(object sender, PaintEventArgs e)
		{
			Label label1 = (Label)sender;
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Brushes.CornflowerBlue), 2, label1.Height - 1, label1.Width, label1.Height - 1);
		}

		#region Reporting
		/// <summary>
		/// Only four buttons are placed on bnReporting: Inactive Users, Disabled Users, Locked
		/// Users and the one whose tooltip is "Never Logged on Computers". Those tooltips select
		/// the first, second, ninth and tenth branches. As in the configuration handler, an
		/// unmatched tooltip leaves control null and the Add below receives it after the panel is
		/// cleared.
		/// </summary>
		private void bnReporting_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			Control control = null;
			ToolStripButton clickedControl = (ToolStripButton)e.ClickedItem;

			// Dispatch is keyed on the exact ToolTipText set in InitializeComponent, compared
			// case-sensitively. Editing a tooltip string without editing the matching branch
			// leaves the click with no screen to show. "Never Logged on Computers" is the key that
			// opens the "Disabled Computers" report.
			if (clickedControl.ToolTipText.Equals("Inactive Users"))
				control = new ADAccountTracker.UCMainManagement("Inactive Users");

			else if (clickedControl.ToolTipText.Equals("Disabled Users"))
				control = new ADAccountTracker.UCMainManagement("Disabled Users");

			else if (clickedControl.ToolTipText.Equals("Never Logged On"))
				control = new ADAccountTracker.UCMainManagement("Never Logged On Users");

			else if (clickedControl.ToolTipText.Equals("Password Expired Users"))
				control = new ADAccountTracker.UCMainManagement("Password Expired Users");

			else if (clickedControl.ToolTipText.Equals("Password Aboout To Expire Users"))
				control = new ADAccountTracker.UCMainManagement("Password About To Expire");

			else if (clickedControl.ToolTipText.Equals("Account Expired Users"))
				control = new ADAccountTracker.UCMainManagement("Account Expired Users");

			else if (clickedControl.ToolTipText.Equals("Account Aboout To Expire Users"))
				control = new ADAccountTracker.UCMainManagement("Account About To Expire");

			else if (clickedControl.ToolTipText.Equals("Deleted Users"))
				control = new ADAccountTracker.UCMainManagement("Deleted Users");

			else if (clickedControl.ToolTipText.Equals("Locked Users"))
				control = new ADAccountTracker.UCMainManagement("Locked Users");

			else if (clickedControl.ToolTipText.Equals("Never Logged on Computers"))
				control = new ADAccountTracker.UCMainManagement("Disabled Computers");

			else if (clickedControl.ToolTipText.Equals("Deleted Computers"))
				control = new ADAccountTracker.UCMainManagement("Deleted Computers");



			else if (clickedControl.ToolTipText.Equals("Home"))
				control = new ADAccountTracker.UcMainHome();

			// Marks the shown report and blocks a repeat click, and re-enables the other plain
			// buttons on the same strip.
			clickedControl.Enabled = false;
			foreach (ToolStripItem j in clickedControl.Owner.Items)
				if (j.GetType() == typeof(ToolStripButton) && j != e.ClickedItem)
					j.Enabled = true;

			// Same clearing as in bnConfigs_ItemClicked. This control removes and disposes itself,
			// so nothing after the Add should rely on this.Parent.
			var ctrls = ((Panel)this.Parent).Controls;
			if (ctrls.Count >= 1)
			{
				int count = ctrls.Count;
				for (int startControl = 0; startControl < count; startControl++)
					using (ctrls[0])
						ctrls.RemoveAt(0);
			}

			// No Dock is set here. A new UcMainHome fills the panel because its constructor sets
			// Fill.
			ctrls.Add(control);
		}
		#endregion		

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed resources are released, and only when disposing is true. The components
			// container holds the three navigators that were created with it.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			// The base Control disposal also disposes the child controls, such as the table layout
			// and its labels.
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UcMainHome));
			this.miniToolStrip = new BindingNavigator(this.components);
			this.lblHeaderConfig = new Label();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.pnlContentReports = new Panel();
			this.lblServer = new Label();
			this.lblDomain = new Label();
			this.bnConfigs = new BindingNavigator(this.components);
			this.managedomains = new ToolStripButton();
			this.adpropertysettings = new ToolStripButton();
			this.admgmtsettings = new ToolStripButton();
			this.smtpsettings = new ToolStripButton();
			this.adcreationupdationsettings = new ToolStripButton();
			this.marcosettings = new ToolStripButton();
			this.bnReporting = new BindingNavigator(this.components);
			this.InactiveUsers = new ToolStripButton();
			this.DisabledUsers = new ToolStripButton();
			this.NeverLoggedOn = new ToolStripButton();
			this.PasswordExpired = new ToolStripButton();
			this.PasswordAboutExpire = new ToolStripButton();
			this.AccountExpired = new ToolStripButton();
			this.AccountAboutExpire = new ToolStripButton();
			this.DeletedUsers = new ToolStripButton();
			this.Locked = new ToolStripButton();
			this.DisabledComputers = new ToolStripButton();
			this.DeletedComputers = new ToolStripButton();
			this.lblHeaderReports = new Label();
			this.pnlStatistics = new Panel();
			this.pictureBox1 = new PictureBox();
			this.pbSupport = new PictureBox();
			this.pbSales = new PictureBox();
			this.linkLabel1 = new LinkLabel();
			this.label4 = new Label();
			this.lnkSupportMail = new LinkLabel();
			this.label3 = new Label();
			this.lnkSalesMail = new LinkLabel();
			this.label2 = new Label();
			this.label1 = new Label();
			this.lblComputerCount = new Label();
			this.lblUserCount = new Label();
			this.label12 = new Label();
			this.label11 = new Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.pnlContentReports.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bnConfigs)).BeginInit();
			this.bnConfigs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bnReporting)).BeginInit();
			this.bnReporting.SuspendLayout();
			this.pnlStatistics.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSupport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSales)).BeginInit();
			this.SuspendLayout();

			this.lblHeaderConfig.AutoSize = true;
			this.lblHeaderConfig.BackColor = System.Drawing.SystemColors.Control;
			this.lblHeaderConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblHeaderConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeaderConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHeaderConfig.Location = new System.Drawing.Point(3, 0);
			this.lblHeaderConfig.Name = "lblHeaderConfig";
			this.lblHeaderConfig.Padding = new System.Windows.Forms.Padding(3);
			this.lblHeaderConfig.Size = new System.Drawing.Size(794, 25);
			this.lblHeaderConfig.TabIndex = 0;
			this.lblHeaderConfig.Text = "Configurations";
			this.lblHeaderConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHeaderConfig.Paint += new PaintEventHandler(this.lblHeaderConfig_Paint);

			this.miniToolStrip.AddNewItem = null;
			this.miniToolStrip.CountItem = null;
			this.miniToolStrip.DeleteItem = null;
			this.miniToolStrip.Dock = DockStyle.Left;
			this.miniToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.miniToolStrip.Location = new System.Drawing.Point(0, 0);
			this.miniToolStrip.MoveFirstItem = null;
			this.miniToolStrip.MoveLastItem = null;
			this.miniToolStrip.MoveNextItem = null;
			this.miniToolStrip.MovePreviousItem = null;
			this.miniToolStrip.Name = "miniToolStrip";
			this.miniToolStrip.PositionItem = null;
			this.miniToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.miniToolStrip.Size = new System.Drawing.Size(25, 538);
			this.miniToolStrip.TabIndex = 0;
			this.miniToolStrip.Text = "miniToolStrip";

			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.pnlContentReports, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.bnReporting, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblHeaderReports, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.pnlStatistics, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblHeaderConfig, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.bnConfigs, 1, 3);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(30, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 535);
			this.tableLayoutPanel1.TabIndex = 0;

			this.pnlContentReports.BackColor = System.Drawing.SystemColors.Control;
			this.pnlContentReports.Controls.Add(this.lblServer);
			this.pnlContentReports.Controls.Add(this.lblDomain);
			this.pnlContentReports.Dock = DockStyle.Fill;
			this.pnlContentReports.Location = new System.Drawing.Point(3, 3);
			this.pnlContentReports.Name = "pnlContentReports";
			this.pnlContentReports.Size = new System.Drawing.Size(194, 44);
			this.pnlContentReports.TabIndex = 9;

			this.lblServer.BackColor = System.Drawing.SystemColors.Control;
			this.lblServer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblServer.Location = new System.Drawing.Point(0, 30);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(194, 17);
			this.lblServer.TabIndex = 4;
			this.lblServer.Text = "Server : XXXXXXXXXXXXXXXXXXXXX";
			this.lblServer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblServer.BackColor = System.Drawing.Color.LightBlue;
			this.lblServer.ForeColor = System.Drawing.Color.Firebrick;

			this.lblDomain.BackColor = System.Drawing.SystemColors.Control;
			this.lblDomain.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblDomain.Location = new System.Drawing.Point(0, 0);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(194, 19);
			this.lblDomain.TabIndex = 4;
			this.lblDomain.Text = "Domain : XXXXXXXXXXXXXXXXXXXXX";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDomain.BackColor = System.Drawing.Color.LightBlue;
			this.lblDomain.ForeColor = System.Drawing.Color.Firebrick;

			this.bnConfigs.BackColor = System.Drawing.Color.LightBlue;
			this.bnConfigs.Dock = DockStyle.Fill;
			this.bnConfigs.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.bnConfigs.Items.AddRange(new ToolStripItem[] { this.managedomains, this.adpropertysettings, this.admgmtsettings, this.smtpsettings, this.adcreationupdationsettings, this.marcosettings });
			this.bnConfigs.Name = "bnConfigs";
			this.bnConfigs.ItemClicked += new ToolStripItemClickedEventHandler(this.bnConfigs_ItemClicked);
			this.managedomains.Text = "Managed Domains";
			this.adpropertysettings.Text = "AD Property Settings";
			this.admgmtsettings.Text = "Ad Management";
			this.smtpsettings.Text = "Email Settings";
			this.adcreationupdationsettings.Text = "Auto Mail Settings";
			this.marcosettings.Text = "Macro Settings";

			this.bnReporting.AddNewItem = null;
			this.bnReporting.AutoSize = false;
			this.bnReporting.BackColor = System.Drawing.Color.LightBlue;
			this.bnReporting.CountItem = null;
			this.bnReporting.DeleteItem = null;
			this.bnReporting.Dock = DockStyle.Fill;
			this.bnReporting.Items.AddRange(new ToolStripItem[] {
				this.InactiveUsers,
				this.DisabledUsers,
				this.Locked,
				this.DisabledComputers,
			});
			this.bnReporting.Location = new System.Drawing.Point(3, 53);
			this.bnReporting.MoveFirstItem = null;
			this.bnReporting.MoveLastItem = null;
			this.bnReporting.MoveNextItem = null;
			this.bnReporting.MovePreviousItem = null;
			this.bnReporting.Name = "bnReporting";
			this.bnReporting.PositionItem = null;
			this.bnReporting.Renderer = new Helper.ToolStripProfessionalRendererTinny();
			this.bnReporting.Size = new System.Drawing.Size(194, 34);
			this.bnReporting.TabIndex = 9;
			this.bnReporting.Text = "bindingNavigator1";
			this.bnReporting.ItemClicked += new ToolStripItemClickedEventHandler(this.bnReporting_ItemClicked);

			this.InactiveUsers.Image = Resources.Inactive_User;
			this.InactiveUsers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.InactiveUsers.ToolTipText = "Inactive Users";

			this.DisabledUsers.Image = Resources.Inactive_User48;
			this.DisabledUsers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.DisabledUsers.ToolTipText = "Disabled Users";

			this.Locked.Image = Resources.Lock1;
			this.Locked.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.Locked.ToolTipText = "Locked Users";

			this.DisabledComputers.Image = Resources.Inactive_PC48;
			this.DisabledComputers.ToolTipText = "Never Logged on Computers";

			this.lblHeaderReports.AutoSize = true;
			this.lblHeaderReports.BackColor = System.Drawing.SystemColors.Control;
			this.lblHeaderReports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblHeaderReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeaderReports.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHeaderReports.Location = new System.Drawing.Point(3, 93);
			this.lblHeaderReports.Name = "lblHeaderReports";
			this.lblHeaderReports.Padding = new System.Windows.Forms.Padding(3);
			this.lblHeaderReports.Size = new System.Drawing.Size(194, 25);
			this.lblHeaderReports.TabIndex = 0;
			this.lblHeaderReports.Text = "Reporting";
			this.lblHeaderReports.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblHeaderReports.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeaderReports_Paint);

			this.pnlStatistics.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.pnlStatistics.Controls.Add(this.pictureBox1);
			this.pnlStatistics.Controls.Add(this.pbSupport);
			this.pnlStatistics.Controls.Add(this.pbSales);
			this.pnlStatistics.Controls.Add(this.linkLabel1);
			this.pnlStatistics.Controls.Add(this.label4);
			this.pnlStatistics.Controls.Add(this.lnkSupportMail);
			this.pnlStatistics.Controls.Add(this.label3);
			this.pnlStatistics.Controls.Add(this.lnkSalesMail);
			this.pnlStatistics.Controls.Add(this.label2);
			this.pnlStatistics.Controls.Add(this.label1);
			this.pnlStatistics.Controls.Add(this.lblComputerCount);
			this.pnlStatistics.Controls.Add(this.lblUserCount);
			this.pnlStatistics.Controls.Add(this.label12);
			this.pnlStatistics.Controls.Add(this.label11);
			// The statistics have no places of their own: the counts, then the contacts.
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label11.Location = new System.Drawing.Point(4, 28);
			this.lblUserCount.Location = new System.Drawing.Point(140, 26);
			this.label12.Location = new System.Drawing.Point(4, 52);
			this.lblComputerCount.Location = new System.Drawing.Point(140, 50);
			this.pictureBox1.Bounds = new System.Drawing.Rectangle(4, 80, 186, 2);
			this.pbSupport.Bounds = new System.Drawing.Rectangle(4, 94, 40, 40);
			this.label3.Location = new System.Drawing.Point(50, 94);
			this.lnkSupportMail.Location = new System.Drawing.Point(50, 114);
			this.pbSales.Bounds = new System.Drawing.Rectangle(4, 144, 40, 40);
			this.label2.Location = new System.Drawing.Point(50, 144);
			this.lnkSalesMail.Location = new System.Drawing.Point(50, 164);
			this.label4.Location = new System.Drawing.Point(4, 194);
			this.linkLabel1.Location = new System.Drawing.Point(4, 212);
			this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlStatistics.Location = new System.Drawing.Point(3, 123);
			this.pnlStatistics.MaximumSize = new System.Drawing.Size(441, 274);
			this.pnlStatistics.MinimumSize = new System.Drawing.Size(194, 400);
			this.pnlStatistics.Name = "pnlStatistics";
			this.pnlStatistics.Size = new System.Drawing.Size(194, 409);
			this.pnlStatistics.TabIndex = 6;
			this.pnlStatistics.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlStatistics_Paint);

			this.pbSupport.Image = Resources.SupportTeam;

			this.pbSales.Image = Resources.SalesTeam;

			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabel1.LinkColor = System.Drawing.Color.Maroon;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "www.vendor.example";

			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Text = "For More Info.";

			this.lnkSupportMail.AutoSize = true;
			this.lnkSupportMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkSupportMail.LinkColor = System.Drawing.Color.Maroon;
			this.lnkSupportMail.TabStop = true;
			this.lnkSupportMail.Text = "support@vendor.example";

			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Text = "For Technical Support";

			this.lnkSalesMail.AutoSize = true;
			this.lnkSalesMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkSalesMail.LinkColor = System.Drawing.Color.Maroon;
			this.lnkSalesMail.TabStop = true;
			this.lnkSalesMail.Text = "sales@vendor.example";

			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Text = "Sales Info.";

			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Text = "Computer Accounts";

			this.lblComputerCount.AutoSize = true;
			this.lblComputerCount.BackColor = System.Drawing.Color.Transparent;
			this.lblComputerCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblComputerCount.ForeColor = System.Drawing.Color.Sienna;
			this.lblComputerCount.Text = "0";

			this.lblUserCount.AutoSize = true;
			this.lblUserCount.BackColor = System.Drawing.Color.Transparent;
			this.lblUserCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUserCount.ForeColor = System.Drawing.Color.Maroon;
			this.lblUserCount.Text = "0";

			this.label12.AutoSize = true;
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label12.Text = "Total Computer Accounts";

			this.label11.AutoSize = true;
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label11.Text = "Total User Count";

			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.miniToolStrip);
			this.Name = "UcMainHome";
			this.Size = new System.Drawing.Size(750, 535);
			this.Load += new System.EventHandler(this.UcMainHome_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.pnlContentReports.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bnConfigs)).EndInit();
			this.bnConfigs.ResumeLayout(false);
			this.bnConfigs.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bnReporting)).EndInit();
			this.bnReporting.ResumeLayout(false);
			this.bnReporting.PerformLayout();
			this.pnlStatistics.ResumeLayout(false);
			this.pnlStatistics.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSupport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSales)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
