/*
 * Shows one settings page at a time below a header row of seven button-styled radio buttons.
 * Checking a button makes its handler empty pnlMain, dispose the old page, dock a new page there
 * and store its index through Program.configTemp.SetActiveIndex. FindIndex picks the starting
 * button from an index, and Load falls back to the domains page if none was picked. The static
 * NewTable and AddRow helpers build the two-column label-and-field tables that the pages use.
 */
using GeneralLib.DesktopControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ADAccountTracker
{
public class UCMainConfig : UserControl
{
    /// <summary>
    /// Set only by the macros handler. The properties page is kept in the next field, and every
    /// other page lives only in a local variable and in pnlMain.
    /// </summary>
    UCMainMacros UCmacroConfig = null;
    UCMainConfigProperties ucMainConfigProp = null;

    private IContainer components = null;
    private TableLayoutPanel tableLayoutPanel1;
    private Panel pnlMain;
    private Panel pnlHeaderConfig;
    private RadioButton rbSearch;
    private RadioButton rbConfiguration;
    private RadioButton rbColumns;
    private RadioButton rbDomains;
    private RadioButton rbMacroSettings;
    private RadioButton rbMailNotifySettings;
    private RadioButton rbSMTP;
    private Label lblHeadSplit;

    /// <summary>
    /// InitializeComponent must run first because FindIndex checks buttons that it creates and
    /// wires. Checking a button runs a handler during construction, so Program.configTemp must be
    /// set before this control is created.
    /// </summary>
    public UCMainConfig(int configIndex)
    {
        InitializeComponent();
        FindIndex(configIndex);
    }


    //Set Radio Buttons
    public void FindIndex(int configIndex)
    {
        // Setting Checked raises CheckedChanged, so each case loads its page and records its
        // index. These cases must stay in step with the SetActiveIndex values in the handlers.
        // Values outside 0 to 6 check nothing.
        switch (configIndex)
        {
            case 0:
                rbDomains.Checked = true;
                break;
            case 1:
                rbSMTP.Checked = true;
                break;
            case 2:
                rbMailNotifySettings.Checked = true;
                break;
            case 3:
                rbMacroSettings.Checked = true;
                break;
            case 4:
                rbColumns.Checked = true;
                break;
            case 5:
                rbConfiguration.Checked = true;
                break;
            case 6:
                rbSearch.Checked = true;
                break;
            default:
                break;
        }
    }

    public void SetFormBaseToControls()
    {
        // The macros page is only created once its button is picked. After ClearPanel the field
        // still holds the disposed page.
        if (UCmacroConfig != null) UCmacroConfig.SetFormBaseToControls();
    }

    /// <summary>
    /// CheckedChanged fires for the button being unchecked as well as the one being checked, so two
    /// handlers run on every switch. The checked one runs last and its page is what stays.
    /// </summary>
    private void rbDomains_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        UCMainConfigDomain ucmcDomain = new UCMainConfigDomain();
        ucmcDomain.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(ucmcDomain);
        // The index passed here must match the case in FindIndex that checks this button.
        Program.configTemp.SetActiveIndex(0);
    }

    private void rbSMTP_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        UCMainConfigSMTP ucmcSmtp = new UCMainConfigSMTP();
        ucmcSmtp.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(ucmcSmtp);
        Program.configTemp.SetActiveIndex(1);
    }

    private void rbMailNotifySettings_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        UCMainConfigNotifications ucmcNotify = new UCMainConfigNotifications();
        ucmcNotify.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(ucmcNotify);
        Program.configTemp.SetActiveIndex(2);
    }

    private void rbMacroSettings_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        // Kept in a field so that SetFormBaseToControls can reach the page later.
        this.UCmacroConfig = new UCMainMacros();
        this.UCmacroConfig.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(UCmacroConfig);
        Program.configTemp.SetActiveIndex(3);
    }

    private void rbColumns_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        UCMainConfigData ucmcDataDefault = new UCMainConfigData();
        ucmcDataDefault.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(ucmcDataDefault);
        Program.configTemp.SetActiveIndex(4);
    }

    private void ClearPanel()
    {
        //dispose/remove controls before add new content
        while (pnlMain.Controls.Count > 0)
        {
            // Always take index 0, since each Remove shifts the rest down. Removing before Dispose
            // keeps the panel from holding a disposed child.
            Control ctrl = pnlMain.Controls[0];
            this.pnlMain.Controls.Remove(ctrl);
            ctrl.Dispose();
        }
    }
    private void rbConfiguration_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        ucMainConfigProp = new UCMainConfigProperties();
        ucMainConfigProp.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(ucMainConfigProp);
        Program.configTemp.SetActiveIndex(5);
    }
    private void rbSearch_CheckedChanged(object sender, EventArgs e)
    {
        ClearPanel();
        UCMainConfigSearch ucMainConfigSearch = new UCMainConfigSearch();
        ucMainConfigSearch.Dock = DockStyle.Fill;

        pnlMain.Controls.Add(ucMainConfigSearch);
        Program.configTemp.SetActiveIndex(6);
    }

    /// <summary>
    /// Load fires after the constructor, so a valid index given to FindIndex has already filled
    /// pnlMain by this point.
    /// </summary>
    private void UCMainConfig_Load(object sender, EventArgs e)
    {
        // The page FindIndex chose is already shown; with none chosen, the domains page is shown
        // and index 0 is stored.
        if (pnlMain.Controls.Count == 0)
            rbDomains_CheckedChanged(sender, e);
    }

    /// <summary>Adds a labelled field as the next row of a settings page's table.</summary>
    internal static T AddRow<T>(TableLayoutPanel table, string label, T control) where T : Control
    {
        // Both cells go into row table.RowCount, and then the count is raised, so rows stack in
        // the order of the calls. On a fresh table from NewTable, the first call fills row 0 and
        // leaves RowCount at 1, and the second call fills row 1. The label's 7-pixel top margin
        // lowers its text to sit beside the field.
        table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 7, 3, 3) }, 0, table.RowCount);
        control.Dock = DockStyle.Fill;
        table.Controls.Add(control, 1, table.RowCount);
        table.RowCount++;
        return control;
    }

    /// <summary>A settings page's table of labelled fields.</summary>
    internal static TableLayoutPanel NewTable()
    {
        // The columns are fixed at 160 and 420 pixels, and 10 pixels of padding sit on each side,
        // so the table is 600 pixels wide. AutoSize with Dock Top lets its height grow as AddRow
        // adds rows.
        var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, RowCount = 0, Padding = new Padding(10) };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 420F));
        return table;
    }

    /// <summary>
    /// Program.defaultForm must be set before this control first paints.
    /// </summary>
    private void UCMainConfig_Paint(object sender, PaintEventArgs e)
    {
        // The line spans the startup form's width, not this control's width.
        e.Graphics.DrawLine(new Pen(Color.WhiteSmoke, 1), new Point(0, pnlMain.Height), new Point(Program.defaultForm.Width, pnlMain.Height));
    }

    /// <summary>
    /// Base disposal also disposes child controls, including the page currently in pnlMain.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The header row is a fixed 40 pixels, and pnlMain takes the rest. The buttons are 105 pixels
    /// wide and spaced every 110 pixels from x = 5, so they sit at 5, 115, 225 and on up to 665.
    /// Nothing is checked here, so no page loads until FindIndex or Load runs.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanel1 = new TableLayoutPanel();
        this.pnlHeaderConfig = new Panel();
        this.rbSearch = new RadioButton();
        this.rbConfiguration = new RadioButton();
        this.rbColumns = new RadioButton();
        this.rbDomains = new RadioButton();
        this.rbMacroSettings = new RadioButton();
        this.rbMailNotifySettings = new RadioButton();
        this.rbSMTP = new RadioButton();
        this.lblHeadSplit = new Label();
        this.pnlMain = new Panel();
        this.tableLayoutPanel1.SuspendLayout();
        this.pnlHeaderConfig.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 1;
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel1.Controls.Add(this.pnlHeaderConfig, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.pnlMain, 0, 1);
        this.tableLayoutPanel1.Dock = DockStyle.Fill;
        this.tableLayoutPanel1.Location = new Point(0, 0);
        this.tableLayoutPanel1.Margin = new Padding(0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 2;
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel1.Size = new Size(800, 500);
        this.tableLayoutPanel1.TabIndex = 0;
        // 
        // pnlHeaderConfig
        // 
        this.pnlHeaderConfig.Controls.Add(this.rbSearch);
        this.pnlHeaderConfig.Controls.Add(this.rbConfiguration);
        this.pnlHeaderConfig.Controls.Add(this.rbColumns);
        this.pnlHeaderConfig.Controls.Add(this.rbMacroSettings);
        this.pnlHeaderConfig.Controls.Add(this.rbMailNotifySettings);
        this.pnlHeaderConfig.Controls.Add(this.rbSMTP);
        this.pnlHeaderConfig.Controls.Add(this.rbDomains);
        this.pnlHeaderConfig.Controls.Add(this.lblHeadSplit);
        this.pnlHeaderConfig.Dock = DockStyle.Fill;
        this.pnlHeaderConfig.Location = new Point(0, 0);
        this.pnlHeaderConfig.Margin = new Padding(0);
        this.pnlHeaderConfig.Name = "pnlHeaderConfig";
        this.pnlHeaderConfig.Size = new Size(800, 40);
        this.pnlHeaderConfig.TabIndex = 0;
        // 
        // rbDomains
        // 
        this.rbDomains.Appearance = Appearance.Button;
        this.rbDomains.BackColor = Color.Transparent;
        this.rbDomains.FlatAppearance.BorderSize = 0;
        this.rbDomains.FlatStyle = FlatStyle.Flat;
        this.rbDomains.Location = new Point(5, 5);
        this.rbDomains.Name = "rbDomains";
        this.rbDomains.Size = new Size(105, 30);
        this.rbDomains.TabIndex = 0;
        this.rbDomains.TabStop = true;
        this.rbDomains.Text = "Domains";
        this.rbDomains.TextAlign = ContentAlignment.MiddleCenter;
        this.rbDomains.UseVisualStyleBackColor = false;
        this.rbDomains.CheckedChanged += new EventHandler(this.rbDomains_CheckedChanged);
        // 
        // rbSMTP
        // 
        this.rbSMTP.Appearance = Appearance.Button;
        this.rbSMTP.BackColor = Color.Transparent;
        this.rbSMTP.FlatAppearance.BorderSize = 0;
        this.rbSMTP.FlatStyle = FlatStyle.Flat;
        this.rbSMTP.Location = new Point(115, 5);
        this.rbSMTP.Name = "rbSMTP";
        this.rbSMTP.Size = new Size(105, 30);
        this.rbSMTP.TabIndex = 1;
        this.rbSMTP.Text = "SMTP";
        this.rbSMTP.TextAlign = ContentAlignment.MiddleCenter;
        this.rbSMTP.UseVisualStyleBackColor = false;
        this.rbSMTP.CheckedChanged += new EventHandler(this.rbSMTP_CheckedChanged);
        // 
        // rbMailNotifySettings
        // 
        this.rbMailNotifySettings.Appearance = Appearance.Button;
        this.rbMailNotifySettings.BackColor = Color.Transparent;
        this.rbMailNotifySettings.FlatAppearance.BorderSize = 0;
        this.rbMailNotifySettings.FlatStyle = FlatStyle.Flat;
        this.rbMailNotifySettings.Location = new Point(225, 5);
        this.rbMailNotifySettings.Name = "rbMailNotifySettings";
        this.rbMailNotifySettings.Size = new Size(105, 30);
        this.rbMailNotifySettings.TabIndex = 2;
        this.rbMailNotifySettings.Text = "Notifications";
        this.rbMailNotifySettings.TextAlign = ContentAlignment.MiddleCenter;
        this.rbMailNotifySettings.UseVisualStyleBackColor = false;
        this.rbMailNotifySettings.CheckedChanged += new EventHandler(this.rbMailNotifySettings_CheckedChanged);
        // 
        // rbMacroSettings
        // 
        this.rbMacroSettings.Appearance = Appearance.Button;
        this.rbMacroSettings.BackColor = Color.Transparent;
        this.rbMacroSettings.FlatAppearance.BorderSize = 0;
        this.rbMacroSettings.FlatStyle = FlatStyle.Flat;
        this.rbMacroSettings.Location = new Point(335, 5);
        this.rbMacroSettings.Name = "rbMacroSettings";
        this.rbMacroSettings.Size = new Size(105, 30);
        this.rbMacroSettings.TabIndex = 3;
        this.rbMacroSettings.Text = "Macros";
        this.rbMacroSettings.TextAlign = ContentAlignment.MiddleCenter;
        this.rbMacroSettings.UseVisualStyleBackColor = false;
        this.rbMacroSettings.CheckedChanged += new EventHandler(this.rbMacroSettings_CheckedChanged);
        // 
        // rbColumns
        // 
        this.rbColumns.Appearance = Appearance.Button;
        this.rbColumns.BackColor = Color.Transparent;
        this.rbColumns.FlatAppearance.BorderSize = 0;
        this.rbColumns.FlatStyle = FlatStyle.Flat;
        this.rbColumns.Location = new Point(445, 5);
        this.rbColumns.Name = "rbColumns";
        this.rbColumns.Size = new Size(105, 30);
        this.rbColumns.TabIndex = 4;
        this.rbColumns.Text = "Columns";
        this.rbColumns.TextAlign = ContentAlignment.MiddleCenter;
        this.rbColumns.UseVisualStyleBackColor = false;
        this.rbColumns.CheckedChanged += new EventHandler(this.rbColumns_CheckedChanged);
        // 
        // rbConfiguration
        // 
        this.rbConfiguration.Appearance = Appearance.Button;
        this.rbConfiguration.BackColor = Color.Transparent;
        this.rbConfiguration.FlatAppearance.BorderSize = 0;
        this.rbConfiguration.FlatStyle = FlatStyle.Flat;
        this.rbConfiguration.Location = new Point(555, 5);
        this.rbConfiguration.Name = "rbConfiguration";
        this.rbConfiguration.Size = new Size(105, 30);
        this.rbConfiguration.TabIndex = 5;
        this.rbConfiguration.Text = "Configuration";
        this.rbConfiguration.TextAlign = ContentAlignment.MiddleCenter;
        this.rbConfiguration.UseVisualStyleBackColor = false;
        this.rbConfiguration.CheckedChanged += new EventHandler(this.rbConfiguration_CheckedChanged);
        // 
        // rbSearch
        // 
        this.rbSearch.Appearance = Appearance.Button;
        this.rbSearch.BackColor = Color.Transparent;
        this.rbSearch.FlatAppearance.BorderSize = 0;
        this.rbSearch.FlatStyle = FlatStyle.Flat;
        this.rbSearch.Location = new Point(665, 5);
        this.rbSearch.Name = "rbSearch";
        this.rbSearch.Size = new Size(105, 30);
        this.rbSearch.TabIndex = 6;
        this.rbSearch.Text = "Search";
        this.rbSearch.TextAlign = ContentAlignment.MiddleCenter;
        this.rbSearch.UseVisualStyleBackColor = false;
        this.rbSearch.CheckedChanged += new EventHandler(this.rbSearch_CheckedChanged);
        // 
        // lblHeadSplit
        // 
        this.lblHeadSplit.BackColor = Color.WhiteSmoke;
        this.lblHeadSplit.Dock = DockStyle.Bottom;
        this.lblHeadSplit.Location = new Point(0, 39);
        this.lblHeadSplit.Name = "lblHeadSplit";
        this.lblHeadSplit.Size = new Size(800, 1);
        this.lblHeadSplit.TabIndex = 7;
        // 
        // pnlMain
        // 
        this.pnlMain.Dock = DockStyle.Fill;
        this.pnlMain.Location = new Point(0, 40);
        this.pnlMain.Margin = new Padding(0);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new Size(800, 460);
        this.pnlMain.TabIndex = 1;
        // 
        // UCMainConfig
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "UCMainConfig";
        this.Size = new Size(800, 500);
        this.Load += new EventHandler(this.UCMainConfig_Load);
        this.Paint += new PaintEventHandler(this.UCMainConfig_Paint);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.pnlHeaderConfig.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
}
