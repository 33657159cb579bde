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

        public UCMainManagement()
        {
            InitializeComponent();
        }

        private void InitializeUC()
        {
            lblUserTitle.Text = "";
        }

        private void rbReport_CheckedChanged(object sender, EventArgs e)
        {


        }

        private void tvScope_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void UCMainManagement_Load(object sender, EventArgs e)
        {

            InitializeUC();

            _displaySettings = new DisplaySettings();

            if (_displaySettings != null)
            {
                this.SuspendLayout();

                bnRightActions.Visible = _displaySettings.isRightClickActions;

                this.ResumeLayout();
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

        }

        private void tsmActionItem_Click(object sender, EventArgs e)
        {

        }


        public void LoadReportActions()
        {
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
                        dgvReport[resultTable.Columns["Progress"].Index, 0].Value = progressText;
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

            foreach (DataGridViewColumn col in resultTable.Columns)
            {
                // A column name found in the result table is wrapped in brackets, for example
                // "Name" becomes "[Name]"; an unknown name gives "", which the caller passes on to
                // the worker as the search field.
                if (col.Name == searchText)
                    return "[" + searchText + "]"; 
            }

            return "";
        }

        #endregion

        private void bgwReports_DoWork(object sender, DoWorkEventArgs e)
        {

        }
        
        private void bgwReports_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
 
        }

        private void UpdateReportStatus(ObjectType objType, AvailableFilters filterType, bool interrupted)
        {

        }

        private void ddwnSave_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case ("CSV"):
                    // .Result blocks the UI thread until the save finishes, and the returned path
                    // is then opened with its associated program.
                    System.Diagnostics.Process.Start(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.CSV).Result);
                    break;

                case ("HTML"):
                    System.Diagnostics.Process.Start(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.HTML).Result);
                    break;

                case ("EXCEL"):
                    System.Diagnostics.Process.Start(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.XLS).Result);
                    break;

                case ("PDF"):
                    System.Diagnostics.Process.Start(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.PDF).Result);
                    break;

                case ("WORD"):
                    System.Diagnostics.Process.Start(
                                    ReportEngines.SaveToFile(sender as ToolStripDropDownButton,
                                    GetSourceFromGrid(), ReportEngines.SaveType.Word).Result);
                    break;

                default:
                    break;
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
            // Delete old table records
            dgvReport.Rows.Clear();
            dgvReport.Refresh();

            // create new temptable
            resultTable.Clear();

            // The header is rebuilt for the new object and feature before the worker starts,
            // because SetRecord checks each row's width against these columns.
            ReportEngines.PopulateTableHeader(_selectobj, _selectfeature, ref resultTable);

            refreshClicked = false;

            // Reset so that rows from the new run are accepted by SetRecord.
            stopped = false;

            // The worker receives, in order: the object type, the feature, and the search field.
            List<object> pararms = new List<object>();
            pararms.Add(_selectobj);
            pararms.Add(_selectfeature);
            pararms.Add(GetSerchFieldWithValue(tbSearch.Text));

            // RunWorkerAsync throws if the worker is still busy with an earlier report.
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

            foreach (DataGridViewColumn col in resultTable.Columns)
            {
                columnList.Add(col.Name);
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void tsbddSearchFilters_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void PasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void accountToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void dgvReport_SelectionChanged(object sender, EventArgs e)
        {
            LoadReportActions();
        }

        private void lblUserTitle_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tsddbScope_DropDownOpening(object sender, EventArgs e)
        {
       
        }

        private void ScopeSelected(object arg)
        {

        }

        private void tsddbTabView_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void dgvReport_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
