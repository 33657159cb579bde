/*
 * A dialog that lists a report's columns in a grid, lets the user edit, add, hide, remove and
 * reorder them, and saves them back into the column settings. The two combo boxes pick the object
 * type and report. Changing either one reloads the grid through SetColumns. On saving,
 * GetReportColSettings reads the grid back in order and replaces only the current report's entry
 * in the loaded settings. It then saves them for the current scope or for all scopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BELLARIADesktopControlsLib;
using BELLARIAExportLib;
using CommonLibrary;
using GeneralLib;
using GeneralLib.DesktopControls;


namespace ADAccountTracker
{
    /// <summary>
    /// Chooses the columns of each report: their attributes, display names, which are shown and in
    /// what order, saved for the current scope or for all scopes.
    /// </summary>
    public partial class FormReportColumns : FormBase
    {
        /// <summary>
        /// Without constructor arguments the form opens on the first report in the management list.
        /// </summary>
        private AvailableFilters filter = UCMainManagement.Reports[0].Feature;
        private ObjectType objType = UCMainManagement.Reports[0].Obj;
        private bool changed;

        public FormReportColumns()
        {
            InitializeComponent();
        }

        /// <summary>The columns of one report; from the management screen the report cannot be changed.</summary>
        public FormReportColumns(AvailableFilters filter, ObjectType objType, bool isUsedInMgmt)
        {
            InitializeComponent();
            this.filter = filter;
            this.objType = objType;
            cmbCategory.Enabled = !isUsedInMgmt;
            cmbFilters.Enabled = !isUsedInMgmt;
        }

        /// <summary>Lists the report's columns: its saved ones, else its defaults, all shown in their order.</summary>
        private void SetColumns()
        {
            // Grid cells are, by index: 0 attribute name, 1 display name, 2 shown flag, 3 order, 4
            // remove button.
            dgvCols.Rows.Clear();
            int order = 1;
            foreach (var column in IADAccountTracker.ReportEngines.GetReportColumns(objType, filter))
            {
                // Orders start at 1 and follow the engine's column sequence, so three columns get
                // 1, 2, 3.
                dgvCols.Rows.Add(column.Key, column.Value, true, order++);
            }
            changed = false;
        }

        /// <summary>Fills the object types, and the reports of the chosen one.</summary>
        private void InitializeForm()
        {
            // Clearing the filter list below resets its selection, which raises
            // SelectedIndexChanged with no item; the handler ignores that case.
            cmbCategory.Items.Clear();
            cmbCategory.Items.AddRange(new object[] { ObjectType.User, ObjectType.Computer });
            cmbCategory.SelectedItem = objType;
            cmbFilters.Items.Clear();
            foreach (var report in UCMainManagement.Reports)
            {
                if (report.Obj == objType && !cmbFilters.Items.Contains(report.Feature))
                    cmbFilters.Items.Add(report.Feature);
            }
            // When this selection changes the index, cmbFilters_SelectedIndexChanged reloads the
            // grid for the chosen report.
            cmbFilters.SelectedItem = filter;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            GetReportColSettings().Save(false, CurrentSettings._currentScope);
            DialogResult = DialogResult.OK;
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            // The new row is placed last: with 3 rows it gets order 4, and its empty name keeps it
            // out of the saved columns until filled in.
            int row = dgvCols.Rows.Add("", "", true, dgvCols.Rows.Count + 1);
            dgvCols.CurrentCell = dgvCols.Rows[row].Cells[0];
            ChangesOccured();
        }

        private void ChangesOccured()
        {
            changed = true;
            Text = "Report Columns *";
        }

        private void dgvCols_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ChangesOccured();
        }

        /// <summary>The report's columns as the grid has them: the shown ones with an attribute, by order.</summary>
        private ReportColumnSettings GetReportColSettings()
        {
            // Saved settings are loaded first so other reports' columns are kept when only this
            // report's entry is replaced.
            var settings = ReportColumnSettings.LoadFilterColumns(objType, false, CurrentSettings._currentScope);
            var columns = new Dictionary<string, string>();
            var rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dgvCols.Rows) rows.Add(row);
            // Rows are sorted by the order cell, not by grid position; an empty order converts to
            // 0 and sorts first.
            rows.Sort((a, b) => Convert.ToInt32(a.Cells[3].Value).CompareTo(Convert.ToInt32(b.Cells[3].Value)));
            foreach (DataGridViewRow row in rows)
            {
                string name = Convert.ToString(row.Cells[0].Value).Trim();
                string display = Convert.ToString(row.Cells[1].Value).Trim();
                // Unnamed, hidden and repeated names are skipped; for a repeated name the one with
                // the lower order wins.
                if (name != "" && Convert.ToBoolean(row.Cells[2].Value) && !columns.ContainsKey(name))
                    columns[name] = display == "" ? name : display;
            }
            settings.AllFeatureColumns[filter] = columns;
            return settings;
        }

        private void FormReportColumns_Load(object sender, EventArgs e)
        {
            InitializeForm();
            SetColumns();
        }

        private void cmbFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbFilters.SelectedItem == null)
                return;
            filter = (AvailableFilters)cmbFilters.SelectedItem;
            SetColumns();
        }

        private void cmbCategory_SelectionChangeCommitted(object sender, EventArgs e)
        {
            objType = (ObjectType)cmbCategory.SelectedItem;
            // The first report in list order for the new type becomes current; First throws if
            // that type has none.
            filter = UCMainManagement.Reports.First(r => r.Obj == objType).Feature;
            InitializeForm();
        }

        private void dgvCols_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 4 is the remove button; RowIndex −1 is the header row, so header clicks are
            // ignored.
            if (e.ColumnIndex == 4 && e.RowIndex >= 0)
            {
                //is a remove
                dgvCols.Rows.Remove(dgvCols.Rows[e.RowIndex]);
            }
        }

        /// <summary>Saves the columns for every scope.</summary>
        private void btnGlobal_Click(object sender, EventArgs e)
        {
            GetReportColSettings().Save(true, null);
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void dgvCols_CellEndEdit_1(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                ChangesOccured();
        }

        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            // Draws a light-gray rule 2 pixels above the label's bottom edge, across its full
            // width.
            e.Graphics.DrawLine(System.Drawing.Pens.LightGray, 0, lblTitle.Height - 2, lblTitle.Width, lblTitle.Height - 2);
        }
    }
}
