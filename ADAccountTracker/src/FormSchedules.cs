/*
 * A Windows Forms dialog that lists schedules in a read-only grid and lets administrators add or
 * modify them through FormAlertDetails. Each change is first applied to the in-memory list
 * _lBusiness, which is passed to schedule_logic.create_schedule_file and then recorded with an
 * audit entry. The same values are written into an XML "Schedules" element of either the live
 * document (_xmlData) or the test one (_xmlDataTest); FormStartup.SESSION_MODEL.TestMode picks
 * which. The matching table is then stored through _dataAccess, and the list and grid are reloaded
 * from the store. The grid row index doubles as the index into _lBusiness, so grid rows must stay
 * in list order.
 */
using ADAccountTracker;
using ADAccountTracker.DataAccessLayer;
using BELLARIADesktopControlsLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ADAccountTracker.Business.ObjectHelpers;

namespace ADAccountTracker
{
    public partial class FormSchedules : BELLARIADesktopControlsLib.FormBase
    {
        /// <summary>
        /// Designer components are released only on an explicit Dispose call, not on the finalizer
        /// path.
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
        /// Layout is suspended while every control is configured and resumed once at the end, so
        /// the form lays out in a single pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.pnlTop = new Panel();
            this.lblTitle = new Label();
            this.dgvAlerts = new DataGridView();
            this.pnlBottom = new Panel();
            this.btnClose = new BELLARIADesktopControlsLib.ButtonExt();
            this.toolTip = new ToolTip(this.components);
            this.pnlTop.SuspendLayout();
            ((ISupportInitialize)this.dgvAlerts).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlTop.BackgroundImageLayout = ImageLayout.None;
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(952, 89);
            this.pnlTop.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitle.Location = new Point(3, 17);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(946, 59);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Schedules";
            this.lblTitle.Paint += new PaintEventHandler(this.lblTitle_Paint);
            // 
            // dgvAlerts
            // 
            this.dgvAlerts.AllowUserToAddRows = false;
            this.dgvAlerts.AllowUserToDeleteRows = false;
            this.dgvAlerts.AllowUserToResizeColumns = false;
            this.dgvAlerts.AllowUserToResizeRows = false;
            this.dgvAlerts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAlerts.Dock = DockStyle.Fill;
            this.dgvAlerts.Location = new Point(0, 89);
            this.dgvAlerts.MultiSelect = false;
            this.dgvAlerts.Name = "dgvAlerts";
            this.dgvAlerts.ReadOnly = true;
            this.dgvAlerts.RowHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dgvAlerts.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAlerts.ScrollBars = ScrollBars.Vertical;
            this.dgvAlerts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAlerts.Size = new Size(952, 386);
            this.dgvAlerts.TabIndex = 1;
            this.dgvAlerts.CellContentClick += new DataGridViewCellEventHandler(this.dgvAlerts_CellContentClick);
            this.dgvAlerts.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvAlerts_CellDoubleClick);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlBottom.BackgroundImageLayout = ImageLayout.None;
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = DockStyle.Bottom;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgvAlerts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.pnlBottom.Location = new Point(0, 475);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(952, 80);
            this.pnlBottom.TabIndex = 13;
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImageLayout = ImageLayout.None;
            this.btnClose.Cursor = Cursors.Arrow;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.ForeColorSet = false;
            this.btnClose.Location = new Point(808, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Location2 = new Point(0, 0);
            this.btnClose.Size2 = btnClose.Size;
            this.btnClose.ImageNormal = global::ADAccountTracker.Properties.Resources.btnSmMedRed;
            this.btnClose.ImageHover = global::ADAccountTracker.Properties.Resources.btnSmMedRed_H;
            this.btnClose.ImagePressed = global::ADAccountTracker.Properties.Resources.btnSmMedRed_D;
            this.btnClose.ImageSelected = global::ADAccountTracker.Properties.Resources.btnSmMedRed_D;
            this.btnClose.ImageDisabled = global::ADAccountTracker.Properties.Resources.btnSmMedRed_DN;
            this.btnClose.Size = new Size(128, 64);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.TextAlignSet = ContentAlignment.TopCenter;
            this.btnClose.TextAlign = ContentAlignment.TopCenter;
            // 
            // FormSchedules
            // 
            this.AutoScaleBaseSize = new Size(6, 16);
            this.BackColor = Color.White;
            this.ClientSize = new Size(952, 555);
            this.Controls.Add(this.dgvAlerts);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.MinimumSize = new Size(960, 384);
            this.Name = "FormSchedules";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Title = "Schedules";
            this.Load += new EventHandler(this.FormSchedules_Load);
            this.AddScheduleControls();
            this.pnlTop.ResumeLayout(false);
            ((ISupportInitialize)this.dgvAlerts).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Styling here runs after InitializeComponent, so these defaults override the designer
        /// values set there.
        /// </summary>
        public FormSchedules()
        {
            InitializeComponent();

            IVisible[] _elets = {
                this.pnlTop,
                this.lblTitle,
                this.dgvAlerts,
                this.pnlBottom
            };
            // Hands the four controls to the inherited _pControlsVisibleTrans field.
            _pControlsVisibleTrans = _elets;

            ForeColor = DefaultForeColor;
            BackColor = DefaultBackColor;
            Font = DefaultFont;

            pnlTop.ForeColor = DefaultForeColor;
            pnlTop.BackColor = DefaultBackColor;
            pnlTop.Font = DefaultFont;

            lblTitle.Font = AppStyles.FormLabelMediumBoldFont;

            // Without this, the grid draws its headers with the system theme and ignores the
            // header cell style built in InitializeComponent.
            dgvAlerts.EnableHeadersVisualStyles = false;
            dgvAlerts.Font = DefaultFont;
            
            // The cell font is set after the grid font so both use DefaultFont.
            dgvAlerts.DefaultCellStyle.Font = dgvAlerts.Font;
            dgvAlerts.DefaultCellStyle.ForeColor = DefaultForeColor;
            dgvAlerts.DefaultCellStyle.BackColor = DefaultBackColor;
            dgvAlerts.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dgvAlerts.DefaultCellStyle.SelectionBackColor = AppStyles.SelectedBackColor;
            dgvAlerts.RowHeadersVisible = false;
            dgvAlerts.AllowDrop = false;

            // hide edit button for normal users
            this.dgvAlerts.Columns[3].Visible = (FormStartup.SESSION_MODEL.LoggedInUser.IsAdmin);
        }

        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            // Repaints the inherited gradient behind the title on every Paint event.
            DrawGradient((System.Windows.Forms.Control)sender, e);
        }

