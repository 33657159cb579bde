/*
 * Holds FormMailContent's fields, the settings it loads on construction, the controls it creates
 * itself, and the helpers its handlers use. LayoutControls uses controls that InitializeComponent
 * creates, so it must run after it. It places them on a header strip, a button bar and five tabs,
 * and wires the handlers. In lvMailContent each mail line is a row of six text cells: the text,
 * then bold, quoted, macro, center and right. The first and last rows are treated as fixed ends
 * that ListedLines, SelectedLine, SortVisualMailContent and the preview skip. OnLoad fills the
 * controls through GetSettings and only afterwards sets loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ADHelper.BasicClassLibrary;
using ADHelper.STMP;
using CommonLibrary;
using GeneralLib.DesktopControls;

namespace ADAccountTracker
{
    /// <summary>
    /// The fields of FormMailContent, the controls its InitializeComponent configures but does not create, their
    /// places on the form, and the methods its handlers call.
    /// </summary>
    public partial class FormMailContent
    {
        private IContainer components;
        private ObjectType objType;
        private ADAction ADAction;
        private bool isUsedInMgmt;
        private bool loaded;
        private int checkedCount;
        private string _unc_file;
        private OutOfOfficeTarget objOOTarget;
        private MailContentPars mailContentPars;
        // Until defaults are restored the backup is one blank line, which no body equals.
        private MailContentPars mailContentBU = new MailContentPars(string.Empty);
        private System.DirectoryServices.AccountManagement.Principal adSelMemberGroup;
        private System.DirectoryServices.AccountManagement.Principal adSelContainer;

        /// <summary>
        /// These settings load once per form instance, in the field initializers before the
        /// constructor body runs. The fields are readonly, but KeepHeaderSettings changes the
        /// header object in place.
        /// </summary>
        private readonly MailContentSettings MailContentSettings1 = MailContentSettings.Load(false, CurrentSettings._currentScope);
        private readonly MailContentHeaderSettings MailContentHeaderSettings1 = MailContentHeaderSettings.Load();
        private readonly MailCPSettings MailCPSettings1 = MailCPSettings.Load();
        private readonly CIMgmtExchange CIMgmtExchange1 = CIMgmtExchange.Load();

        // Created by InitializeComponent.
        private ToolTip toolTip1, toolTip2;
        private Label lblHeader, label8, label11, label12;
        private Button btnRestoreAll;
        private BindingSource bindingSource1;
        private ComboBox cmbOverDueDays;
        private RadioButton rbAlwaysDefault, rbLKPContainer;
        private BELLARIADesktopControlsLib.ButtonRounded btnLKPNot, btnDefContainer;
        private GroupBox groupBox1, groupBox2;
        private TextBox tbAdminRecipientValue, tbDefaultMac;
        private CheckBox cbEnableAdminNotify, cbMacResDefVal;
        private Panel pnlLKP;

        // Configured by InitializeComponent, created here.
        private readonly Panel panel1 = new Panel(), panel2 = new Panel(), panel3 = new Panel(), panel4 = new Panel(), panel5 = new Panel(), panel7 = new Panel();
        private readonly Panel pnlBoldDef = new Panel(), pnlDef = new Panel(), pnlCiData = new Panel(), pnlCIPreview = new Panel(), ADBindingSource = new Panel();
        private readonly Panel pcCIBlankArray = new Panel(), pcCIHeader = new Panel();
        private readonly TabControl tabControlADMails = new TabControl { Dock = DockStyle.Fill }, tcCIHeaderPart = new TabControl();
        private readonly TabPage tpMailContent = new TabPage("Content"), tpAdministrator = new TabPage("Administrator"), tpCiHeader = new TabPage("Header");
        private readonly TabPage tpLookup = new TabPage("Container"), tpDesign = new TabPage("Design");
        private readonly GroupBox groupBox3 = new GroupBox(), groupBox4 = new GroupBox(), gbCredentials = new GroupBox { Text = "Sender and server" }, gbCIMacroDef = new GroupBox { Text = "Macro definition" };
        private readonly GroupBox gbImage = new GroupBox { Text = "Header image" }, gb_CIDescription = new GroupBox();
        private readonly GroupBox gbSDHeader = new GroupBox { Tag = "" }, gbAEHeader = new GroupBox { Tag = "" }, gbMFHeader = new GroupBox { Tag = "" }, gbAUHeader = new GroupBox { Tag = "", Text = "Subject header" };
        private readonly CheckBox cbMacCellUpperBound = new CheckBox(), cbMacMdb = new CheckBox(), cbMacSam = new CheckBox(), cbMacUPN = new CheckBox(), cbMacSame = new CheckBox(), cbMacTsId = new CheckBox(), cbMacKey = new CheckBox();
        private readonly CheckBox cbCIMailNotification = new CheckBox { Text = "Notify" }, cbCIProxyAddresses = new CheckBox(), cbEnableCIImage = new CheckBox { Text = "Show the header image", AutoSize = true }, cbNestedDefContainer = new CheckBox { Text = "Include child OUs", AutoSize = true };
        private readonly Label lblMacRes = new Label(), label1 = new Label(), label2 = new Label(), label3 = new Label(), label4 = new Label(), label5 = new Label(), label6 = new Label(), label7 = new Label(), label9 = new Label(), label10 = new Label { Text = "From:" }, label13 = new Label(), label63 = new Label(), label64 = new Label();
        private readonly TextBox tbMailDetails = new TextBox(), tbCIMacroDef = new TextBox { Width = 340 }, tbCIMailServer = new TextBox { Dock = DockStyle.Fill }, tbCIMailServerCred = new TextBox { Dock = DockStyle.Fill }, tbCIMailNotification = new TextBox { Dock = DockStyle.Fill }, tbCIMailFrom = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox tbDefContainerPath = new TextBox(), tbCIImageActualLoc = new TextBox(), tbDiff = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Bottom, Height = 80, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox tbCISubjectHeader = new TextBox { Width = 340 }, tbCISubjectHeaderDetails = new TextBox { Width = 340 }, tbCIImageLocation = new TextBox { Width = 340 }, tbCISubjectHeaderBGColor = new TextBox(), tbCISubjectHeaderForeColor = new TextBox();
        private readonly TextBox tbNotificationLevelMembers = new TextBox { Width = 380 }, tbDefLanguage = new TextBox { Width = 60 };
        /// <summary>
        /// MultiSelect is off, so SelectedLine reads one selected index at most.
        /// </summary>
        private readonly ListView lvMailContent = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly ColumnHeader columnHeader11 = new ColumnHeader { Text = "Line" };
        private readonly Button btnUpdate = new Button(), btnSave = new Button { Text = "Save" }, btnCancel = new Button { Text = "Cancel" }, btnGlobal = new Button { Text = "Global design", AutoSize = true }, btnLoadImage = new Button { Text = "Load image...", AutoSize = true };
        private readonly ContextMenuStrip cmsRightClick = new ContextMenuStrip();
        private readonly ToolStripMenuItem tsMailContent = new ToolStripMenuItem("Add line"), tsMacro = new ToolStripMenuItem("Add macro line"), tsEdit = new ToolStripMenuItem("Edit..."), tsBold = new ToolStripMenuItem("Bold"), tsQuoted = new ToolStripMenuItem("Quoted");
        private readonly ToolStripMenuItem tsExist = new ToolStripMenuItem("Macro"), tsUp = new ToolStripMenuItem("Up"), tsDown = new ToolStripMenuItem("Down"), tsDel = new ToolStripMenuItem("Delete");
        private readonly ToolStripLabel toolStripCounter = new ToolStripLabel();
        private readonly LinkLabel lnkMacros = new LinkLabel { Text = "Macros...", AutoSize = true }, lnkContentOptions = new LinkLabel { AutoSize = true, Dock = DockStyle.Right }, lnkSubOptions = new LinkLabel { Text = "Target container...", AutoSize = true };
        private readonly RadioButton rbBold = new RadioButton(), rbQuoted = new RadioButton(), rbMacro = new RadioButton();
        private readonly TableLayoutPanel loJoin = new TableLayoutPanel { Dock = DockStyle.Top, Height = 56 }, loMail = new TableLayoutPanel { Dock = DockStyle.Top, Height = 28, ColumnCount = 2 };
        private readonly ToolTip toolTip5 = new ToolTip();
        private readonly ComboBox cmbActions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, Dock = DockStyle.Right }, cmbLanguages = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" };

        /// <summary>Puts the controls on the form and its tabs, and wires the handlers InitializeComponent leaves out.</summary>
        private void LayoutControls()
        {
            // Every control InitializeComponent creates (lblHeader, btnRestoreAll, pnlLKP,
            // groupBox1 and the rest) must exist before this point, or the AddRange calls below
            // get nulls.
            Text = "Mail content";
            ClientSize = new Size(700, 600);
            StartPosition = FormStartPosition.CenterParent;

            panel3.Dock = DockStyle.Top;
            panel3.Height = 40;
            panel3.BackColor = Color.FromArgb(38, 59, 86);
            panel3.Controls.AddRange(new Control[] { lblHeader, cmbActions });
            panel7.Dock = DockStyle.Bottom;
            panel7.Height = 31;
            // With right-to-left flow, the first control added (Cancel) sits at the right edge,
            // followed by Save, Restore and Global.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            btnRestoreAll.Visible = true;
            buttons.Controls.AddRange(new Control[] { btnCancel, btnSave, btnRestoreAll, btnGlobal });
            panel7.Controls.Add(buttons);

            lvMailContent.Columns.Add(columnHeader11);
            // These five columns plus the Line column give six, one for each cell of
            // NewDefaultMailItem, and cells 1 to 3 hold the bold, quoted and macro values.
            foreach (string column in new[] { "Bold", "Quoted", "Macro", "Center", "Right" })
                lvMailContent.Columns.Add(column, 70);
            lvMailContent.ContextMenuStrip = cmsRightClick;
            cmsRightClick.Items.AddRange(new ToolStripItem[] { tsMailContent, tsMacro, tsEdit, tsBold, tsQuoted, tsExist, tsUp, tsDown, tsDel });
            var contentBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 24 };
            contentBar.Controls.AddRange(new Control[] { lnkMacros, lnkContentOptions });
            // The Fill list is added first so it is docked last and takes the space left by the
            // top bar and the bottom diff box.
            tpMailContent.Controls.AddRange(new Control[] { lvMailContent, tbDiff, contentBar });

            // These controls are moved onto the Administrator tab. Only groupBox1, label13 and
            // lblMacRes are placed here; the others keep the positions InitializeComponent gave
            // them.
            foreach (Control control in new Control[] { pnlLKP, label5, label4, label3, label2, label1, lblMacRes, cbMacCellUpperBound, cbMacSam, cbMacMdb, cbMacTsId, cbMacUPN, cbMacKey, cbMacSame, label7, label6, label13, groupBox1, label9 })
                tpAdministrator.Controls.Add(control);
            groupBox1.Location = new Point(11, 4);
            label13.Location = new Point(11, 100);
            lblMacRes.Location = new Point(11, 220);

            gbCredentials.Dock = DockStyle.Top;
            gbCredentials.Height = 110;
            gbCredentials.Controls.AddRange(new Control[] { loJoin, loMail });
            gbCIMacroDef.Dock = gbAUHeader.Dock = gbImage.Dock = DockStyle.Top;
            gbCIMacroDef.Height = 50;
            tbCIMacroDef.Location = new Point(10, 20);
            gbCIMacroDef.Controls.Add(tbCIMacroDef);
            gbAUHeader.Height = 80;
            tbCISubjectHeader.Location = new Point(10, 20);
            tbCISubjectHeaderDetails.Location = new Point(10, 48);
            tbCISubjectHeaderBGColor.Location = new Point(360, 20);
            tbCISubjectHeaderForeColor.Location = new Point(360, 48);
            gbAUHeader.Controls.AddRange(new Control[] { tbCISubjectHeader, tbCISubjectHeaderDetails, tbCISubjectHeaderBGColor, tbCISubjectHeaderForeColor });
            gbImage.Height = 100;
            cbEnableCIImage.Location = new Point(10, 20);
            tbCIImageLocation.Location = new Point(10, 44);
            btnLoadImage.Location = new Point(360, 42);
            tbCIImageActualLoc.Location = new Point(10, 72);
            gbImage.Controls.AddRange(new Control[] { cbEnableCIImage, tbCIImageLocation, btnLoadImage, tbCIImageActualLoc });
            // All four boxes dock to the top, and the one added last is docked first, so the
            // sender and server box ends up at the top and the image box below the others.
            tpCiHeader.Controls.AddRange(new Control[] { gbImage, gbAUHeader, gbCIMacroDef, gbCredentials });

            tbNotificationLevelMembers.Location = new Point(11, 40);
            tbDefContainerPath.Location = new Point(11, 70);
            tbDefContainerPath.Size = new Size(380, 20);
            cbNestedDefContainer.Location = new Point(11, 96);
            lnkSubOptions.Location = new Point(11, 12);
            tpLookup.Controls.AddRange(new Control[] { lnkSubOptions, tbNotificationLevelMembers, tbDefContainerPath, cbNestedDefContainer });
            tbDefLanguage.Location = new Point(11, 12);
            cmbLanguages.Location = new Point(90, 12);
            tpDesign.Controls.AddRange(new Control[] { tbDefLanguage, cmbLanguages });
            tabControlADMails.TabPages.AddRange(new[] { tpMailContent, tpAdministrator, tpCiHeader, tpLookup, tpDesign });

            // As on the content tab, the Fill tab control goes in first so that the bottom button
            // bar and the top header strip keep their heights.
            Controls.AddRange(new Control[] { tabControlADMails, panel7, panel3 });

            cmbActions.SelectionChangeCommitted += cmbActions_SelectionChangeCommitted;
            cmsRightClick.ItemClicked += cmsRightClick_ItemClicked;
            btnSave.Click += btnSave_Click;
            btnCancel.Click += btnCancel_Click;
            btnGlobal.Click += btnGlobal_Click;
            btnLoadImage.Click += btnLoadImage_Click;
            lnkSubOptions.LinkClicked += lnkSubOptions_LinkClicked;
            lnkContentOptions.LinkClicked += lnkContentOptions_LinkClicked;
            lblHeader.Paint += lblHeader_Paint;
            cbCIMailNotification.CheckedChanged += cbCtrl_CheckedChanged;
            cbEnableCIImage.CheckedChanged += cbCtrl_CheckedChanged;
            tbCISubjectHeader.TextChanged += tbCtrl_TextChanged;
            rbLKPContainer.CheckedChanged += rbCtrl_CheckedChanged;
        }

        /// <summary>The chosen action's body and settings are shown when the form opens; from then on edits show in the diff.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // loaded is set only after GetSettings, so it is still false while the stored settings
            // fill the controls.
            GetSettings();
            loaded = true;
        }

        /// <summary>The lines as the list shows them now, with their flags where the list gives them as "True"/"False".</summary>
        private MailContentPars ListedLines()
        {
            // Skip(1) and Take(Count - 2) drop the end rows: with 5 rows, rows 1 to 3 are kept.
            // With fewer than 3 rows the result is empty.
            var rows = lvMailContent.Items.Cast<ListViewItem>().Skip(1).Take(lvMailContent.Items.Count - 2);
            // A row whose bold cell is "True" or "False" is saved as text*iic*bold*iic*quoted; for
            // example "Hi", "True", "False" becomes "Hi*iic*True*iic*False". Any other row keeps
            // its text alone, without flags.
            return new MailContentPars(new System.Collections.ObjectModel.ObservableCollection<MailContentPars>(rows.Select(li => new MailContentPars(
                li.SubItems.Count > 2 && (li.SubItems[1].Text == bool.TrueString || li.SubItems[1].Text == bool.FalseString) ? li.SubItems[0].Text + "*iic*" + li.SubItems[1].Text + "*iic*" + li.SubItems[2].Text : li.SubItems[0].Text))));
        }

        /// <summary>Copies the sender, server, macro definition, image and the action's subject header into their settings.</summary>
        private void KeepHeaderSettings()
        {
            var header = MailContentHeaderSettings1;
            header.MailFrom = tbCIMailFrom.Text;
            header.MailServer = tbCIMailServer.Text;
            header.CredentialsToUse = tbCIMailServerCred.Text;
            header.OnOff = cbCIMailNotification.Checked;
            header.CIMacroDef = tbCIMacroDef.Text;
            header.ImageLocation = tbCIImageLocation.Text;
            // Each action other than Forward, AccountExpirationSetup and MailForward writes to
            // AccountDisableHeader.
            string property = ADAction == ADAction.Forward ? "ForwardSubjectHeader" : ADAction == ADAction.AccountExpirationSetup ? "AccountExpirationHeader" : ADAction == ADAction.MailForward ? "MailForwardHeader" : "AccountDisableHeader";
            // The properties are found by name at run time. The details property is the same name
            // plus "Details" (for example MailForwardHeaderDetails), so renaming either property
            // makes GetProperty return null here.
            typeof(MailContentHeaderSettings).GetProperty(property).SetValue(header, tbCISubjectHeader.Text, null);
            typeof(MailContentHeaderSettings).GetProperty(property + "Details").SetValue(header, tbCISubjectHeaderDetails.Text, null);
        }

        /// <summary>The target container of the "Fixed" choice: the one in the settings.</summary>
        private void AutoSelectCont()
        {
            // With any other choice selected, the path the user typed is left as it is.
            if (rbAlwaysDefault.Checked)
                tbDefContainerPath.Text = MailContentSettings1.DefContainerPath;
        }

        /// <summary>A new regular line, with the cells of a loaded one.</summary>
        private ListViewItem NewDefaultMailItem()
        {
            // The flags start as "False", and the macro cell holds "Macro line" rather than
            // "secondprompt", so the new line is plain.
            return new ListViewItem(new[] { "New line", bool.FalseString, bool.FalseString, "Macro line", "Column Center", "Column Right" });
        }

        private static bool IsOn(string cell)
        {
            // Accepts both the "True" form that ToggleFlag writes and the "Bold line"/"Quoted
            // line" labels, so either form of cell reads as on.
            return cell == bool.TrueString || cell == "Bold line" || cell == "Quoted line";
        }

        /// <summary>The selected line, unless it is one of the blank rows at either end.</summary>
        private ListViewItem SelectedLine()
        {
            int index = lvMailContent.SelectedIndices[0];
            // Returns null for the end rows, so the toggles leave them unchanged.
            return index == 0 || index == lvMailContent.Items.Count - 1 ? null : lvMailContent.Items[index];
        }

        /// <summary>Turns the flag in that cell (1 bold, 2 quoted) on or off, and writes both flags as "True"/"False", as a saved line carries them.</summary>
        private void ToggleFlag(int cell)
        {
            ListViewItem li = SelectedLine();
            if (li == null)
                return;
            // XOR-ing with the cell test flips only the target flag. For example, with cell 1,
            // bold "Bold line" and quoted "False", bold becomes false and quoted stays false.
            bool bold = IsOn(li.SubItems[1].Text) != (cell == 1), quoted = IsOn(li.SubItems[2].Text) != (cell == 2);
            li.SubItems[1].Text = bold.ToString();
            li.SubItems[2].Text = quoted.ToString();
            li.UseItemStyleForSubItems = false;
            // A line shows in red while either flag is on, and goes back to the list's colour when
            // both are off.
            li.ForeColor = bold || quoted ? Color.Red : lvMailContent.ForeColor;
        }

        private void ToggleBold()
        {
            ToggleFlag(1);
        }

        private void ToggleQuoted()
        {
            ToggleFlag(2);
        }

        /// <summary>Marks the line as a macro line, or back.</summary>
        private void ToggleMacro()
        {
            ListViewItem li = SelectedLine();
            if (li != null)
                li.SubItems[3].Text = li.SubItems[3].Text == "secondprompt" ? "Macro line" : "secondprompt";
        }

        /// <summary>Moves the line at index one up ("+") or down ("-"), never past the blank rows at either end.</summary>
        private void SortVisualMailContent(int index, string dir)
        {
            // "+" moves the line up and any other dir moves it down. With 5 rows, row 1 up or row
            // 3 down is refused, while row 2 up moves it to row 1.
            int target = dir == "+" ? index - 1 : index + 1;
            if (index == 0 || index == lvMailContent.Items.Count - 1 || target < 1 || target > lvMailContent.Items.Count - 2)
                return;
            ListViewItem li = lvMailContent.Items[index];
            lvMailContent.Items.RemoveAt(index);
            lvMailContent.Items.Insert(target, li);
            // The moved item is selected again so that repeated Up or Down clicks keep moving the
            // same line.
            li.Selected = true;
        }

        /// <summary>Offers the macros of the mails.</summary>
        private void LoadChatItems(ComboBox combo)
        {
            combo.Items.Clear();
            // Column 0 of each Macros row except the last gives the names offered.
            for (int i = 0; i < UCMainMacros.Macros.GetLength(0) - 1; i++)
                combo.Items.Add(UCMainMacros.Macros[i, 0]);
        }

        /// <summary>Shows the macro list over the line's macro cell; a macro picked there is added to the line.</summary>
        private void BindExtensionCombo(ListViewItem li, ComboBox combo)
        {
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            // Placing the combo on the macro cell's bounds and adding it to the list's controls
            // makes it appear over that cell.
            combo.Bounds = li.SubItems[3].Bounds;
            // A chosen macro is appended to the line text after a space, so "Dear" plus a macro
            // named M gives "Dear M".
            combo.SelectionChangeCommitted += (s, e) => li.SubItems[0].Text += " " + combo.SelectedItem;
            lvMailContent.Controls.Add(combo);
        }

        /// <summary>Writes the mail, as it now stands, as an HTML page in the data folder and shows it.</summary>
        private void ShowDefaultPreView(string htmlFileName)
        {
            // The page is written to the data folder under the given name and replaces any earlier
            // file with that name.
            string path = Path.Combine(CommonVariables.DataFolder, htmlFileName);
            // The title, header and line texts are HTML-encoded, so markup typed into them shows
            // as plain text.
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + System.Net.WebUtility.HtmlEncode(lblHeader.Text) + "</title></head><body>");
            // The header colours come from the BackColor and ForeColor of the two colour boxes,
            // not from their text.
            html.Append("<h3 style=\"background:" + ColorTranslator.ToHtml(tbCISubjectHeaderBGColor.BackColor) + ";color:" + ColorTranslator.ToHtml(tbCISubjectHeaderForeColor.ForeColor) + "\">" + System.Net.WebUtility.HtmlEncode(tbCISubjectHeader.Text) + "</h3>");
            foreach (ListViewItem li in lvMailContent.Items.Cast<ListViewItem>().Skip(1).Take(lvMailContent.Items.Count - 2))
            {
                string text = System.Net.WebUtility.HtmlEncode(li.SubItems[0].Text);
                // A quoted line is wrapped in encoded quote marks before bold is applied, so a
                // line with both flags gives <b>&quot;text&quot;</b>.
                if (IsOn(li.SubItems[2].Text))
                    text = "&quot;" + text + "&quot;";
                html.Append("<p>" + (IsOn(li.SubItems[1].Text) ? "<b>" + text + "</b>" : text) + "</p>");
            }
            File.WriteAllText(path, html + "</body></html>", Encoding.UTF8);
            // The preview opens as a modeless window owned by this form.
            new FormWeb(new Uri(path)).Show(this);
        }

        /// <summary>Macro evaluation for CI tokens is off: the macro options are hidden.</summary>
        private void TemporaryFcn()
        {
            // Only the visibility changes; the values of these controls stay as they are.
            foreach (Control control in new Control[] { cbMacResDefVal, tbDefaultMac, cbMacCellUpperBound, cbMacMdb, cbMacSam, cbMacUPN, cbMacSame, cbMacTsId, cbMacKey })
                control.Visible = false;
        }

        private void tbDefaultMac_TextChanged(object sender, EventArgs e)
        {
            // Both text boxes re-run CheckChanges on every edit.
            CheckChanges();
        }

        private void tbCIMacroDef_TextChanged(object sender, EventArgs e)
        {
            CheckChanges();
        }

        /// <summary>A tip shows in the program's font.</summary>
        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            // The tip is sized to its text as measured in the form's font, plus 8 by 6 pixels of
            // padding: text measuring 100 by 15 gives a 108 by 21 tip.
            e.ToolTipSize = TextRenderer.MeasureText(((ToolTip)sender).GetToolTip(e.AssociatedControl), Font) + new Size(8, 6);
        }
    }
}
