/*
 * Edits the body lines and header settings of the notification mail sent after an AD action, for
 * one object type and one action at a time. The constructors pick the action, Initialize fills the
 * action combo and hides the macro checkboxes, and GetSettings loads the stored lines into
 * lvMailContent between a blank first row and a blank last row, then copies the stored settings
 * into the text boxes. The context menu adds, edits, moves and toggles rows, and each change calls
 * CheckChanges, which diffs the listed lines against the stored ones into tbDiff. Save runs
 * ValidateInputs and then UpdateInstance, which joins each row's columns with the "*iic*" marker
 * and saves the lines and the settings objects. The fields objType, ADAction and mailContentPars
 * are shared by all of these steps, and most handlers read them rather than taking parameters.
 */
using GeneralLib.DesktopControls;
using BELLARIADesktopControlsLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Helper;
using GeneralLib;
using CommonLibrary;
using GeneralLib.SystemWide;
using ADHelper.STMP;
using System.Net.Mail;
using System.Text.RegularExpressions;
using ADHelper.BasicClassLibrary;
using BELLARIAExportLib;
using System.Net.Mime;


namespace ADAccountTracker
{

    /// <summary>
    /// The FormMailContent class is used to create/modify the content of the 
    /// mail notification to be sent when an AD action has been performed.
    /// 
    /// The mail content is setup as a Collection of MailContentPars objects
    /// where each instance represents a line in the mail body. The object
    /// has the following properties:
    /// 
    ///    IsBold   - If true, the line must be rendered in Bold font.
    ///    IsQuoted - If true, the line is separated by quotaion marks.
    ///    Content  - The content of the line.
    /// </summary>
    public partial class FormMailContent : FormBase
    {
        #region Destructors/Constructors....