        private void dgvAlerts_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so header clicks are ignored.
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 0)
                {
                    dgvAlerts.Rows[e.RowIndex].Selected = true;
                }

                if (e.ColumnIndex == 3)
                {
                    EditAlertDetails(e.RowIndex);
                }
            }
        }

        /// <summary>
        /// The index is a grid row index used directly on _lBusiness. Cancelling the dialog leaves
        /// everything unchanged. OK updates the list item, regenerates the schedule file, audits
        /// the change and rewrites the stored element. It then reloads both the list and the grid.
        /// </summary>
        private void EditAlertDetails(int index)
        {
            var f = new FormAlertDetails("Modify Schedule", (Alert)_lBusiness.Item(index), _dataAccess);
            f.ShowDialog(this);
            if (f.DialogResult == DialogResult.OK)
            {
                // Read before Copy replaces the item's fields, because the XML element is still
                // stored under this name.
                string oldName = _lBusiness.Item(index).Name;
                _lBusiness.Item(index).Copy(f._bBusiness);
                // Every saved edit is flagged to send now, whatever the dialog held.
                _lBusiness.Item(index).SendNow = true;

                // The lookup below uses the name before the edit, which the stored element still has.

                schedule_logic.create_schedule_file(_lBusiness);
                // Parameters is every schedule field joined with "; " and ends with "username -
                // full name" of the current user.
                _dataAccess.ArchiveAudit(new Audit()
                {
                    Action = "EditAlert",
                    Parameters = _lBusiness.Item(index).Name + "; "
                        + _lBusiness.Item(index).Email + "; "
                        + _lBusiness.Item(index).DaysMin.ToString() + "; "
                        + _lBusiness.Item(index).DaysMax.ToString() + "; "
                        + _lBusiness.Item(index).Frequency + "; "
                        + _lBusiness.Item(index).Occurs + "; "
                        + _lBusiness.Item(index).Hour.ToString() + "; "
                        + _lBusiness.Item(index).Minute.ToString() + "; "
                        + _lBusiness.Item(index).SendNow + "; "
                        + _lBusiness.Item(index).Recipients + "; "
                        + _lBusiness.Item(index).EmailMessage + "; "
                        + _lBusiness.Item(index).Query + "; "
                        + _lBusiness.Item(index).OU + "; "
                        + _lBusiness.Item(index).UserStatus + "; "
                        + _lBusiness.Item(index).ExcludeUsers + "; "
                        + FormStartup.SESSION_MODEL.LoggedInUser.Username + " - " + FormStartup.SESSION_MODEL.LoggedInUser.FullName
                });
                XElement scheduleElement = null;
                // Single throws if no element, or more than one, has the old name; the edit then
                // stops before anything is written to the XML store.
                if (!FormStartup.SESSION_MODEL.TestMode)
                {
                    scheduleElement = (from al in _xmlData.Elements("Schedules")
                                       where al.Attribute("name").Value == oldName
                                       select al).Single();
                }
                else
                {
                    scheduleElement = (from al in _xmlDataTest.Elements("Schedules")
                                       where al.Attribute("name").Value == oldName
                                       select al).Single();
                }

                // These values are read from the dialog's controls, not from the updated list
                // item.
                var scheduleValues = new ELet
                {
                    DisplayName = f.txtName.Text,
                    TestMode = FormStartup.SESSION_MODEL.TestMode
                };

                scheduleValues.SetValue("name", f.txtName.Text.FullTrim());
                scheduleValues.SetValue("email", f.txtEmail.Text.FullTrim());
                // An empty or blank field stores 0 and " 30 " stores 30. Text that is not a number
                // makes Convert.ToInt32 throw a FormatException.
                scheduleValues.SetValue("daysmin", Convert.ToInt32(f.txtDaysMin.Text.FullTrim() == "" ? "0" : f.txtDaysMin.Text.FullTrim()));
                // The untrimmed text is tested. "" stores null, but "  " reaches the else branch,
                // trims to empty and stores 0.
                if (f.txtDaysMax.Text == "")
                {
                    scheduleValues.SetValue("daysmax", null);
                }
                else
                {
                    scheduleValues.SetValue("daysmax", Convert.ToInt32(f.txtDaysMax.Text.FullTrim() == "" ? "0" : f.txtDaysMax.Text.FullTrim()));
                }
                // Daily=1, Weekly=2, Monthly=3, Quarterly=4, SemiAnnually=5; any other state,
                // including no button checked, stores 6.
                if (f.rbDaily.Checked)
                    scheduleValues.SetValue("frequency", 1);
                else if (f.rbWeekly.Checked)
                    scheduleValues.SetValue("frequency", 2);
                else if (f.rbMonthly.Checked)
                    scheduleValues.SetValue("frequency", 3);
                else if (f.rbQuarterly.Checked)
                    scheduleValues.SetValue("frequency", 4);
                else if (f.rbSemiAnnually.Checked)
                    scheduleValues.SetValue("frequency", 5);
                else
                    scheduleValues.SetValue("frequency", 6);
                scheduleValues.SetValue("occurs", f.nmFrequency.Value);
                scheduleValues.SetValue("hour", f.nmTimeHours.Value);
                scheduleValues.SetValue("minute", f.nmTimeMins.Value);
                scheduleValues.SetValue("sendnow", true);
                scheduleValues.SetValue("recipients", f.lblAddRemoveRecipients.Text);
                scheduleValues.SetValue("message", f.txtEmailMessage.Text);
                // The dialog's query and userStatus values are stored as sbyte numbers.
                scheduleValues.SetValue("query", (sbyte)f.query);
                scheduleValues.SetValue("OU", f.txtOrganizationUnit.Text);
                scheduleValues.SetValue("userstatus", (sbyte)f.userStatus);
                scheduleValues.SetValue("excludeusers", f.txtCommaSeparatedSamAccountNames.Text);
                scheduleValues.SetValue("testmode", FormStartup.SESSION_MODEL.TestMode);


                // Writes the collected values into the element that was found by its old name.
                ApplyValues(scheduleElement, scheduleValues);
                // Stores the table using the item's name as it stands after the edit.
                if (!FormStartup.SESSION_MODEL.TestMode)
                    _dataAccess.UpdateXmlTable("Schedules", "name", (string)_lBusiness.Item(index).Name);
                else
                    _dataAccess.UpdateXmlTable_Test("Schedules", "name", (string)_lBusiness.Item(index).Name);
                // Replaces the in-memory list with a fresh read from the store, so the grid
                // reflects what was saved.
                _lBusiness = _dataAccess.FillXmlList_Schedules(FormStartup.SESSION_MODEL.TestMode);
                LoadAlerts();
            }
            // The dialog is disposed whether it was confirmed or cancelled.
            f.Dispose();
        }

        /// <summary>
        /// Header height resizing is turned off only once the form loads.
        /// </summary>
        private void FormSchedules_Load(object sender, EventArgs e)
        {
            dgvAlerts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            LoadAlerts();
            toolTip.SetToolTip(btnClose, "Close");
        }
        private void dgvAlerts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click editing is limited to administrators, matching the edit column that is
            // hidden for other users.
            if (e.RowIndex >= 0 && FormStartup.SESSION_MODEL.LoggedInUser.IsAdmin)
                EditAlertDetails(e.RowIndex);
        }

        private void btnNewSchedule_Click(object sender, EventArgs e)
        {
            // _Alert is passed to every dialog in the loop, so a retry after a duplicate name
            // starts from the values already copied into it.
            var _Alert = new Alert();
            var f = new FormAlertDetails("Add Schedule", _Alert, _dataAccess);
            // Taken from the fresh dialog before it is first shown, and reused to refill the
            // days-min box on a retry.
            var DaysMinAsString = f.txtDaysMin.Text;

            // The loop repeats only through the continue after a duplicate name; every other path
            // ends in a break.
            while (true)
            {
                f.ShowDialog(this);

                if (f.DialogResult == DialogResult.OK)
                {
                    f.Dispose();

                    _Alert.Copy(f._bBusiness);
                    _Alert.Name = f.txtName.Text.FullTrim();
                    // Exact, case-sensitive comparison of the trimmed name; "Weekly" and "weekly"
                    // count as different schedules.
                    var exists = _lBusiness.FirstOrDefault(a => a.Name == _Alert.Name);
                    if (exists != null)
                    {
                        MessageBox.Show("Schedule Name already exists.", "ADAccountTracker", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Carries the listed fields over from the previous dialog and leaves the
                        // rest to the dialog's own setup from _Alert.
                        f = new FormAlertDetails("Add Schedule", _Alert, _dataAccess)
                        {
                            txtName = { Text = _Alert.Name },
                            txtEmail = { Text = f.txtEmail.Text.FullTrim() },
                            txtDaysMin = { Text = DaysMinAsString },
                            txtDaysMax = { Text = f.txtDaysMax.Text.FullTrim() },
                            nmFrequency = { Value = f.nmFrequency.Value },
                            nmTimeHours = { Value = f.nmTimeHours.Value },
                            nmTimeMins = { Value = f.nmTimeMins.Value },
                            rbDaily = { Checked = f.rbDaily.Checked },
                            rbWeekly = { Checked = f.rbWeekly.Checked },
                            rbMonthly = { Checked = f.rbMonthly.Checked },
                            query = f.query,
                            txtOrganizationUnit = { Text = f.txtOrganizationUnit.Text }
                        };
                        continue;
                    }

                    XElement schedulesElement = null;

                    // Added to the list before create_schedule_file so the generated file includes
                    // the new schedule.
                    _lBusiness.Add(_Alert);
                    // A new schedule is a new element of the store.
                    if (!FormStartup.SESSION_MODEL.TestMode)
                        _xmlData.Add(schedulesElement = new XElement("Schedules"));
                    else
                        _xmlDataTest.Add(schedulesElement = new XElement("Schedules"));

                    schedule_logic.create_schedule_file(_lBusiness);
                    // Same field order and separator as the EditAlert audit entry, under the
                    // action "AddNewAlert".
                    _dataAccess.ArchiveAudit(new Audit()
                    {
                        Action = "AddNewAlert",
                        Parameters = _Alert.Name + "; "
                            + _Alert.Email + "; "
                            + _Alert.DaysMin.ToString() + "; "
                            + _Alert.DaysMax.ToString() + "; "
                            + _Alert.Frequency + "; "
                            + _Alert.Occurs + "; "
                            + _Alert.Hour.ToString() + "; "
                            + _Alert.Minute.ToString() + "; "
                            + _Alert.SendNow + "; "
                            + _Alert.Recipients + "; "
                            + _Alert.EmailMessage + "; "
                            + _Alert.Query + "; "
                            + _Alert.OU + "; "
                            + _Alert.UserStatus + "; "
                            + _Alert.ExcludeUsers + "; "
                            + FormStartup.SESSION_MODEL.LoggedInUser.Username + " - " + FormStartup.SESSION_MODEL.LoggedInUser.FullName
                    });
                    var newScheduleValues = new ELet
                    {
                        DisplayName = f.txtName.Text,
                        TestMode = FormStartup.SESSION_MODEL.TestMode
                    };

                    newScheduleValues.SetValue("name", f.txtName.Text.FullTrim());
                    newScheduleValues.SetValue("email", f.txtEmail.Text.FullTrim());
                    // Same conversions as in EditAlertDetails: blank days-min becomes 0, ""
                    // days-max becomes null and non-numeric text throws.
                    newScheduleValues.SetValue("daysmin", Convert.ToInt32(f.txtDaysMin.Text.FullTrim() == "" ? "0" : f.txtDaysMin.Text.FullTrim()));
                    if (f.txtDaysMax.Text == "")
                    {
                        newScheduleValues.SetValue("daysmax", null);
                    }
                    else
                    {
                        newScheduleValues.SetValue("daysmax", Convert.ToInt32(f.txtDaysMax.Text.FullTrim() == "" ? "0" : f.txtDaysMax.Text.FullTrim()));
                    }
                    // Same frequency codes as for edits, 1 to 6.
                    if (f.rbDaily.Checked)
                        newScheduleValues.SetValue("frequency", 1);
                    else if (f.rbWeekly.Checked)
                        newScheduleValues.SetValue("frequency", 2);
                    else if (f.rbMonthly.Checked)
                        newScheduleValues.SetValue("frequency", 3);
                    else if (f.rbQuarterly.Checked)
                        newScheduleValues.SetValue("frequency", 4);
                    else if (f.rbSemiAnnually.Checked)
                        newScheduleValues.SetValue("frequency", 5);
                    else
                        newScheduleValues.SetValue("frequency", 6);
                    newScheduleValues.SetValue("occurs", f.nmFrequency.Value);
                    newScheduleValues.SetValue("hour", f.nmTimeHours.Value);
                    newScheduleValues.SetValue("minute", f.nmTimeMins.Value);
                    newScheduleValues.SetValue("sendnow", true);
                    newScheduleValues.SetValue("recipients", f.lblAddRemoveRecipients.Text);
                    newScheduleValues.SetValue("message", f.txtEmailMessage.Text);
                    newScheduleValues.SetValue("query", (sbyte)f.query);
                    newScheduleValues.SetValue("OU", f.txtOrganizationUnit.Text);
                    newScheduleValues.SetValue("userstatus", (sbyte)f.userStatus);
                    newScheduleValues.SetValue("excludeusers", f.txtCommaSeparatedSamAccountNames.Text);
                    newScheduleValues.SetValue("testmode", FormStartup.SESSION_MODEL.TestMode);


                    ApplyValues(schedulesElement, newScheduleValues);
                    // A new element is saved as a whole table, while an edit updates by name.
                    if (!FormStartup.SESSION_MODEL.TestMode)
                        _dataAccess.SaveXmlTable("Schedules");
                    else
                        _dataAccess.SaveXmlTable_Test("Schedules");
                    _lBusiness = _dataAccess.FillXmlList_Schedules(FormStartup.SESSION_MODEL.TestMode);
                    LoadAlerts();
                }
                else
                {
                    f.Dispose();
                    break;
                }

                // Reached only after a successful add, which ends the loop.
                break;
            }
        }
        /// <summary>
        /// Returns the "DateModified" child of an XElement, or null when the argument is not an
        /// XElement or has no such child.
        /// </summary>
        private static XElement GetDateModified(object elemt)
        {
            if (elemt is XElement xelement)            
                return xelement.Element("DateModified");
            else
                return null;
        }
    }
}
