using System;
using System.Collections.Generic;
using System.Linq;
using GeneralLib;
using CommonLibrary;
using GeneralLib.DesktopControls;
using IADAccountTracker;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace ADAccountTracker
{
    public partial class UCMainManagement : UserControl
    {
        public string _scope;

        DisplaySettings _displaySettings = null;
        private AvailableFilters _selectfeature = AvailableFilters.All;
        private ObjectType _selectobj = ObjectType.DefaultUser;

        private int mgmtIndex = 0;
        private string reportHeader;
        public string objDn;
        private Dictionary<string, object> objData;
        private object reportArg;
        private bool refreshClicked;
        private bool stopped;

        /// <summary>The rows of the chosen report, shown by dgvReport.</summary>
        private DataTable resultTable = new DataTable();
        private FormProgress progressForm;
        private int startReport = -1;

        /// <summary>One report of the list on the left: its name, what it runs and with which argument.</summary>
        public class Report
        {
            public string Name;
            public ObjectType Obj;
            public AvailableFilters Feature;
            public object Arg;
        }

        /// <summary>The reports, in the order of radioButton1-12: nine on users, three on computers.</summary>
        public static readonly Report[] Reports =
        {
            new Report { Name = "Inactive Users", Obj = ObjectType.User, Feature = AvailableFilters.Inactive_Account, Arg = 30 },
            new Report { Name = "Disabled Users", Obj = ObjectType.User, Feature = AvailableFilters.Disabled_Account },
            new Report { Name = "Locked Users", Obj = ObjectType.User, Feature = AvailableFilters.LockedOut },
            new Report { Name = "Never Logged On Users", Obj = ObjectType.User, Feature = AvailableFilters.Inactivity_AccountDate_Range, Arg = new object[] { DateTime.FromFileTime(0), DateTime.FromFileTime(0).AddDays(1) } },
            new Report { Name = "Password Expired Users", Obj = ObjectType.User, Feature = AvailableFilters.AccidentalObjectDeletion, Arg = false },
            new Report { Name = "Password About To Expire", Obj = ObjectType.User, Feature = AvailableFilters.AccidentalObjectDeletion2, Arg = 30 },
            new Report { Name = "Account Expired Users", Obj = ObjectType.User, Feature = AvailableFilters.Users_WithExpiryDate, Arg = false },
            new Report { Name = "Account About To Expire", Obj = ObjectType.User, Feature = AvailableFilters.Users_WithExpiryDate, Arg = new object[] { false, DateTime.Now.AddDays(30) } },
            new Report { Name = "Deleted Users", Obj = ObjectType.User, Feature = AvailableFilters.Deleted_Accounts },
            new Report { Name = "Inactive Computers", Obj = ObjectType.Computer, Feature = AvailableFilters.Inactive_Account, Arg = 30 },
            new Report { Name = "Disabled Computers", Obj = ObjectType.Computer, Feature = AvailableFilters.Disabled_Account },
            new Report { Name = "Deleted Computers", Obj = ObjectType.Computer, Feature = AvailableFilters.Deleted_Accounts },
        };

        public UCMainManagement()
        {
            InitializeComponent();
            dgvReport.DataSource = resultTable;
        }

        /// <summary>The screen with the report of that name chosen; it runs once the screen is shown.</summary>
        public UCMainManagement(string reportName) : this()
        {
            startReport = Array.FindIndex(Reports, r => r.Name == reportName);
        }

        private void InitializeUC()
        {
            lblUserTitle.Text = "";
        }

        /// <summary>
        /// Choosing a report runs it. The inactive-logon reports first ask for their options,
        /// and run on the domain controllers chosen there.
        /// </summary>
        private void rbReport_CheckedChanged(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            if (!button.Checked || reportHeader != null && (int)button.Tag == mgmtIndex)
                return;

            Report report = Reports[(int)button.Tag];
            object arg = report.Arg;
            if (report.Feature == AvailableFilters.Inactive_Account)
            {
                using (var options = new FormAdvancedLogon(report.Feature, report.Obj))
                {
                    if (options.ShowDialog(this) != DialogResult.OK)
                    {
                        // Cancel keeps the report chosen before.
                        foreach (Control c in tlpLeft.Controls)
                            if (c is RadioButton)
                                ((RadioButton)c).Checked = reportHeader != null && (int)c.Tag == mgmtIndex;
                        return;
                    }
                    arg = options.ReportArg ?? arg;
                }
            }
            mgmtIndex = (int)button.Tag;
            _selectobj = report.Obj;
            _selectfeature = report.Feature;
            reportArg = arg;
            reportHeader = report.Name;
            SelectedObjFeatureError.Obj = _selectobj;
            SelectedObjFeatureError.Feature = _selectfeature;
            ReportDoubleClick(_selectobj, _selectfeature);
            PopulateSearchField();
        }

        private void tvScope_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void UCMainManagement_Load(object sender, EventArgs e)
        {

            InitializeUC();

            _displaySettings = new DisplaySettings();
            _scope = CurrentSettings.currentScopeMgmt == null ? null : CurrentSettings.currentScopeMgmt.Scope;

            if (_displaySettings != null)
            {
                this.SuspendLayout();

                bnRightActions.Visible = _displaySettings.isRightClickActions;

                this.ResumeLayout();
            }

            // A screen opened for one report runs it at once.
            if (startReport >= 0 && !DesignMode)
            {
                foreach (Control c in tlpLeft.Controls)
                {
                    if (c is RadioButton && (int)c.Tag == startReport)
                        ((RadioButton)c).Checked = true;
                }
            }
        }

        private void splitContainer1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void splitContainer2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btnGeneratereport_Click(object sender, EventArgs e)
        {

        }

        private void bnRightActions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is ADAction)
                DoAction((ADAction)e.ClickedItem.Tag);
            else if (e.ClickedItem == tsmiRightAttr)
                tsmiRightAttr_Click(sender, e);
        }

        private void tsmActionItem_Click(object sender, EventArgs e)
        {
            DoAction((ADAction)((ToolStripItem)sender).Tag);
        }

        /// <summary>
        /// Offers the actions of the report's object type, for the selected row, in the action
        /// strip and in the right-click menu.
        /// </summary>
        public void LoadReportActions()
        {
            var actions = _selectobj == ObjectType.Computer
                ? new[] { ADAction.DisableComputer, ADAction.DeleteComputer }
                : new[] { ADAction.DisableUser, ADAction.DeleteUser };
            while (bnFeatures.Items.Count > 1)
                bnFeatures.Items.RemoveAt(1);
            actionsToolStripMenuItem.DropDownItems.Clear();
            bool rowSelected = dgvReport.SelectedRows.Count > 0;
            foreach (ADAction action in actions)
            {
                string text = action.ToString().StartsWith("Disable") ? "Disable" : "Delete";
                foreach (ToolStripItemCollection items in new[] { bnFeatures.Items, actionsToolStripMenuItem.DropDownItems })
                {
                    var item = new ToolStripMenuItem(text) { Tag = action, Enabled = rowSelected };
                    item.Click += new EventHandler(tsmActionItem_Click);
                    items.Add(item);
                }
            }
        }

        private void dgvReport_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on the header row (index -1) only refreshes the actions and must not index
            // into Rows.
            if (e.RowIndex < 0)
            {
                LoadReportActions();
                return;
            }

            // Detect if any row was selected then load Actions
            dgvReport.ClearSelection();

            dgvReport.Rows[e.RowIndex].Selected = true;
            LoadReportActions();

            // Show the right action menu
            if (_displaySettings.isRightClickActions)
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                    ShowActionsMenu();

        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            ReportDoubleClick(_selectobj, _selectfeature);
        }

        private void btnSearchClear_Click(object sender, EventArgs e)
        {
            tbSearch.Text = "";
            ApplySearch();
        }

        /// <summary>
        /// Shows only the rows whose chosen column ("[ALL]": any column) matches the search text
        /// with the chosen operator; an empty search text shows every row.
        /// </summary>
        private void ApplySearch()
        {
            string text = tbSearch.Text.Replace("'", "''");
            string like = System.Text.RegularExpressions.Regex.Replace(text, @"[\[\]*%]", "[$0]");
            var columns = tsbddSearchCols.Text == "[ALL]" ? resultTable.Columns.Cast<DataColumn>() : resultTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == tsbddSearchCols.Text);
            Func<DataColumn, string> match = c =>
            {
                string col = "[" + c.ColumnName.Replace("]", "\\]") + "]";
                switch (tsbddSearchFilters.Text)
                {
                    case "starts with": return col + " LIKE '" + like + "*'";
                    case "ends with": return col + " LIKE '*" + like + "'";
                    case "does not contain": return col + " NOT LIKE '*" + like + "*'";
                    case "is": return col + " = '" + text + "'";
                    case "is not": return col + " <> '" + text + "'";
                    default: return col + " LIKE '*" + like + "*'";
                }
            };
            bool negative = tsbddSearchFilters.Text == "does not contain" || tsbddSearchFilters.Text == "is not";
            resultTable.DefaultView.RowFilter = text == "" ? "" : string.Join(negative ? " AND " : " OR ", columns.Select(match).DefaultIfEmpty("FALSE"));
        }

        private void PopulateGridNew()
        {
            lblResult.Text = "Resulted " + dgvReport.Rows.Count.ToString() + " record(s)";
        }

        private void SetProgressText(string progressText)
        {
            // With no result table there is no Progress column to write to, so progress updates
            // are dropped.
            if (resultTable != null)
            {
                if (progressText == null)
                    progressText = "";

                // Called from the background worker, so the grid must be touched on the UI thread;
                // the re-entrant call passes the null-normalised text.
                if (this.InvokeRequired)
                {
                    // Execute the same method, but this time on the GUI thread
                    this.Invoke((MethodInvoker)delegate()
                    {
                        SetProgressText(progressText);
                    });
                }

                else
                {
                    try
                    {
                        (resultTable.Columns["Progress"]).ReadOnly = false;
                        // Only the first grid row (index 0) receives the progress text; with no
                        // rows this indexer throws, and the catch below turns that into a debug
                        // message.
                        dgvReport[resultTable.Columns["Progress"].Ordinal, 0].Value = progressText;
                        (resultTable.Columns["Progress"]).ReadOnly = true;
                    }
                    catch(Exception e)
                    {
                        Debug.Print("Data adding error is " + e.Message);
                    }

                }
            }
        }

        public string SetResuleText {
            set {
                if (this.InvokeRequired)
                {
                    // Execute the same setter, but this time on the GUI thread
                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.lblResult.Text = value;
                    });
                }
                else
                {
                    this.lblResult.Text = value;
                }
            } 
        }

        /// <summary>
        /// A null value list is ignored; otherwise the row is marshalled to the UI thread before it
        /// touches the table.
        /// </summary>
        private void SetRecord(List<string> vals, int resultCount)
        {
            if (vals != null)
            {
                if (this.InvokeRequired)
                {
                    // Execute the same method, but this time on the GUI thread
                    this.Invoke((MethodInvoker)delegate()
                    {
                        SetRecord(vals, resultCount);
                    });
                }

                else
                {
                    // Once stopped is set, rows still arriving from the worker are discarded
                    // instead of added.
                    if (!stopped)
                    {
                        // Rows whose value count differs from the table's column count are
                        // silently skipped, so the worker's values must match the header built by
                        // PopulateTableHeader, in the same order.
                        if (vals.Count == resultTable.Columns.Count)
                        {
                            resultTable.Rows.Add(vals.ToArray());
                            // The label shows the count passed in by the caller, not the number of
                            // rows actually in the table.
                            lblResult.Text = "Page loaded with " + resultCount.ToString() + " record(s)";
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is selected, when a selected row
        /// lacks the needed DN, or for an action not listed here.
        /// </summary>
        private List<string> SelectedGridRows(ADAction adAction)
        {
            List<string> returnRow = new List<string>();

            foreach (DataGridViewRow row in dgvReport.Rows)
            {
                if (row.Selected)
                {
                    switch (adAction)
                    {
                        case ADAction.ResetPassword:
                        case ADAction.EditObject:
                        case ADAction.DeleteObject:
                        case ADAction.AccountCtl:

                            // One selected row with no DN aborts the whole selection, so a bulk
                            // action never runs on a partial list.
                            if (row.Cells["dn"].Value == null)
                                return null;

                            string rowdn = row.Cells["dn"].Value.ToString();
                            returnRow.Add(rowdn);
                            break;

                        case ADAction.DeleteComputer:

                            // Computer deletion reads the "Computer DN" column instead of "dn", so
                            // the grid must carry that column for this action.
                            if (row.Cells["Computer DN"].Value == null)
                                return null;

                            string rowdn1 = row.Cells["Computer DN"].Value.ToString();
                            returnRow.Add(rowdn1);
                            break;

                        // Summary rows contribute nothing, so a Summary request always ends with a
                        // null result.
                        case ADAction.Summary:
                            break;

                        default:
                            return null;
                    }

                }
            }

            // Callers test only for null, so an empty selection is reported the same way as a
            // failure.
            if (returnRow.Count == 0)
                return null;
            else
                return returnRow;
        }

        private void ShowActionsMenu()
        {
            if (dgvReport.CurrentRow == null)
                return;

            if (dgvReport.CurrentRow.Index < 0)
                return;


            // Special for IAD
            if (_selectobj == ObjectType.IADUser ||
                _selectobj == ObjectType.IADComputer)
            {
                
                this.PasswordToolStripMenuItem.Visible = false;
                this.accountToolStripMenuItem.Visible = false;

                this.actionsToolStripMenuItem.Visible = false;
                this.cmsMouseRightClick.Show(Cursor.Position);
                return;
            }

            // Health-check rows are not accounts, so only the remaining menu items are shown.
            if (_selectfeature == AvailableFilters.HealthCheck)
            {
                this.PasswordToolStripMenuItem.Visible = false;
                this.accountToolStripMenuItem.Visible = false;

                this.actionsToolStripMenuItem.Visible = false;
                this.cmsMouseRightClick.Show(Cursor.Position);
            }
            else if (_selectfeature == AvailableFilters.Summary)
            {
                this.PasswordToolStripMenuItem.Visible = true;
                this.accountToolStripMenuItem.Visible = true;

                this.actionsToolStripMenuItem.Visible = false;
                this.cmsMouseRightClick.Show(Cursor.Position);
            }
            else
            {
                this.PasswordToolStripMenuItem.Visible = true;
                this.accountToolStripMenuItem.Visible = true;

                this.actionsToolStripMenuItem.Visible = true;
                this.cmsMouseRightClick.Show(Cursor.Position);
            }

        }

        private void PopulateSearchField()
        {
            tsbddSearchCols.DropDown.Items.Clear();

            List<string> colNameList = ReportEngines.GetAvailCols(SelectedObjFeatureError.Obj, SelectedObjFeatureError.Feature, true);
            tsbddSearchCols.Enabled = colNameList.Count > 0;

            foreach (string item in colNameList)
            {
                tsbddSearchCols.DropDown.Items.Add(item);
            }
            if (!colNameList.Contains(tsbddSearchCols.Text))
                tsbddSearchCols.Text = "[ALL]";
        }


        #region Button events

        #region Advanced functions

        private string GetSerchFieldWithValue(string searchText)
        {
            // An empty search box means search all columns; the bracketed special names pass
            // through unchanged.
            switch (searchText)
            {
                case "":
                    return "[ALL]";

                case ("[ALL]"):
                case ("[Entry ID]"):
                case ("[DN]"):
                case ("[Container]"):
                    return searchText;
            }

            // The null check on searchText comes after the switch, and switching on a null string
            // is valid C#, where it matches no case.
            if (resultTable == null)
                return "";

            if (searchText == null)
                return "";

            foreach (DataColumn col in resultTable.Columns)
            {
                // A column name found in the result table is wrapped in brackets, for example
                // "Name" becomes "[Name]"; an unknown name gives "", which the caller passes on to
                // the worker as the search field.
                if (col.ColumnName == searchText)
                    return "[" + searchText + "]"; 
            }

            return "";
        }

        #endregion

        /// <summary>
        /// Runs the report in the scope (the current domain when none is chosen), feeding its
        /// progress and rows to the screen. The inactive-logon report with its chosen controllers
        /// reads every controller.
        /// </summary>
        private void bgwReports_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (List<object>)e.Argument;
            var objType = (ObjectType)args[0];
            var feature = (AvailableFilters)args[1];
            var scopeMgmt = CurrentSettings.currentScopeMgmt;
            string scope = _scope;
            if (string.IsNullOrEmpty(scope))
            {
                using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry())
                    scope = domain.Properties["distinguishedName"].Value.ToString();
            }
            var accurateArg = reportArg as object[];
            if (feature == AvailableFilters.Inactive_Account && accurateArg != null && accurateArg.Length == 3)
                Helper.ADReportUtilNew.ExecuteAccurateLogonReport(objType, feature, scope, reportArg, scopeMgmt, SetProgressText, SetRecord, ref stopped);
            else
                Helper.ADReportUtilNew.ExecuteReport(objType, feature, scope, scopeMgmt, reportArg, SetProgressText, SetRecord, ref stopped, false);
            e.Result = args;
        }
        
        private void bgwReports_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (progressForm != null)
            {
                progressForm.FormClosed -= progressForm_FormClosed;
                progressForm.Close();
                progressForm = null;
            }
            if (e.Error != null)
            {
                lblResult.Text = "Error: " + e.Error.Message;
                return;
            }
            UpdateReportStatus(_selectobj, _selectfeature, stopped);
        }

        /// <summary>Says how the report ended: the rows it gave, and whether it was stopped.</summary>
        private void UpdateReportStatus(ObjectType objType, AvailableFilters filterType, bool interrupted)
        {
            PopulateGridNew();
            if (interrupted)
                lblResult.Text += refreshClicked ? " (refreshed before the end)" : " (stopped)";
        }

        /// <summary>STOP on the progress box stops the report.</summary>
        private void progressForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (progressForm != null && progressForm.DialogResult == DialogResult.Cancel)
                stopped = true;
            progressForm = null;
        }

        private void ddwnSave_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case ("CSV"):
                    // .Result blocks the UI thread until the save finishes; the returned path is
                    // then shown, and opened with its associated program where there is one.
                    OpenExport(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.CSV).Result);
                    break;

                case ("HTML"):
                    OpenExport(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.HTML).Result);
                    break;

                case ("EXCEL"):
                    OpenExport(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.XLS).Result);
                    break;

                case ("PDF"):
                    OpenExport(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.PDF).Result);
                    break;

                case ("WORD"):
                    OpenExport(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.Word).Result);
                    break;

                default:
                    break;
            }
        }

        /// <summary>Shows the saved file's path, and opens the file where the host has a program for it.</summary>
        private void OpenExport(string path)
        {
            lblResult.Text = "Saved to " + path;
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception ex)
            {
                Debug.Print("No program opens " + path + ": " + ex.Message);
            }
        }

        private DataTable GetSourceFromGrid()
        {
            if (dgvReport == null)
                return null;

            // Null when the grid has no DataTable bound as its source.
            return ((DataTable)(dgvReport.DataSource));
        }
        #endregion

        public void ReportDoubleClick(ObjectType _selectobj, AvailableFilters _selectfeature)
        {
            // A report still running keeps the grid until it ends.
            if (bgwReports.IsBusy)
                return;

            // Delete old table records
            dgvReport.Refresh();

            // create new temptable
            resultTable.Clear();

            // The header is rebuilt for the new object and feature before the worker starts,
            // because SetRecord checks each row's width against these columns.
            ReportEngines.PopulateTableHeader(_selectobj, _selectfeature, ref resultTable);
            resultTable.TableName = reportHeader;
            dgvReport.DataSource = null;
            dgvReport.DataSource = resultTable;
            ApplySearch();
            lblReportTableInfo.Text = reportHeader;
            lblResult.Text = "Running...";

            refreshClicked = false;

            // Reset so that rows from the new run are accepted by SetRecord.
            stopped = false;

            // The worker receives, in order: the object type, the feature, and the search field.
            List<object> pararms = new List<object>();
            pararms.Add(_selectobj);
            pararms.Add(_selectfeature);
            pararms.Add(GetSerchFieldWithValue(tsbddSearchCols.Text));

            progressForm = new FormProgress("Running " + reportHeader + "...", true);
            progressForm.FormClosed += progressForm_FormClosed;
            progressForm.Show(this);

            bgwReports.RunWorkerAsync(pararms);
        }


        #region Properties page events

        private void dgvReport_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            DataGridViewRow row = dgvReport.Rows[e.RowIndex];

            switch (_selectobj)
            {
                case ObjectType.IADUser:
                case ObjectType.User:
                case ObjectType.IADComputer:
                case ObjectType.Computer:
                    // Rows without a DN value cannot be opened, so the double-click is ignored.
                    if (row.Cells["dn"].Value == null)
                        return;

                    string rowdn = row.Cells["dn"].Value.ToString();
                    if (rowdn == null)
                        return;

                    string doubleClickAction = PropertiesPage.GetDoubleClickPref();

                    // Any preference other than these three strings leaves the double-click
                    // without effect.
                    switch (doubleClickAction)
                    {
                        case ("Properties"):
                            DoAction(ADAction.EditObject);
                            break;

                        case ("Account Control"):
                            DoAction(ADAction.AccountCtl);
                            break;

                        case ("Reset Password"):
                            DoAction(ADAction.ResetPassword);
                            break;
                    }
                    break;

                default:
                    return;
            }

        }

        private void DoAction(ADAction actionType)
        {
            try
            {
                // Show ADActions
                List<string> objArgs = SelectedGridRows(ADAction.EditObject);

                if (objArgs == null)
                    return;

                // Only a single selected object is acted on; a multi-row selection does nothing.
                if (objArgs.Count != 1)
                    return;

                UIActions.ManageObjPropertiesDoubleClk(_selectobj, objArgs[0], actionType);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, "Error from Actions: " + ex.Message, 
                "Action error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Maps the report's columns to attributes, then writes each selected row's column values to
        /// that row's object: added, replacing the one attribute, or removed; and shows what the
        /// directory answered.
        /// </summary>
        private void tsmiRightAttr_Click(object sender, EventArgs e)
        {
            using (var form = new FormAddRemoveColADObjUpdate(ReportEngines.GetReportColumns(_selectobj, _selectfeature), _selectobj))
            {
                if (form.ShowDialog(this) != DialogResult.OK || form.UpdatedColumns == null)
                    return;
                try
                {
                    var answers = new List<string>();
                    foreach (DataGridViewRow row in dgvReport.SelectedRows)
                    {
                        var data = new Dictionary<string, object>();
                        foreach (var map in form.UpdatedColumns)
                        {
                            string[] columns = form.DicReplace != null ? form.DicReplace[map.Key] : new[] { map.Value };
                            data[map.Key] = form.IsAddSelected || form.DicReplace != null ? string.Join(" ", columns.Select(c => Convert.ToString(row.Cells[c].Value))) : null;
                        }
                        string dn = row.Cells["dn"].Value.ToString();
                        answers.Add(dn + ": " + Helper.ADObjectCreationUtil.UpdateObject(dn, data, AttributeUpdationMode.BroadcastWithFailure, CurrentSettings.currentScopeMgmt));
                    }
                    MessageBox.Show(this, answers.Count == 0 ? "No row is selected." : string.Join(Environment.NewLine, answers), "Attributes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Error from Actions: " + ex.Message, "Action error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #region Manegement buttons

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            // The flag stays set only while the status is updated as interrupted, and is cleared
            // before the report is requested again.
            refreshClicked = true;

            UpdateReportStatus(_selectobj, _selectfeature, true);

            refreshClicked = false;

            ReportDoubleClick(_selectobj, _selectfeature);
        }

        private void tsbddSearchCols_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            tsbddSearchCols.Text = e.ClickedItem.Text;
            ApplySearch();
        }
        #endregion

        private void dgvReport_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void tsbColumns_Click(object sender, EventArgs e)
        {
            if (resultTable == null)
                return;

            List<string> columnList = new List<string>();

            foreach (DataColumn col in resultTable.Columns)
            {
                columnList.Add(col.ColumnName);
            }

            // The report's columns are chosen in the dialog; the grid is then rebuilt with them.
            using (var form = new FormReportColumns(_selectfeature, _selectobj, true))
            {
                if (form.ShowDialog(this) == DialogResult.OK && reportHeader != null && !bgwReports.IsBusy)
                {
                    ReportDoubleClick(_selectobj, _selectfeature);
                    PopulateSearchField();
                }
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoAction(ADAction.EditObject);
        }

        private void tsbddSearchFilters_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            tsbddSearchFilters.Text = e.ClickedItem.Text;
            ApplySearch();
        }

        private void PasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoAction(ADAction.ResetPassword);
        }

        private void accountToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoAction(ADAction.AccountCtl);
        }

        private void dgvReport_SelectionChanged(object sender, EventArgs e)
        {
            LoadReportActions();
        }

        private void lblUserTitle_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>Lists the current domain and the managed scopes to choose from.</summary>
        private void tsddbScope_DropDownOpening(object sender, EventArgs e)
        {
            tsddbScope.DropDownItems.Clear();
            tsddbScope.DropDownItems.Add("Current domain", null, (s, a) => ScopeSelected(null));
            foreach (ScopeManagement scope in DomainSettings.Load().Scopes)
            {
                ScopeManagement chosen = scope;
                tsddbScope.DropDownItems.Add(scope.Scope, null, (s, a) => ScopeSelected(chosen));
            }
        }

        /// <summary>Makes the scope the one the screens work in, and runs the chosen report there.</summary>
        private void ScopeSelected(object arg)
        {
            var scope = arg as ScopeManagement;
            CurrentSettings.currentScopeMgmt = scope;
            CurrentSettings._currentScope = scope == null ? null : scope.Scope;
            _scope = CurrentSettings._currentScope;
            tsddbScope.Text = scope == null ? "Current domain" : scope.Scope;
            if (reportHeader != null && !bgwReports.IsBusy)
                ReportDoubleClick(_selectobj, _selectfeature);
        }

        /// <summary>The table alone, or with the report list beside it.</summary>
        private void tsddbTabView_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            splitContainer1.Panel1Collapsed = e.ClickedItem == tsbTabShow;
        }

        private void dgvReport_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