        /// <summary>
        /// Releases the designer container's components only on explicit disposal. When disposing
        /// is false, the call goes straight to the base class without touching components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMailContent));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnRestoreAll = new System.Windows.Forms.Button();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.cmbOverDueDays = new System.Windows.Forms.ComboBox();
            this.rbAlwaysDefault = new System.Windows.Forms.RadioButton();
            this.rbLKPContainer = new System.Windows.Forms.RadioButton();
            this.btnLKPNot = new BELLARIADesktopControlsLib.ButtonRounded();
            this.btnDefContainer = new BELLARIADesktopControlsLib.ButtonRounded();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbAdminRecipientValue = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbEnableAdminNotify = new System.Windows.Forms.CheckBox();
            this.pnlLKP = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.cbMacResDefVal = new System.Windows.Forms.CheckBox();
            this.tbDefaultMac = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.tpMailContent.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControlADMails.SuspendLayout();
            this.tpAdministrator.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlLKP.SuspendLayout();
            this.ADBindingSource.SuspendLayout();
            this.SuspendLayout();
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(6, 6);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(408, 24);
            this.lblHeader.TabIndex = 99;
            this.lblHeader.Text = "Email mail configuration";
            this.btnRestoreAll.Location = new System.Drawing.Point(501, 108);
            this.btnRestoreAll.Name = "btnRestoreAll";
            this.btnRestoreAll.Size = new System.Drawing.Size(100, 23);
            this.btnRestoreAll.TabIndex = 18;
            this.btnRestoreAll.Text = "Restore All";
            this.toolTip2.SetToolTip(this.btnRestoreAll, "Undo modifications to the mail body and restore the content of email to its defa" +
                    "ult value");
            this.btnRestoreAll.UseVisualStyleBackColor = true;
            this.btnRestoreAll.Visible = false;
            this.btnRestoreAll.Click += new System.EventHandler(this.btnRestoreAll_Click);
            this.cmbOverDueDays.Enabled = false;
            this.rbAlwaysDefault.AutoSize = true;
            this.rbAlwaysDefault.Checked = true;
            this.rbAlwaysDefault.Location = new System.Drawing.Point(6, 20);
            this.rbAlwaysDefault.Name = "rbAlwaysDefault";
            this.rbAlwaysDefault.Size = new System.Drawing.Size(49, 17);
            this.rbAlwaysDefault.TabIndex = 0;
            this.rbAlwaysDefault.TabStop = true;
            this.rbAlwaysDefault.Tag = "false";
            this.rbAlwaysDefault.Text = "Fixed";
            this.rbAlwaysDefault.UseVisualStyleBackColor = true;
            this.rbAlwaysDefault.CheckedChanged += new System.EventHandler(this.rbAlwaysDefault_CheckedChanged);
            this.rbLKPContainer.AutoSize = true;
            this.rbLKPContainer.Location = new System.Drawing.Point(6, 47);
            this.rbLKPContainer.Name = "rbLKPContainer";
            this.rbLKPContainer.Size = new System.Drawing.Size(91, 17);
            this.rbLKPContainer.TabIndex = 1;
            this.rbLKPContainer.Tag = "";
            this.rbLKPContainer.Text = "Look up object";
            this.rbLKPContainer.UseVisualStyleBackColor = true;
            this.rbLKPContainer.Visible = false;
            this.rbLKPContainer.CheckedChanged += new System.EventHandler(this.rbLKPContainer_CheckedChanged);
            this.btnLKPNot.BorderColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(155)))), ((int)(((byte)(209)))));
            this.btnLKPNot.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(195)))));
            this.btnLKPNot.CenterColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(150)))), ((int)(((byte)(205)))));
            this.btnLKPNot.CenterColor1PC = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(155)))), ((int)(((byte)(209)))));
            this.btnLKPNot.CenterColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(195)))));
            this.btnLKPNot.CenterColor2PC = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(195)))));
            this.btnLKPNot.CenterPosition = 0.5F;
            this.btnLKPNot.CenterPositionPC = 0.5F;
            this.btnLKPNot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLKPNot.ForeColor = System.Drawing.Color.White;
            this.btnLKPNot.Location = new System.Drawing.Point(501, 141);
            this.btnLKPNot.Name = "btnLKPNot";
            this.btnLKPNot.Size = new System.Drawing.Size(100, 23);
            this.btnLKPNot.TabIndex = 20;
            this.btnLKPNot.Text = "Lookup";
            this.btnLKPNot.TextAlignCenterPC = "Apply";
            this.btnLKPNot.TextPC = "Apply";
            this.btnLKPNot.Click += new System.EventHandler(this.btnLKPNot_Click);
            this.btnDefContainer.BorderColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(155)))), ((int)(((byte)(209)))));
            this.btnDefContainer.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(195)))));
            this.btnDefContainer.CenterColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(150)))), ((int)(((byte)(205)))));
            this.btnDefContainer.CenterColor1PC = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(155)))), ((int)(((byte)(209)))));
            this.btnDefContainer.CenterColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(195)))));
            this.btnDefContainer.CenterColor2PC = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(195)))));
            this.btnDefContainer.CenterPosition = 0.5F;
            this.btnDefContainer.CenterPositionPC = 0.5F;
            this.btnDefContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDefContainer.ForeColor = System.Drawing.Color.White;
            this.btnDefContainer.Location = new System.Drawing.Point(501, 169);
            this.btnDefContainer.Name = "btnDefContainer";
            this.btnDefContainer.Size = new System.Drawing.Size(100, 23);
            this.btnDefContainer.TabIndex = 21;
            this.btnDefContainer.Text = "Default";
            this.btnDefContainer.TextAlignCenterPC = "Apply";
            this.btnDefContainer.TextPC = "Apply";
            this.btnDefContainer.Click += new System.EventHandler(this.btnDefContainer_Click);
            this.groupBox2.Controls.Add(this.rbLKPContainer);
            this.groupBox2.Controls.Add(this.rbAlwaysDefault);
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(11, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(184, 94);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Target container";
            this.groupBox3.Location = new System.Drawing.Point(207, 112);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(269, 102);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "DN";
            this.groupBox3.Visible = false;
            this.cbMacCellUpperBound.AutoSize = true;
            this.cbMacCellUpperBound.Location = new System.Drawing.Point(6, 274);
            this.cbMacCellUpperBound.Name = "cbMacCellUpperBound";
            this.cbMacCellUpperBound.Size = new System.Drawing.Size(243, 17);
            this.cbMacCellUpperBound.TabIndex = 11;
            this.cbMacCellUpperBound.Tag = "1";
            this.cbMacCellUpperBound.Text = "[Attribute] Cell - upper bound selection - [200]";
            this.cbMacCellUpperBound.UseVisualStyleBackColor = true;
            this.cbMacMdb.AutoSize = true;
            this.cbMacMdb.Location = new System.Drawing.Point(6, 291);
            this.cbMacMdb.Name = "cbMacMdb";
            this.cbMacMdb.Size = new System.Drawing.Size(257, 17);
            this.cbMacMdb.TabIndex = 13;
            this.cbMacMdb.Tag = "1";
            this.cbMacMdb.Text = "[Attribute] MDB - upper bound selection - [200]";
            this.cbMacMdb.UseVisualStyleBackColor = true;
            this.cbMacSam.AutoSize = true;
            this.cbMacSam.Location = new System.Drawing.Point(6, 258);
            this.cbMacSam.Name = "cbMacSam";
            this.cbMacSam.Size = new System.Drawing.Size(227, 17);
            this.cbMacSam.TabIndex = 12;
            this.cbMacSam.Tag = "1";
            this.cbMacSam.Text = "[Attribute] SAMAccountName - transformed - ";
            this.cbMacSam.UseVisualStyleBackColor = true;
            this.cbMacUPN.AutoSize = true;
            this.cbMacUPN.Location = new System.Drawing.Point(6, 241);
            this.cbMacUPN.Name = "cbMacUPN";
            this.cbMacUPN.Size = new System.Drawing.Size(203, 17);
            this.cbMacUPN.TabIndex = 16;
            this.cbMacUPN.Tag = "1";
            this.cbMacUPN.Text = "[Attribute] UPN - transformed - sam+upn";
            this.cbMacUPN.UseVisualStyleBackColor = true;
            this.cbMacSame.AutoSize = true;
            this.cbMacSame.Location = new System.Drawing.Point(6, 325);
            this.cbMacSame.Name = "cbMacSame";
            this.cbMacSame.Size = new System.Drawing.Size(267, 17);
            this.cbMacSame.TabIndex = 15;
            this.cbMacSame.Tag = "1";
            this.cbMacSame.Text = "[Attribute] Account expiration time = Password setting";
            this.cbMacSame.UseVisualStyleBackColor = true;
            this.cbMacTsId.AutoSize = true;
            this.cbMacTsId.Location = new System.Drawing.Point(6, 346);
            this.cbMacTsId.Name = "cbMacTsId";
            this.cbMacTsId.Size = new System.Drawing.Size(493, 17);
            this.cbMacTsId.TabIndex = 14;
            this.cbMacTsId.Tag = "1";
            this.cbMacTsId.Text = "[Attribute](case sensitive) Account expiration time = s*ird e.g. Mon, 31 Aug 200" +
                "9 10:50:00 GMT.";
            this.cbMacTsId.UseVisualStyleBackColor = true;
            this.cbMacKey.AutoSize = true;
            this.cbMacKey.Location = new System.Drawing.Point(6, 308);
            this.cbMacKey.Name = "cbMacKey";
            this.cbMacKey.Size = new System.Drawing.Size(200, 17);
            this.cbMacKey.TabIndex = 18;
            this.cbMacKey.Tag = "1";
            this.cbMacKey.Text = "[Attribute](No spaces) words = s*rds";
            this.cbMacKey.UseVisualStyleBackColor = true;
            this.lblMacRes.AutoSize = true;
            this.lblMacRes.Location = new System.Drawing.Point(30, 234);
            this.lblMacRes.Name = "lblMacRes";
            this.lblMacRes.Size = new System.Drawing.Size(130, 13);
            this.lblMacRes.TabIndex = 10;
            this.lblMacRes.Text = "[Macro aliases supported]";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(412, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Lines below are optionally replaced with information from the Active Directory wh" +
                "en the report is mailed. Always remember to use the special unicode char (*)ని" +
                " around the alias (see below)";
            this.label2.Location = new System.Drawing.Point(87, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Auto-default";
            this.label3.Location = new System.Drawing.Point(87, 291);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Auto-default";
            this.label4.Location = new System.Drawing.Point(87, 258);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "Auto-default";
            this.label5.Location = new System.Drawing.Point(87, 241);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "Auto-default";
            this.label6.Location = new System.Drawing.Point(87, 325);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Auto-default";
            this.label7.Location = new System.Drawing.Point(87, 346);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = "Auto-default";
            this.label9.Location = new System.Drawing.Point(87, 308);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 13);
            this.label9.TabIndex = 26;
            this.label9.Text = "Auto-default";
            this.label13.Location = new System.Drawing.Point(3, 175);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(609, 46);
            this.label13.TabIndex = 25;
            this.label13.Text = resources.GetString("label13.Text");
            this.tabControlADMails.Size = new System.Drawing.Size(619, 444);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.tbAdminRecipientValue);
            this.groupBox1.Controls.Add(this.cbEnableAdminNotify);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new System.Drawing.Point(11, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(590, 85);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Set admin recipient";
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 29);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(438, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "If True: An admin recipient is defined. Recipients must be separated by either \";" +
                "\" or \",\". Any number can be supplied.";
            this.tbAdminRecipientValue.Location = new System.Drawing.Point(20, 62);
            this.tbAdminRecipientValue.Name = "tbAdminRecipientValue";
            this.tbAdminRecipientValue.Size = new System.Drawing.Size(364, 20);
            this.tbAdminRecipientValue.TabIndex = 2;
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 46);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(173, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "A valid email-address e.g. bellaria@hr.example";
            this.cbEnableAdminNotify.AutoSize = true;
            this.cbEnableAdminNotify.Location = new System.Drawing.Point(4, 16);
            this.cbEnableAdminNotify.Name = "cbEnableAdminNotify";
            this.cbEnableAdminNotify.Size = new System.Drawing.Size(15, 14);
            this.cbEnableAdminNotify.TabIndex = 0;
            this.cbEnableAdminNotify.UseVisualStyleBackColor = true;
            this.cbEnableAdminNotify.CheckedChanged += new System.EventHandler(this.cbEnableAdminNotify_CheckedChanged);
            this.pnlLKP.Controls.Add(this.btnDefContainer);
            this.pnlLKP.Controls.Add(this.btnLKPNot);
            this.pnlLKP.Controls.Add(this.cbMacResDefVal);
            this.pnlLKP.Controls.Add(this.tbDefaultMac);
            this.pnlLKP.Controls.Add(this.groupBox2);
            this.pnlLKP.Controls.Add(this.cmbOverDueDays);
            this.pnlLKP.Controls.Add(this.groupBox3);
            this.pnlLKP.Location = new System.Drawing.Point(601, 19);
            this.pnlLKP.Name = "pnlLKP";
            this.pnlLKP.Size = new System.Drawing.Size(83, 364);
            this.pnlLKP.TabIndex = 51;
            this.pnlLKP.Visible = false;
            this.pnlLKP.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLKP_Paint);
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(33, 403);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(291, 13);
            this.label8.TabIndex = 51;
            this.label8.Text = "to be sent as email-notifications in the below configured mail.";
            this.label8.Paint += new System.Windows.Forms.PaintEventHandler(this.label8_Paint);
            this.cbMacResDefVal.AutoSize = true;
            this.cbMacResDefVal.Location = new System.Drawing.Point(4, 1);
            this.cbMacResDefVal.Name = "cbMacResDefVal";
            this.cbMacResDefVal.Size = new System.Drawing.Size(170, 17);
            this.cbMacResDefVal.TabIndex = 54;
            this.cbMacResDefVal.Text = "[Macro] Default value = ~All";
            this.cbMacResDefVal.UseVisualStyleBackColor = true;
            this.cbMacResDefVal.CheckedChanged += new System.EventHandler(this.cbMacResDefVal_CheckedChanged);
            this.tbDefaultMac.Location = new System.Drawing.Point(89, 17);
            this.tbDefaultMac.Name = "tbDefaultMac";
            this.tbDefaultMac.Size = new System.Drawing.Size(184, 20);
            this.tbDefaultMac.TabIndex = 19;
            this.tbDefaultMac.Text = "[Macro] default value - \"~All\"";
            this.tbDefaultMac.Visible = false;
            this.tbDefaultMac.TextChanged += new System.EventHandler(this.tbDefaultMac_TextChanged);
            this.panel2.Size = new System.Drawing.Size(567, 56);
            this.tbMailDetails.Size = new System.Drawing.Size(240, 20);
            this.tpMailContent.AutoScroll = true;
            this.tpMailContent.Location = new System.Drawing.Point(4, 4);
            this.tpMailContent.Paint += new System.Windows.Forms.PaintEventHandler(this.tpMailContent_Paint);
            this.tbCIMacroDef.Location = new System.Drawing.Point(128, 38);
            this.tbCIMacroDef.TextChanged += new System.EventHandler(this.tbCIMacroDef_TextChanged);
            this.lvMailContent.Size = new System.Drawing.Size(186, 225);
            this.columnHeader11.Width = 200;
            this.btnUpdate.Location = new System.Drawing.Point(532, 12);
            this.cmsRightClick.Size = new System.Drawing.Size(93, 26);
            this.lnkMacros.Location = new System.Drawing.Point(402, 290);
            this.lnkMacros.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMacros_LinkClicked);
            this.rbBold.Location = new System.Drawing.Point(6, 16);
            this.rbQuoted.Location = new System.Drawing.Point(103, 16);
            this.rbMacro.Location = new System.Drawing.Point(200, 16);
            this.label64.Text = "..Add - Add new line;  Edit - Edit contents;  Del - Delete;";
            this.label63.Text = "Restore All - Restore all lines to default condition;  Up - Line up;  Dn - Line " +
                "down";
            this.tpAdministrator.Size = new System.Drawing.Size(611, 418);
            this.LayoutControls();
            this.tpAdministrator.Controls.SetChildIndex(this.pnlLKP, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label5, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label4, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label3, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label2, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label1, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.lblMacRes, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacCellUpperBound, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacSam, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacMdb, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacTsId, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacUPN, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacKey, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.cbMacSame, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label7, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label6, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label13, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.groupBox1, 0);
            this.tpAdministrator.Controls.SetChildIndex(this.label9, 0);
            this.loJoin.ColumnCount = 2;
            this.loJoin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.loJoin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.loJoin.Controls.Add(this.tbCIMailServer, 1, 1);
            this.loJoin.Controls.Add(this.tbCIMailServerCred, 0, 1);
            this.loJoin.Controls.Add(this.tbCIMailNotification, 0, 0);
            this.loJoin.Controls.Add(this.cbCIMailNotification, 1, 0);
            this.loJoin.RowCount = 2;
            this.loJoin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.loJoin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.gbCredentials.Size = new System.Drawing.Size(460, 132);
            this.gbCIMacroDef.Size = new System.Drawing.Size(366, 37);
            this.tbDefContainerPath.Size = new System.Drawing.Size(384, 13);
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            this.loMail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.loMail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.loMail.Controls.Add(this.tbCIMailFrom, 1, 0);
            this.loMail.Controls.Add(this.label10, 0, 0);
            this.panel7.Size = new System.Drawing.Size(481, 31);
            this.panel1.Size = new System.Drawing.Size(619, 444);
            this.panel3.Size = new System.Drawing.Size(691, 104);
            this.panel4.Size = new System.Drawing.Size(691, 515);
            this.toolTip5.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            this.gbImage.Size = new System.Drawing.Size(626, 147);
            this.pnlBoldDef.Size = new System.Drawing.Size(585, 288);
            this.pnlDef.Size = new System.Drawing.Size(585, 288);
            this.pnlCiData.Size = new System.Drawing.Size(588, 292);
            this.tpCiHeader.Size = new System.Drawing.Size(588, 292);
            this.pcCIBlankArray.Size = new System.Drawing.Size(83, 296);
            this.gb_CIDescription.Size = new System.Drawing.Size(217, 61);
            this.pcCIHeader.Size = new System.Drawing.Size(499, 198);
            this.tbCIImageActualLoc.Size = new System.Drawing.Size(172, 20);
            this.tcCIHeaderPart.Size = new System.Drawing.Size(503, 222);
            this.cbCIProxyAddresses.Size = new System.Drawing.Size(416, 28);
            this.pnlCIPreview.Size = new System.Drawing.Size(499, 292);
            this.loJoin.ResumeLayout(false);
            this.loJoin.PerformLayout();
            this.loMail.ResumeLayout(false);
            this.loMail.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tpMailContent.ResumeLayout(false);
            this.tpMailContent.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControlADMails.ResumeLayout(false);
            this.tpAdministrator.ResumeLayout(false);
            this.tpAdministrator.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlLKP.ResumeLayout(false);
            this.ADBindingSource.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The constructor for the FormMailContent class
        /// </summary>
        /// <param name="objType">The type of object which this mail content is attached.</param>
        public FormMailContent(ObjectType objType)
            : base()
        {
            // InitializeComponent has to run first, because the action mapping and Initialize both
            // use controls such as cmbActions that it creates.
            InitializeComponent();
            this.objType = objType;
            // Maps the object type to a starting action. For example, both Computer and Reminder
            // start on DisableComputer, and the four user-like types all start on DisableUser. A
            // type not listed here leaves ADAction at whatever value the field already held before
            // Initialize runs.
            switch (objType)
            {
                case ObjectType.User:
                case ObjectType.UserField:
                case ObjectType.FieldUpdate:
                case ObjectType.NameChange:
                    this.ADAction = ADAction.DisableUser;
                    break;
                case ObjectType.AccountLifeCycle:
                    this.ADAction = ADAction.AccountExpirationSetup;
                    break;
                case ObjectType.Certification:
                    this.ADAction = ADAction.OpenDoc;
                    break;
                case ObjectType.Computer:
                case ObjectType.Reminder:
                    this.ADAction = ADAction.DisableComputer;
                    break;

            }
            // Initialize reads the ADAction chosen above to decide which combo entry to select and
            // whether to hide the macro checkboxes.
            Initialize();
        }
        /// <summary>
        /// The constructor for the FormMailContent class
        /// </summary>
        /// <param name="objType">The type of object which this mail content is attached.</param>
        /// <param name="adAction">The AD action to make.</param>
        /// <param name="isUsedInMgmt">True if the form is used from the management view.</param>
        public FormMailContent(ObjectType objType, ADAction adAction, bool isUsedInMgmt)
            : base()
        {
            InitializeComponent();
            // Here the caller supplies the action, so no type-to-action mapping is done and any
            // action can be paired with any type.
            this.ADAction = adAction;

            this.objType = objType;
            Initialize();
            // isUsedInMgmt is assigned only after Initialize has run, so nothing inside Initialize
            // can see the value passed in.
            this.isUsedInMgmt = isUsedInMgmt;

            // CheckChanges returns at once unless the loaded flag is already true. A form that is
            // not yet marked loaded therefore shows no diff after construction.
            CheckChanges();
        }
        #endregion

        private void LoadActions()
        {
            // BeginUpdate and EndUpdate keep the combo from redrawing while it is refilled. The
            // Clear call stops repeated calls from duplicating entries. The insertion order fixes
            // the indexes that Initialize selects: DisableUser is 0, RemoveMemberships is 6,
            // DisableComputer is 7, DeleteComputer is 8 and OpenDoc is 9.
            cmbActions.BeginUpdate();
            cmbActions.Items.Clear();
            cmbActions.Items.Add(ADAction.DisableUser);
            cmbActions.Items.Add(ADAction.DeleteUser);
            cmbActions.Items.Add(ADAction.AccountExpirationSetup);
            cmbActions.Items.Add(ADAction.IntegrateExchange);
            cmbActions.Items.Add(ADAction.HideFromGAL);
            cmbActions.Items.Add(ADAction.MailForward);
            cmbActions.Items.Add(ADAction.RemoveMemberships);
            cmbActions.Items.Add(ADAction.DisableComputer);
            cmbActions.Items.Add(ADAction.DeleteComputer);
            cmbActions.Items.Add(ADAction.OpenDoc);
            cmbActions.EndUpdate();
        }

        /// <summary>
        /// Initializes controls and GUI functions.
        /// </summary>
        private void Initialize()
        {
            // In the user-type branch, the selection is chosen by hard-coded index. Actions
            // without a case, such as DisableComputer or OpenDoc, leave the selection unset.
            // AccountLifeCycle and Certification skip LoadActions, add a single entry without
            // clearing and select it by value.
            switch (objType)
            {
                case ObjectType.User:
                case ObjectType.UserField:
                case ObjectType.FieldUpdate:
                case ObjectType.NameChange:
                    LoadActions();
                    switch (ADAction)
                    {
                        case ADAction.DisableUser:
                            cmbActions.SelectedIndex = 0;
                            break;
                        case ADAction.DeleteUser:
                            cmbActions.SelectedIndex = 1;
                            break;
                        case ADAction.AccountExpirationSetup:
                            cmbActions.SelectedIndex = 2;
                            break;
                        case ADAction.IntegrateExchange:
                            cmbActions.SelectedIndex = 3;
                            break;
                        case ADAction.HideFromGAL:
                            cmbActions.SelectedIndex = 4;
                            break;
                        case ADAction.MailForward:
                            cmbActions.SelectedIndex = 5;
                            break;
                        case ADAction.RemoveMemberships:
                            cmbActions.SelectedIndex = 6;
                            break;
                    }
                    break;
                case ObjectType.Computer:
                case ObjectType.Reminder:
                    LoadActions();
                    switch (ADAction)
                    {
                        case ADAction.DisableComputer:
                            // Index 7 relies on DisableComputer being the eighth item added by
                            // LoadActions. Reordering that list would select the wrong action
                            // here.
                            cmbActions.SelectedIndex = 7;
                            break;
                        case ADAction.DeleteComputer:
                            cmbActions.SelectedIndex = 8;
                            break;
                    }
                    break;
                case ObjectType.AccountLifeCycle:
                    cmbActions.Items.Add(ADAction.AccountExpirationSetup);
                    cmbActions.SelectedItem = ADAction.AccountExpirationSetup;
                    break;
                case ObjectType.Certification:
                    cmbActions.Items.Add(ADAction.OpenDoc);
                    cmbActions.SelectedItem = ADAction.OpenDoc;
                    break;
            }
            // The attribute-macro checkboxes apply only to AccountExpirationSetup and
            // IntegrateExchange. For any other action they are hidden along with label6. The other
            // Auto-default labels beside those checkboxes keep their visibility.
            if ((ADAction != ADAction.AccountExpirationSetup) &&
                (ADAction != ADAction.IntegrateExchange))
            {
                label6.Visible = false;
                cbMacTsId.Visible = false;
                cbMacKey.Visible = false;
                cbMacSame.Visible = false;
                cbMacSam.Visible = false;
                cbMacCellUpperBound.Visible = false;
                cbMacMdb.Visible = false;
                cbMacUPN.Visible = false;
            }

            // The link caption uses the enum name, for example "DisableUser - Mail content
            // options".
            lnkContentOptions.Text = ADAction.ToString() + " - Mail content options";
        }
        /// <summary>
        /// All controls have a click event assigned to them. The event trigger
        /// the CheckChanges method which causes changes made in the GUI to appear
        /// in a diff window.
        /// 
        /// The diff window is the Details TextBox which has Readonly set to "True"
        /// </summary>
        private void CheckChanges()
        {
            // The loaded flag gates the diff, so control events raised while the form is still
            // being filled do not rebuild mailContentPars.
            if (!this.loaded) return;
            // mailContentPars is replaced by the lines now shown in the GUI and then compared with
            // freshly loaded stored lines for the same type and action. After every check the
            // field mirrors the screen, not the stored content.
            mailContentPars = ListedLines();
            tbDiff.Text = MailContentParsVector.Diff(mailContentPars,
                MailContentPars.Load(objType, ADAction));
        }
        /// <summary>
        /// Raised when the Lookup container field related controls are updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // This handler is shared by the container radio buttons. Any change only recomputes
            // the diff and stores nothing.
            CheckChanges();
        }
        /// <summary>
        /// Raised when a CheckBox control changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // This handler is shared by checkboxes. Like the radio and text handlers, it only
            // refreshes mailContentPars and tbDiff.
            CheckChanges();
        }
        /// <summary>
        /// Raised when a TextBox control changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbCtrl_TextChanged(object sender, EventArgs e)
        {
            CheckChanges();
        }
        /// <summary>
        /// Load the content of the mail configuration from the App.Config
        /// file.
        /// </summary>
        private void GetSettings()
        {

            // When the domain reports that an expensive attribute is in use, the counter tool is
            // disabled for the expiration action. Nothing in this method enables it again, so it
            // stays disabled after switching to another action.
            if (ADAction == ADAction.AccountExpirationSetup)
            {
                if (ADFactory.DomainInfo.ExpensiveAttributeUsed) toolStripCounter.Enabled = false;

            }

            //The default configuration for the mail content is stored as a XML block
            // in the App.Config file. Get the content from there:
            mailContentPars = MailContentPars.Load(objType, ADAction);
            // The list is rebuilt from scratch. The blank first row makes the data rows start at
            // index 1, which matches the save loop in UpdateInstance that runs from index 1 to
            // Count - 2.
            lvMailContent.Items.Clear();
            lvMailContent.Items.Add(new ListViewItem(""));
            foreach (MailContentPars mcp in mailContentPars)
            {
                // The item starts out holding the whole stored line. The split below then
                // overwrites column 0 with the first part only.
                ListViewItem li = new ListViewItem(new String[] { mcp.Content });
                //Break the line by: *iic* so lvMailContent.(v)CenterListBoxitem can
                //be separated from rvMailContent.(v)rightListBoxitem.
                //Take the mailContent (class MailContentPars) line and split it by
                //*iic*:
                String[] cf = StringHelper.SplitString(mcp.Content, "*iic*");
                // The parts returned for the "*iic*" marker fill columns 0 to 2. For example,
                // "Dear*iic*A*iic*B" fills columns 0, 1 and 2 with "Dear", "A" and "B". If there
                // are four or more parts, no case matches, so column 0 keeps the whole unsplit
                // line and no extra columns are added.
                switch (cf.Length)
                {
                    case 1:
                        li.SubItems[0].Text = cf[0];
                        break;
                    case 2:
                        li.SubItems[0].Text = cf[0];
                        li.SubItems.Add(cf[1]);
                        break;
                    case 3:
                        li.SubItems[0].Text = cf[0];
                        li.SubItems.Add(cf[1]);
                        li.SubItems.Add(cf[2]);
                        break;
                }
                //Second subitem: 
                switch (mcp.IsBold)
                {
                    // Bold lines are drawn in red. Setting UseItemStyleForSubItems to false lets
                    // each subitem keep its own style. The text added after the split columns is
                    // "Bold line" or "Regular line", not "True" or "False".
                    case true:
                        li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Bold line"));
                        li.ToolTipText = "Bold line";
                        li.ForeColor = Color.Red;
                        li.UseItemStyleForSubItems = false;
                        break;
                    case false:
                        li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Regular line"));
                        li.ToolTipText = "Regular line";
                        break;
                }
                //Third subitem:
                switch (mcp.IsQuoted)
                {
                    // The quoted flag adds its own subitem in the same way. For an unquoted line,
                    // the text "Regular line" also appears in this position.
                    case true:
                        li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Quoted line"));
                        li.ToolTipText = "Quoted line";
                        li.ForeColor = Color.Red;
                        li.UseItemStyleForSubItems = false;
                        break;
                    case false:
                        li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Regular line"));
                        li.ToolTipText = "Regular line";
                        break;
                }
                //Fourth subitem in the listView contains either: 
                //
                //A: Text (only) if no '%' char is found in the mcp.Content
                //OR:
                //B: Macro messages - Appended when a '%' char is detected in mcp.Content
                //
                switch (mcp.IsMacro)
                {
                    // Both branches add the same subitem text "Macro line". Only the red colour
                    // and the tooltip tell a macro line apart from an ordinary one.
                    case true:
                        //Combobox next to listview i.e
                        // [Choose macro] > Use %AccountName in the text box
                        li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Macro line"));
                        li.ToolTipText = "Macro line - Choose from a pre-set of sample macros. see >>>";
                        li.ForeColor = Color.Red;
                        li.UseItemStyleForSubItems = false;
                        break;
                    case false:
                        li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Macro line"));
                        li.ToolTipText = "Macro line - Not in use";
                        break;
                }
                // With a one-part line, the row ends up as: content, bold text, quoted text,
                // "Macro line", "Column Center", "Column Right" at indexes 0 to 5. Each split part
                // beyond the first shifts these later columns right by one.
                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Column Center"));
                li.ToolTipText = "Column CenterListBoxitem";

                // Each block above overwrites ToolTipText, so the tooltip finally shown on every
                // row is the one set here, not the bold, quoted or macro one.
                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Column Right"));
                li.ToolTipText = "Column rightListBoxitem";

                lvMailContent.Items.Add(li);
            }
            // This is the trailing blank row. New lines are inserted at Count - 1 so they stay
            // above it, and the save loop stops before it.
            lvMailContent.Items.Add(new ListViewItem(""));

            // For User, only AccountExpirationSetup enables panel5 and shows label13. Every other
            // user action hides both.
            if (objType == ObjectType.User)
            {
                lblHeader.Text = "Email mail configuration for user - " + this.ADAction.ToString();
                if (ADAction == ADAction.AccountExpirationSetup)
                {
                    panel5.Enabled = true;
                    label13.Visible = true;
                }
                else
                {
                    panel5.Visible = false;
                    label13.Visible = false;
                }
            }
            // Types without a block here, such as UserField, FieldUpdate and NameChange, keep the
            // header text set in the designer.
            if (objType == ObjectType.Computer)
            {
                lblHeader.Text = "Email mail configuration for computer - " + this.ADAction.ToString();
            }
            if (objType == ObjectType.AccountLifeCycle)
            {
                lblHeader.Text = "Email mail configuration - " + this.ADAction.ToString();
            }
            if (objType == ObjectType.Reminder)
            {
                lblHeader.Text = "Email mail configuration for reminders - " + this.ADAction.ToString();
            }
            if (objType == ObjectType.Certification)
            {
                lblHeader.Text = "Email mail configuration for certifications -" + this.ADAction.ToString();
            }

            // The admin recipient box is overwritten only when the stored value is non-empty. If
            // the stored value is empty, whatever the box already held is kept.
            cbEnableAdminNotify.Checked = MailContentSettings1.EnableAdminNotification;
            if (!String.IsNullOrEmpty(MailContentSettings1.AdminRecipientValue))
                tbAdminRecipientValue.Text = MailContentSettings1.AdminRecipientValue;

            // Each header field is copied from the stored header settings only when its text
            // differs from what is already shown.
            if (tbCIMailFrom.Text != MailContentHeaderSettings1.MailFrom)
                tbCIMailFrom.Text = MailContentHeaderSettings1.MailFrom;

            if (tbCIMailNotification.Text != MailContentHeaderSettings1.MailNotification)
                tbCIMailNotification.Text = MailContentHeaderSettings1.MailNotification;

            if (tbCIMailServer.Text != MailContentHeaderSettings1.MailServer)
                tbCIMailServer.Text = MailContentHeaderSettings1.MailServer;
            if (tbCIMailServerCred.Text != MailContentHeaderSettings1.CredentialsToUse)
                tbCIMailServerCred.Text = MailContentHeaderSettings1.CredentialsToUse;

            cbCIMailNotification.Checked = MailContentHeaderSettings1.OnOff;

            GroupBox tagHeader;
            string propertyHeader;
            string propertyDet;
            string tag;
            // Only the three user field types load the subject header fields, and NameChange is
            // not among them. The action picks a group box, two settings property names and a
            // short tag. For example, MailForward uses gbMFHeader, "MailForwardHeader" and "MF".
            switch (objType)
            {
                case ObjectType.User:
                case ObjectType.UserField:
                case ObjectType.FieldUpdate:
                    switch (ADAction)
                    {
                        case ADAction.Forward:
                            tagHeader = gbSDHeader;
                            propertyHeader = "ForwardSubjectHeader";
                            propertyDet = "ForwardSubjectHeaderDetails";
                            tag = "SD";
                            break;
                        case ADAction.AccountExpirationSetup:
                            tagHeader = gbAEHeader;
                            propertyHeader = "AccountExpirationHeader";
                            propertyDet = "AccountExpirationHeaderDetails";
                            tag = "AE";
                            break;
                        case ADAction.MailForward:
                            tagHeader = gbMFHeader;
                            propertyHeader = "MailForwardHeader";
                            propertyDet = "MailForwardHeaderDetails";
                            tag = "MF";
                            break;
                        default:
                            tagHeader = gbAUHeader;
                            propertyHeader = "AccountDisableHeader";
                            propertyDet = "AccountDisableHeaderDetails";
                            tag = "AU";
                            break;
                    }
                    // The group box Tag records which action's header was loaded, for example
                    // "loaded-MF". A second GetSettings call for the same action skips this block,
                    // so text typed since the first load is kept.
                    if (!tagHeader.Tag.Equals("loaded-" + tag))
                    {
                        tbCIMacroDef.Text = MailContentHeaderSettings1.CIMacroDef;
                        // The header text is read by reflection from the property name chosen
                        // above. Renaming a settings property therefore fails only at run time,
                        // when GetProperty finds nothing.
                        tbCISubjectHeader.Text = (string)MailContentHeaderSettings1.GetType().GetProperty(propertyHeader).GetValue(MailContentHeaderSettings1, null);
                        tbCISubjectHeaderDetails.Text = (string)MailContentHeaderSettings1.GetType().GetProperty(propertyDet).GetValue(MailContentHeaderSettings1, null);
                        cbEnableCIImage.Checked = MailContentHeaderSettings1.OnOff;
                        tbCIImageLocation.Text = MailContentHeaderSettings1.ImageLocation;
                        // Colours are stored as hex strings and converted back with HexToColor.
                        // The background value goes to BackColor and the fore value to ForeColor
                        // of separate boxes.
                        tbCISubjectHeaderBGColor.BackColor = StringHelper.HexToColor(MailContentHeaderSettings1.CISubjectHeaderBGColor);
                        tbCISubjectHeaderForeColor.ForeColor = StringHelper.HexToColor(MailContentHeaderSettings1.CISubjectHeaderForeColor);

                        // The tag is set last, so an exception in the reads above leaves the block
                        // free to run again on the next load.
                        tagHeader.Tag = "loaded-" + tag;
                    }
                    break;
            }
        }
        /// <summary>
        /// Calls the UpdateInstance method to save the settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // UpdateInstance runs only when validation passes. A failed check leaves the form open
            // with the message already shown.
            if (ValidateInputs())
                UpdateInstance();
        }
        /// <summary>
        /// Validate the textboxes described by:
        /// 
        /// cbEnableAdminNotify
        /// cbEnableCIImage
        /// tbAdminRecipientValue
        /// tbCIMailFrom
        /// tbCIMailNotification
        /// tbCIMailServer
        /// tbCIImageLocation
        /// 
        /// </summary>
        /// <returns>True if validation completed, else false.</returns>
        private bool ValidateInputs()
        {
            // Each failing check shows its own message and returns false straight away. A later
            // check therefore runs only after all earlier ones have passed.
            bool validationGood = true;
            if (cbEnableAdminNotify.Checked == true)
            {
                if (String.IsNullOrEmpty(tbAdminRecipientValue.Text))
                {
                    MessageBox.Show("A recipient for admin notification must be specified", "Input required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                else
                {
                    // After trimming, the pattern removes every whole run of inner whitespace, and
                    // the cleaned text is written back into the box. For example, "a@x ; b@y"
                    // becomes "a@x;b@y".
                    tbAdminRecipientValue.Text = Regex.Replace(tbAdminRecipientValue.Text.Trim(), @"(?<!\s+)(?<!^)\s+(?!\s+)", "");
                    // With no ';' or ',' the text is checked as a single address. Otherwise each
                    // separated part is checked on its own.
                    if (!tbAdminRecipientValue.Text.Contains(";") && !tbAdminRecipientValue.Text.Contains(","))
                    {
                        validationGood = global::CommonLibrary.Utility.ValidateEmailAddress(tbAdminRecipientValue.Text);
                        if (!validationGood)
                        {
                            MessageBox.Show("Not saved - please review the email format in the value of the control in the AdminControl i.e - " + tbAdminRecipientValue.Text, "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                    else
                    {
                        // The text is split on both separators, so "a@x;b@y," yields three parts,
                        // the last one empty. Each part, including an empty one, goes to
                        // ValidateEmailAddress, and the first part it rejects is named in the
                        // message.
                        string[] splitRecipients = tbAdminRecipientValue.Text.Split(new char[2]{';',','});
                        foreach (var username in splitRecipients)
                        {
                            validationGood = global::CommonLibrary.Utility.ValidateEmailAddress(username);
                            if (!validationGood)
                            {
                                MessageBox.Show("Not saved!" + "\n" + "Please review the email format in the value of the control in the Administrator control. String error: " + username, "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return false;
                            }
                        }
                    }
                }
            }
            // The sender address is checked only when mail notification is switched on.
            if (cbCIMailNotification.Checked == true)
            {
                validationGood = global::CommonLibrary.Utility.ValidateEmailAddress(tbCIMailFrom.Text);
                if (!validationGood)
                {
                    MessageBox.Show("Not saved - please review the email format in the value of the control in the tbCIMailFrom Control", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            // Validation also writes into the header settings. An empty notification box stores a
            // fixed fallback address, and otherwise the box text is stored. This happens before
            // the server and image checks, so a later failure still leaves the in-memory setting
            // changed.
            if (validationGood && cbCIMailNotification.Checked == true && (tbCIMailNotification.Text == null || tbCIMailNotification.Text == ""))
            {
                MailContentHeaderSettings1.MailNotification = "noreply@auditlog.example";
            }
            else if (validationGood && cbCIMailNotification.Checked == true && tbCIMailNotification.Text != null && tbCIMailNotification.Text != "")
            {
                MailContentHeaderSettings1.MailNotification = tbCIMailNotification.Text;
            }


            // A mail server is required only when notification is on, and an image path only when
            // the image is enabled. Both checks read the box text, not the stored settings.
            if (validationGood && (tbCIMailServer.Text == null || tbCIMailServer.Text == "") && cbCIMailNotification.Checked == true)
            {
                MessageBox.Show("Document not saved! You must enter a valid mail server name or ip-address!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (validationGood && (tbCIImageLocation.Text == null || tbCIImageLocation.Text == "") && cbEnableCIImage.Checked == true)
            {
                MessageBox.Show("Document not saved! You must enter a valid 'local' image path!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return validationGood;
        }

        /// <summary>
        /// These predicates accept every line. FindIndex with any of them returns 0 for a non-empty
        /// list and -1 for an empty one.
        /// </summary>
        private bool MatchCountIsoLine(MailContentPars x)
        {
            return true;
        }
        private bool MatchCountOtherLine(MailContentPars x)
        {
            return true;
        }
        private bool MatchCountSkjulprocLine(MailContentPars x)
        {
            return true;
        }
        private bool MatchCountVipProcLine(MailContentPars x)
        {
            return true;
        }
        /// <summary>
        /// Updates the content of the mail.
        /// </summary>
        private void UpdateInstance()
        {
            // The admin settings are copied before the try block, so the finally block saves them
            // even when building the body throws.
            MailContentSettings1.EnableAdminNotification = cbEnableAdminNotify.Checked;
            MailContentSettings1.AdminRecipientValue = tbAdminRecipientValue.Text;
            KeepHeaderSettings();
            try
            {

                #region start of data collection AccountExpirationSetup ADAction is AccountExpirationSetup - no use of the Content tab.
                // For AccountExpirationSetup, the body is built here from fixed text, and the rows
                // in the list view are not read.
                if (ADAction == ADAction.AccountExpirationSetup)
                {
                    int index;
                    // The list is cleared first, so a line is flagged only where one is found.
                    mailContentPars.Clear();
                    //CenterListBoxitem
                    if (MailCPSettings1.CountIso)
                    {
                        // The list was just cleared, so FindIndex returns -1 here and in each
                        // block below. None of the four flag blocks changes any line.
                        index = mailContentPars.FindIndex(MatchCountIsoLine);
                        if (index >= 0) mailContentPars[index].IsBold = MailCPSettings1.CountIso;
                    }
                    else
                    {
                        index = mailContentPars.FindIndex(MatchCountIsoLine);
                        if (index >= 0) mailContentPars[index].IsBold = true;
                    }
                    //rightListBoxitem
                    if (MailCPSettings1.CountOther)
                    {
                        index = mailContentPars.FindIndex(MatchCountOtherLine);
                        if (index >= 0) mailContentPars[index].IsBold = MailCPSettings1.CountOther;
                    }
                    else
                    {
                        index = mailContentPars.FindIndex(MatchCountOtherLine);
                        if (index >= 0) mailContentPars[index].IsBold = false;
                    }

                    if (MailCPSettings1.CountSkjulproc)
                    {
                        index = mailContentPars.FindIndex(MatchCountSkjulprocLine);
                        if (index >= 0) mailContentPars[index].IsBold = MailCPSettings1.CountSkjulproc;
                    }
                    else
                    {
                        index = mailContentPars.FindIndex(MatchCountSkjulprocLine);
                        if (index >= 0) mailContentPars[index].IsBold = false;
                    }

                    if (MailCPSettings1.CountVipProc)
                    {
                        index = mailContentPars.FindIndex(MatchCountVipProcLine);
                        if (index >= 0) mailContentPars[index].IsBold = MailCPSettings1.CountVipProc;
                    }
                    else
                    {
                        index = mailContentPars.FindIndex(MatchCountVipProcLine);
                        if (index >= 0) mailContentPars[index].IsBold = false;
                    }

                    // Fixed lines are appended after the flag blocks. The last line includes the
                    // assembly's full name and the current year, so its text changes with the
                    // year. This branch does not call mailContentPars.Save; only the settings
                    // objects in the finally block are written.
                    mailContentPars.Add(new MailContentPars("Forfaldsdatoen angiver den dato, hvor kontoen bliver deaktiveret automatisk."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("Kontoen deaktiveres automatisk pr. XXXX"));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("Udsendt af " + this.GetType().Assembly.FullName + " - et program ved copyright by BELLARIA Danmark " + DateTime.Now.Year));
                }

                #endregion end of data collection AccountExpirationSetup
                else
                {
                    #region  other things that anything else in the world, saving the mail content.....
                    //Step I: Create a new instance of observables. This contains the
                    //mail content modified by the Administrator
                    ObservableCollection<MailContentPars> mcps = new ObservableCollection<MailContentPars>();
                    //Step II: Iterate through all the lines in the listView.
                    for (int i = 1; i < lvMailContent.Items.Count - 1; i++)
                    {
                        // The loop skips the blank rows at both ends. For example, with five rows
                        // (blank, three lines, blank), i runs from 1 to 3.
                        ListViewItem li = this.lvMailContent.Items[i];
                        //3. item is de a bold-line flag
                        //4. item is the italic-text flag
                        //5. item is the macro text flag
                        //6. item is the content of the center listview item - column3 i.e
                        //7. item is the content of the rightith - column4 i.e  

                        //Column 0:
                        String itemCol = li.SubItems[0].Text;
                        //Column 1:
                        switch (li.SubItems[1].Text)
                        {
                            // A column is appended only when its text is exactly "True" or
                            // "False". Rows built by GetSettings carry "Bold line" or "Regular
                            // line" in column 1, so for them nothing is appended here.
                            case "True":
                                itemCol = itemCol + "*iic*" + li.SubItems[1].Text.ToString();
                                break;
                            case "False":
                                itemCol = itemCol + "*iic*" + li.SubItems[1].Text.ToString();
                                break;
                        }
                        //Column2:
                        switch (li.SubItems[2].Text)
                        {
                            case "True":
                                itemCol = itemCol + "*iic*" + li.SubItems[2].Text.ToString();
                                break;
                            case "False":
                                itemCol = itemCol + "*iic*" + li.SubItems[2].Text.ToString();
                                break;
                            // The combo placeholder text counts as an unset flag and is stored as
                            // "False".
                            case "[Select a macro]":
                                itemCol = itemCol + "*iic*" + "False";
                                break;
                        }
                        //Column3:
                        switch (li.SubItems[3].Text)
                        {
                            // "secondprompt" is the marker that the context menu puts in column 3
                            // of a new macro line. Such a row gets an empty extra field.
                            case "secondprompt":
                                itemCol = itemCol + "*iic*" + "";
                                break;
                        }
                        //Column4:
                        if (!global::CommonLibrary.Utility.HasValue(li.SubItems[4].Text))
                        {
                            // When HasValue reports no value in column 4, an empty field is added.
                            // Rows from GetSettings hold "Macro line" or "Column Center" here,
                            // depending on how many parts their line split into.
                            itemCol = itemCol + "*iic*" + "";
                        }
                        // A row whose columns 3 and 4 are both empty gets four fixed fields: three
                        // "False" flags and "Regular line". Reading SubItems[4] needs at least
                        // five subitems; a shorter row throws, and the exception is caught below.
                        if (li.SubItems[3].Text == "" && li.SubItems[4].Text == "")
                        {
                            itemCol = itemCol + "*iic*" + "False" + "*iic*" + "False" + "*iic*" + "False" + "*iic*" + "Regular line";
                        }
                        // For example, a GetSettings row from the one-part line "Hello" matches
                        // none of the checks above and is stored as plain "Hello".
                        mcps.Add((new MailContentPars(itemCol)));
                    }
                    //Guard/test if Administrator tab is not used:
                    if (mcps.Count != 0)
                    {
                        // Content is replaced and saved only when at least one row lies between
                        // the blank rows. With an empty body, the stored lines for this type and
                        // action stay as they were.
                        mailContentPars = new MailContentPars(mcps);
                        mailContentPars.Save(objType, ADAction);
                    }
                    #endregion end other things
                }

            }
            catch (Exception ex)
            {
                // The error and its stack trace are shown, and then the dialog result is set to
                // Cancel. The finally block still saves the three settings objects before the
                // return, but the certification and container steps below are skipped.
                if (MessageBox.Show(ex.Message + "\n" + "Stacktrace: " + ex.StackTrace, "Save mail message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            finally
            {
                // All three settings objects are saved whether or not the body was built without
                // error.
                MailCPSettings1.Save();
                MailContentSettings1.Save();
                MailContentHeaderSettings1.Save();
            }
            if (objType == ObjectType.Certification)
            {
                // For certifications, the defaults are saved first and new settings objects are
                // then reloaded from freshly loaded content. The Reload call therefore sees what
                // was just written.
                CertificationMailContentSettings.Default.Save();
                CertificationMailContentHeaderSettings.Default.Save();
                CertificationMailContentPars aa = new CertificationMailContentPars();
                aa.Load();
                CertificationMailContentSettings csettings = new CertificationMailContentSettings();
                csettings.Reload(aa);
                CertificationMailContentHeaderSettings chsettings = new CertificationMailContentHeaderSettings();
                chsettings.Reload();
            }

            if (adSelMemberGroup != null)
            {
                // The distinguished name of the chosen group is stored and saved again at once.
                // The container choice below is handled the same way.
                MailCPSettings1.Cimembergroup = adSelMemberGroup.DistinguishedName;
                MailCPSettings1.Save(); //dummy call so that hrOoNotifier.OnChange
                //invokes when this form is used to setup
                //the mail content from the Unc's
            }
            if (adSelContainer != null)
            {
                MailContentSettings1.DefContainerPath = adSelContainer.DistinguishedName;
                MailContentSettings1.Save(); //Call it as above but for target container
            }
            // OK is reached only when the try block finished without an exception.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// The ADAction has changed.
        /// </summary>
        /// <param name="sender">The combobox</param>
        private void cmbActions_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Anything other than an ADAction, including a null selection, is ignored.
            if (!(cmbActions.SelectedItem is ADAction))
            {
                return;
            }
            ADAction = (ADAction)cmbActions.SelectedItem;
            // Switching the action reloads the lines and header fields from storage. Unsaved edits
            // to the rows are replaced by the stored lines for the new action.
            GetSettings();
        }
        /// <summary>
        /// Handles the items of the cmRightClick context menu. (Not put on the controls in the tabs.)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsRightClick_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                //Add normal, regular line
                if (tsMailContent == e.ClickedItem)
                {
                    // Inserting at Count - 1 keeps the trailing blank row last, so the save loop
                    // still sees the new line.
                    lvMailContent.Items.Insert(lvMailContent.Items.Count - 1, NewDefaultMailItem());
                }
                //Add a macro line.
                if (tsMacro == e.ClickedItem)
                {
                    ListViewItem newMacroLine = NewDefaultMailItem();
                    // Column 3 set to "secondprompt" is how UpdateInstance recognises a macro line
                    // and adds its extra empty field.
                    newMacroLine.SubItems[3].Text = "secondprompt";
                    lvMailContent.Items.Insert(lvMailContent.Items.Count - 1, newMacroLine);
                }
                //Edit text
                if (tsEdit == e.ClickedItem)
                {
                    // Each row action checks for a selection first and returns early. On that
                    // early return the CheckChanges call at the end of the handler is skipped.
                    if (lvMailContent.SelectedIndices.Count < 1)
                    {
                        MessageBox.Show("Missing selection!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    //Allow user to edit the content of line, "Dear XXX"
                    ListViewItem li = lvMailContent.SelectedItems[0] as ListViewItem;
                    TextEdit dlg = new TextEdit(li.SubItems[0].Text, objType);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The row keeps its other columns; only the content in column 0 is
                        // replaced with the edited text.
                        li.SubItems[0].Text = dlg.Value;
                        //Re-create the combobox and its event handler in the macro column.
                        if (dlg.TagInfo.Equals("macro line"))
                        {
                            // The macro column's combo box is rebuilt. Column 3 is removed, the
                            // combo is reloaded, the header is added back with width 150 and the
                            // combo is bound to the row again. Columns.Add appends, so the header
                            // returns to index 3 only if index 3 was the last column.
                            if (li.SubItems.Count > 3)
                            {
                                //Make a copy of the 4th column, containing the ComboBox:
                                ComboBox aCB = (ComboBox)VisualTreeHelper.FindControl(typeof(ComboBox), li.SubItems[3], 0);
                                //Remove the 4th column, containing the ComboBox:
                                List<ColumnHeader> colHeaders = new List<ColumnHeader>();
                                foreach (ColumnHeader item in lvMailContent.Columns)
                                {
                                    colHeaders.Add(item);
                                }
                                lvMailContent.Columns.RemoveAt(3);
                                lvMailContent.Refresh();
                                //Re-add the combobox + ClickEventHandaler in column 4 (index 3): 
                                LoadChatItems(aCB);
                                // The Where filter keeps the saved headers whose Tag is the same
                                // object as the removed header's Tag. It always includes that
                                // header itself, and the text of the first match becomes the new
                                // header text.
                                lvMailContent.Columns.Add(colHeaders.Where(delegate(ColumnHeader a) { if (colHeaders[3].Tag == a.Tag) return true; else return false; }).ElementAt(0).Text, 150, HorizontalAlignment.Left);
                                BindExtensionCombo(li, aCB);
                                lblMacRes.Visible = true;
                            }
                        }
                        else
                        {
                            lblMacRes.Visible = false;
                        }

                    }
                }
                //Toggle bold:
                if (tsBold == e.ClickedItem)
                {
                    if (lvMailContent.SelectedIndices.Count < 1)
                    {
                        MessageBox.Show("Missing selection!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    ToggleBold();
                }
                //Toggle Quoted:
                if (tsQuoted == e.ClickedItem)
                {
                    if (lvMailContent.SelectedIndices.Count < 1)
                    {
                        MessageBox.Show("Missing selection!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    ToggleQuoted();
                }
                //Toggle macro:
                if (tsExist == e.ClickedItem)
                {
                    if (lvMailContent.SelectedIndices.Count < 1)
                    {
                        MessageBox.Show("Missing selection!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    ToggleMacro();
                }
                //Move up:
                if (tsUp == e.ClickedItem)
                {
                    if (lvMailContent.SelectedIndices.Count < 1)
                    {
                        MessageBox.Show("Missing selection!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // "+" moves the selected line up and "-" moves it down, as interpreted by
                    // SortVisualMailContent. Only the first selected index is moved.
                    SortVisualMailContent(lvMailContent.SelectedIndices[0], "+");
                }
                //Move down:
                if (tsDown == e.ClickedItem)
                {
                    if (lvMailContent.SelectedIndices.Count < 1)
                    {
                        MessageBox.Show("Missing selection!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    SortVisualMailContent(lvMailContent.SelectedIndices[0], "-");
                }
                //Delete:
                if (tsDel == e.ClickedItem)
                {
                    if (lvMailContent.SelectedIndices.Count > 0)
                    {
                        // The blank rows at either end stay: the save loop skips them.
                        if (SelectedLine() != null)
                            lvMailContent.Items.RemoveAt(lvMailContent.SelectedIndices[0]);
                    }
                    else
                    {
                        // Delete shows a warning instead of an error when nothing is selected. A
                        // selection that SelectedLine resolves to null is left in place without a
                        // message.
                        MessageBox.Show("Missing selection!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }


                // Every menu action that did not return early ends with a fresh diff, so tbDiff
                // follows adds, edits, moves and deletions.
                CheckChanges();

            }
            catch (Exception ex)
            {
                // Any exception from a menu action is shown in a message box instead of
                // propagating to the caller.
                MessageBox.Show(ex.Message, "Error !", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Open a dialog when macro link is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkMacros_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            (new MacroDialog()).ShowDialog();
        }
        /// <summary>
        /// Update when the value changes in the cbMacResDefVal - Update is called as this checkbox affect the output
        /// when the macro definition is evaluated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMacResDefVal_CheckedChanged(object sender, EventArgs e)
        {
            // Refreshes mailContentPars and the diff; the checkbox state itself is not stored
            // here.
            CheckChanges();
        }
        /// <summary>
        /// Raised when the admin notification checkbox changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbEnableAdminNotify_CheckedChanged(object sender, EventArgs e)
        {
            // Only the diff is refreshed. The admin notification flag is stored by UpdateInstance.
            CheckChanges();
        }


        #region FormHrOoNotifier default state
        /// <summary>
        /// Select the target OU defined in App.Config.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbAlwaysDefault_CheckedChanged(object sender, EventArgs e)
        {
            // Any change to the fixed-container radio button, whether checked or unchecked, runs
            // AutoSelectCont.
            AutoSelectCont();
        }
        /// <summary>
        /// Select the target OU read from a LKP file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbLKPContainer_CheckedChanged(object sender, EventArgs e)
        {
            // When lookup mode is chosen, the handler looks in a folder under the LOCALAPPDATA
            // path. The first "*.lkp" path returned is read, and its content builds the target
            // that fills the container path and the child-OU checkbox.
            if (rbLKPContainer.Checked)
            {
                var location = System.Environment.GetEnvironmentVariable("LOCALAPPDATA");
                if (System.IO.Directory.Exists(location + "\\" + "HrOutOfOfficeNotifier"))
                {
                    string[] aa = System.IO.Directory.GetFiles(location + "\\" + "HrOutOfOfficeNotifier", "*.lkp");
                    if (aa.Length > 0)
                    {
                        _unc_file = global::CommonLibrary.Utility.ReadFile(aa[0]);
                        objOOTarget = new OutOfOfficeTarget(new SettingsProvider(_unc_file));
                        tbDefContainerPath.Text = objOOTarget.DefContainerPath;
                        cbNestedDefContainer.Checked = objOOTarget.IncludeChildOUs;
                    }
                    else
                    {
                        // If the folder holds no lookup file, the fixed-container radio is
                        // unchecked and the user is asked to place one. AutoSelectCont then runs.
                        rbAlwaysDefault.Checked = false;
                        MessageBox.Show("Please place the *.lkp file from a valid HR Trigger in the following folder:" + "\n" + location + "\\" + "HrOutOfOfficeNotifier", "Input required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        AutoSelectCont();
                    }
                    return;
                }
                else
                {
                    // If the folder does not exist, it is created so the user has a place to drop
                    // the file. Unlike the empty-folder case, AutoSelectCont is not called on this
                    // path.
                    rbAlwaysDefault.Checked = false;
                    System.IO.Directory.CreateDirectory(location + "\\" + "HrOutOfOfficeNotifier");
                    MessageBox.Show("Please place the *.lkp file from a valid HR Trigger in the following folder:" + "\n" + location + "\\" + "HrOutOfOfficeNotifier", "Input required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Clears the text value for the members group textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLKPNot_Click(object sender, EventArgs e)
        {
            // Clears the members group box and refreshes the diff. The stored group is changed
            // only through UpdateInstance.
            tbNotificationLevelMembers.Text = "";
            CheckChanges();
        }
        /// <summary>
        /// Clears the text value for the default container textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDefContainer_Click(object sender, EventArgs e)
        {
            // Clears the default container box and refreshes the diff, matching the lookup button
            // above.
            tbDefContainerPath.Text = "";
            CheckChanges();
        }
        /// <summary>
        /// Cancel button which discards the changes and closes the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The counter and the macro-definition box are reset, and DialogResult is set before
            // Close.
            checkedCount = 0;
            this.DialogResult = DialogResult.Cancel;
            tbCIMacroDef.Text = "";
            this.Close();
        }
        #endregion

        #region FormMailContent
        /// <summary>
        /// Restores the mail content to defaults
        /// </summary>
        /// <param name="sender "></param>
        /// <param name="e"></param>
        private void btnRestoreAll_Click(object sender, System.EventArgs e)
        {
            // Both line lists are reduced with Atomize and then compared. If they are equal,
            // nothing is restored and the list view is left as it is.
            mailContentPars.Atomize();
            mailContentBU.Atomize();
            if (mailContentPars.Equals(mailContentBU))
            {
                return;
            }

            // Defaults exist only for User (14 lines) and Reminder (13 lines), and both lists
            // receive identical lines. Computer and any other type fall through without changing
            // the lists, but the view is still rebuilt from the current mailContentPars.
            switch (objType)
            {

                case ObjectType.User:

                    //--------------------------------------------------------------------
                    mailContentPars.Clear(); //Clear current mail content.
                    mailContentBU.Clear(); //Clear current mail content.
                    // The User default body is written into both the working list and the backup
                    // list, so a second restore sees them as equal and returns early.
                    mailContentPars.Add(new MailContentPars("LAST WARNING: Your account will be disabled ..."));
                    mailContentBU.Add(new MailContentPars("LAST WARNING: Your account will be disabled ..."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("Your corporate user account XYZ has NOT been used for 28 days."));
                    mailContentBU.Add(new MailContentPars("Your corporate user account XYZ has NOT been used for 28 days."));
                    mailContentPars.Add(new MailContentPars("The account XYZ will be disabled and you will no longer be able to access all corporation's services including:"));
                    mailContentBU.Add(new MailContentPars("The account XYZ will be disabled and you will no longer be able to access all corporation's services including:"));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("All emails related to this user account have been forwarded to abc@mail.example"));
                    mailContentBU.Add(new MailContentPars("All emails related to this user account have been forwarded to abc@mail.example"));
                    mailContentPars.Add(new MailContentPars("All incoming external email has been redirected to the manager in cba@mail.example"));
                    mailContentBU.Add(new MailContentPars("All incoming external email has been redirected to the manager in cba@mail.example"));
                    mailContentPars.Add(new MailContentPars("Access to network file resources have been denied, including home and personal folders."));
                    mailContentBU.Add(new MailContentPars("Access to network file resources have been denied, including home and personal folders."));
                    mailContentPars.Add(new MailContentPars("Access to web resources such as google calendar and google documents hosted at mail.example domain have also been terminated ."));
                    mailContentBU.Add(new MailContentPars("Access to web resources such as google calendar and google documents hosted at mail.example domain have also been terminated ."));
                    mailContentPars.Add(new MailContentPars("On average, each corporate account costs $ 2.53 /month in addition to the costs of licensed software it has access to."));
                    mailContentBU.Add(new MailContentPars("On average, each corporate account costs $ 2.53 /month in addition to the costs of licensed software it has access to."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("If you do not know why your account was not used, do not know why you do not have a corporate user account for 28 days or you need additional information, contact XXX at YYY."));
                    mailContentBU.Add(new MailContentPars("If you do not know why your account was not used, do not know why you do not have a corporate user account for 28 days or you need additional information, contact XXX at YYY."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    break;
                case ObjectType.Reminder:
                    //--------------------------------------------------------------------

                    mailContentPars.Clear(); //Clear current mail content.
                    mailContentBU.Clear(); //Clear current mail content.
                    // The Reminder default differs from the User one in its opening line, the
                    // 21-day count and a 3-day notice, and it has no blank line after the disable
                    // notice.
                    mailContentPars.Add(new MailContentPars("Reminder: Your account will be disabled ..."));
                    mailContentBU.Add(new MailContentPars("Reminder: Your account will be disabled ..."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("Your corporate user account XYZ has NOT been used for 21 days."));
                    mailContentBU.Add(new MailContentPars("Your corporate user account XYZ has NOT been used for 21 days."));
                    mailContentPars.Add(new MailContentPars("The account XYZ will be disabled by 3 days"));
                    mailContentBU.Add(new MailContentPars("The account XYZ will be disabled by 3 days"));
                    mailContentPars.Add(new MailContentPars("All emails related to this user account have been forwarded to abc@mail.example"));
                    mailContentBU.Add(new MailContentPars("All emails related to this user account have been forwarded to abc@mail.example"));
                    mailContentPars.Add(new MailContentPars("All incoming external email has been redirected to the manager in cba@mail.example"));
                    mailContentBU.Add(new MailContentPars("All incoming external email has been redirected to the manager in cba@mail.example"));
                    mailContentPars.Add(new MailContentPars("Access to network file resources have been denied, including home and personal folders."));
                    mailContentBU.Add(new MailContentPars("Access to network file resources have been denied, including home and personal folders."));
                    mailContentPars.Add(new MailContentPars("Access to web resources such as google calendar and google documents hosted at mail.example domain have also been terminated ."));
                    mailContentBU.Add(new MailContentPars("Access to web resources such as google calendar and google documents hosted at mail.example domain have also been terminated ."));
                    mailContentPars.Add(new MailContentPars("On average, each corporate account costs $ 2.53 /month in addition to the costs of licensed software it has access to."));
                    mailContentBU.Add(new MailContentPars("On average, each corporate account costs $ 2.53 /month in addition to the costs of licensed software it has access to."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars("If you do not know why your account was not used, do not know why you do not have a corporate user account for 21 days or you need additional information, contact XXX at YYY."));
                    mailContentBU.Add(new MailContentPars("If you do not know why your account was not used, do not know why you do not have a corporate user account for 21 days or you need additional information, contact XXX at YYY."));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));
                    mailContentPars.Add(new MailContentPars(""));
                    mailContentBU.Add(new MailContentPars(""));

                    break;

                case ObjectType.Computer:

                    break;
            }

            // The view is rebuilt as in GetSettings, with a blank row at each end. Here every row
            // gets fixed flag texts and no colours or tooltips, whatever the flags of its line.
            lvMailContent.Items.Clear();
            lvMailContent.Items.Add(new ListViewItem(""));
            foreach (MailContentPars mcp in mailContentPars)
            {
                ListViewItem li = new ListViewItem(new string[] { mcp.Content });
                //Break the line by: *iic* so lvMailContent.(v)CenterListBoxitem 
                //can be separated from rvMailContent.(v)rightListBoxitem.
                //Take the mailContent (class MailContentPars) line and split it by
                //*iic*:
                string[] cf = StringHelper.SplitString(mcp.Content, "*iic*");
                // The split is the same as in GetSettings: up to three "*iic*" parts fill columns
                // 0 to 2, and a line with more parts stays whole in column 0.
                switch (cf.Length)
                {
                    case 1:
                        li.SubItems[0].Text = cf[0];
                        break;
                    case 2:
                        li.SubItems[0].Text = cf[0];
                        li.SubItems.Add(cf[1]);
                        break;
                    case 3:
                        li.SubItems[0].Text = cf[0];
                        li.SubItems.Add(cf[1]);
                        li.SubItems.Add(cf[2]);
                        break;
                }

                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Regular line"));
                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Regular line"));
                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Macro line"));
                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Column Center"));
                li.SubItems.Add(new ListViewItem.ListViewSubItem(null, "Column Right"));
                lvMailContent.Items.Add(li);
            }
            lvMailContent.Items.Add(new ListViewItem("")); //Blank line at the end.
        }
        /// <summary>
        /// Shows the lookup panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkSubOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the lookup panel and puts it at the back of its parent's z-order, behind
            // sibling controls that overlap it.
            pnlLKP.Visible = true;
            pnlLKP.SendToBack();
        }
        /// <summary>
        /// Config changes made in the form available through the other tab 
        /// pages are synchronized into the Details textbox which is readonly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkContentOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only refreshes the diff, so changes made on other tabs show up in the read-only
            // details box.
            CheckChanges();
        }

        /// <summary>
        /// Font design of body etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGlobal_Click(object sender, EventArgs e)
        {
            // Only User mail content can be designed here. For the four listed actions, a
            // read-only message is shown and nothing is saved.
            if (!(objType == ObjectType.User))
            {
                return;
            }
            switch (ADAction)
            {
                case ADAction.Forward:
                case ADAction.AccountExpirationSetup:
                case ADAction.MailForward:
                case ADAction.AccountDisable:
                    MessageBox.Show("This action is static and cannot be modified", "Read-only", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default:
                    // Only tab index 4 is handled. On any other tab the button does nothing.
                    switch (tabControlADMails.SelectedIndex)
                    {
                        case 4:
                            // The preview file name is built from the language box text, for
                            // example "DA" gives "en_da_bellaria.html".
                            if (cmbLanguages.SelectedItem == null)
                            {
                                MessageBox.Show("Missing selection!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                            string nm = "en_" + tbDefLanguage.Text.ToLower() + "_bellaria.html";
                            // The content is loaded by the combo's index but saved under the
                            // language box text and the selected culture's string, so both
                            // controls must refer to the same language. The preview then opens the
                            // file name built above.
                            MailContentMgmt aa = new MailContentMgmt();
                            aa.Load(ADAction, cmbLanguages.SelectedIndex);
                            aa.Save(ADAction, tbDefLanguage.Text, cmbLanguages.SelectedItem.ToString());
                            ShowDefaultPreView(nm);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Wired to label8's Paint event in InitializeComponent; painting is left to the default.
        /// </summary>
        private void label8_Paint(object sender, PaintEventArgs e)
        {

        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void groupBox2_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Invoked each time the tabpage is painted. The tag marks the tab
        /// as initialized.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tpMailContent_Paint(object sender, PaintEventArgs e)
        {
            // The setup runs only while Tag is null, and every path through it sets Tag to
            // "loaded", so later repaints skip it.
            if (tpMailContent.Tag == null && !(tpMailContent.Tag == "loaded"))
            {
                if (objType == ObjectType.User)
                {
                    // A domain whose name differs from the forest name, or a forest with a
                    // directional trust, only marks the tab as loaded and leaves it enabled.
                    if (!ADFactory.DomainInfo.Name.Equals(ADFactory.ForestInfo.Name))
                    {
                        tpMailContent.Tag = "loaded";
                        return;
                    }
                    if (ADFactory.ForestInfo.DirectionalTrust)
                    {
                        tpMailContent.Tag = "loaded";
                        return;
                    }
                    // An undefined APL type calls TemporaryFcn, shows the warning in lblMacRes and
                    // disables the whole mail content tab.
                    if (ADFactory.ForestInfo.APltype == ADAccountTracker.ApltType.Undefined)
                    {
                        TemporaryFcn();
                        // This colour is fully opaque dark red (alpha 255, red 200).
                        Color c = Color.FromArgb(255, 200, 0, 0);
                        lblMacRes.ForeColor = c;
                        lblMacRes.Text = "APL type is undefined. Macro evaluation for CI-tokens disabled!";
                        tpMailContent.Enabled = false;
                    }
                }
                tpMailContent.Tag = "loaded";
            }
        }
        /// <summary>
        /// Show defaults.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLKP_Paint(object sender, PaintEventArgs e)
        {
            // This runs on every repaint of the panel. The restore button is shown and the
            // container path box is reset from settings each time, replacing any text typed into
            // it.
            btnRestoreAll.Visible = true;
            if (objType == ObjectType.User)
            {
                // Within User, the DisableComputer action takes the Exchange default container
                // instead of the one stored in the mail settings.
                if (ADAction == ADAction.DisableComputer)
                {
                    tbDefContainerPath.Text = CIMgmtExchange1.DefaultContainer;
                }
                else
                {
                    tbDefContainerPath.Text = MailContentSettings1.DefContainerPath;
                }
            }
        }

        /// <summary>
        /// Painting of this group box is left to the default.
        /// </summary>
        private void groupBox4_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Invoked each time the header label is painted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            //Initialize the language selection list.
            if (!ADAction.Equals(ADAction.DisableComputer) && cmbLanguages.Items.Count == 0)
            {
                // All specific cultures are loaded only once, while the combo is still empty, and
                // never for DisableComputer. Clearing the already empty list has no effect.
                cmbLanguages.Items.Clear();
                cmbLanguages.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures));
            }
        }
        #endregion
        /// <summary>
        /// Load an image from a local hard-disk which is then converted to
        /// base64 coded format. This format is used to prepend the image in each mail
        /// sent by the component.
        /// </summary>
        /// <param name="sender">The textbox.</param>
        /// <param name="e"></param>
        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            // A cancelled dialog leaves the image box unchanged.
            DialogResult result = openFileDialog.ShowDialog();
            if (result != DialogResult.OK) return;
            String dataString = BELLARIAExportLib.B64Helper.LoadImage(openFileDialog.FileName, true);
            // The string returned by LoadImage replaces the box text. It is the encoded image, not
            // the file path.
            tbCIImageActualLoc.Text = dataString;
        }
    }
}
