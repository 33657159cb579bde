using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BELLARIADesktopControlsLib;
using BELLARIAExportLib;
using CommonLibrary;
using GeneralLib;
using GeneralLib.Format;
using GeneralLib.DesktopControls;
using GeneralLib.Localization;


namespace ADAccountTracker
{
    public partial class FormReportColumns : FormBase
    {
        public FormReportColumns()
        {
            InitializeComponent();
        }

        public FormReportColumns(AvailableFilters filter, ObjectType objType, bool isUsedInMgmt)
        {
            InitializeComponent();
        }

        private void SetColumns()
        {
        }

        private void InitializeForm()
        {
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
        }

        private void ChangesOccured()
        {
        }

        private void dgvCols_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private ReportColumnSettings GetReportColSettings()
        {
            return null;
        }

        private void FormReportColumns_Load(object sender, EventArgs e)
        {
        }

        private void cmbFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cmbCategory_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles a click anywhere in the column grid, but acts only on a click in column 4 of a
        /// data row, which removes that row at once with no confirmation.
        /// </summary>
        private void dgvCols_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a click on the column header, so the check keeps Rows[e.RowIndex]
            // from being called with a negative index and throwing. Column 4 is matched by
            // position, so reordering the grid's columns changes which column removes rows.
            if (e.ColumnIndex == 4 && e.RowIndex >= 0)
            {
                //is a remove
                dgvCols.Rows.Remove(dgvCols.Rows[e.RowIndex]);
            }
        }

        private void btnGlobal_Click(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            
        }

        private void dgvCols_CellEndEdit_1(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
