/*
 * A dialog for choosing how directory attributes are written: add new values, overwrite
 * everything, or remove them. The user edits a grid whose rows pair a report column name with an
 * attribute name. The constructor fills that grid from the passed map, and the three radio
 * handlers turn row deletion and the add button on or off to suit the mode. btnOK_Click copies the
 * grid into UpdatedColumns, and picking from the hidden schema grid appends a row and sets
 * NewColumnsPars, which callers read after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Helper;



namespace ADAccountTracker
{
    public partial class FormAddRemoveColADObjUpdate : BELLARIADesktopControlsLib.FormBase
    {
        private GeneralLib.DesktopControls.ObjectType ObjectType_;

        /// <summary>
        /// Stays null until OK is clicked with a mode chosen; later rows with the same attribute
        /// overwrite earlier ones.
        /// </summary>
        private Dictionary<string, string> m_updatedColumns = null;

        /// <summary>
        /// Holds only the most recent pick from the schema grid, or null if none was made.
        /// </summary>
        private ADObjectUpdateAttributePars m_newColumnsPars = null;

        public bool IsAddSelected => rbAdd.Checked;

        /// <summary>
        /// Built anew on every read and null unless Replace is checked; rows are grouped by
        /// attribute, so rows ("A","mail") and ("B","mail") give mail → ["A","B"].
        /// </summary>
        public Dictionary<string, string[]> DicReplace => (rbReplace.Checked == true)
            ? dgvAttrs.Rows.Cast<DataGridViewRow>()
                .Where(row => !row.IsNewRow && row.Cells["Atribut"].Value != null)
                .GroupBy(row => row.Cells["Atribut"].Value.ToString())
                .ToDictionary(group => group.Key, group => group.Select(row => Convert.ToString(row.Cells["Filter"].Value)).ToArray())
            : null;

        public Dictionary<string, string> UpdatedColumns => m_updatedColumns;

        public ADObjectUpdateAttributePars NewColumnsPars => m_newColumnsPars;

        public FormAddRemoveColADObjUpdate(Dictionary<string, string> cols, GeneralLib.DesktopControls.ObjectType objType)
        {
            ObjectType_ = objType;
            InitializeComponent();
            if(cols != null)
            { 
                foreach (KeyValuePair<string, string> kvp in cols)
                {
                    // The key is the attribute and the value the column name, so the value goes to
                    // the first (Filter) column.
                    dgvAttrs.Rows.Add(kvp.Value, kvp.Key);
                }
            }

            // Overrides the designer's layout of pnlReplace, so it must run after
            // InitializeComponent.
            pnlReplace.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            pnlReplace.AutoSize = true;
            pnlReplace.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pnlReplace.Location = new System.Drawing.Point(3, 55);
            pnlReplace.Name = "pnlReplace";
            pnlReplace.Size = new System.Drawing.Size(250, 25);
            pnlReplace.Visible = true;

            dgvColSearch.Location = new System.Drawing.Point(28, 10);
        }

        private void dgvAttrs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The grid has no new-row placeholder, so a count of 1 means the last real row; only
            // Remove mode blocks deleting it.
            if (dgvAttrs.RowCount - 1 == 0 && rbRemove.Checked == true)
            {
                MessageBox.Show("Nelze odebrat jediný atribut pro aktualizaci.");
                e.Cancel = true;
            }
        }

        private void rbRemove_CheckedChanged(object sender, EventArgs e)
        {
            dgvAttrs.AllowUserToDeleteRows = rbRemove.Checked;
            btnAddColumn.Visible = !rbRemove.Checked;
           
            if (rbRemove.Checked == true) dgvAttrs.Columns["Atribut"].DefaultCellStyle.BackColor = Color.LightGray;
        }

        private void rbAdd_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button losing and the one gaining the check, so
            // each handler recomputes from rbRemove rather than from its own button.
            dgvAttrs.AllowUserToDeleteRows = rbRemove.Checked;
            btnAddColumn.Visible = !rbRemove.Checked;
            
            if (rbAdd.Checked == true) dgvAttrs.Columns["Atribut"].DefaultCellStyle.BackColor = Color.White;
        }

        private void rbReplace_CheckedChanged(object sender, EventArgs e)
        {
            dgvAttrs.AllowUserToDeleteRows = rbRemove.Checked;
            btnAddColumn.Visible = !rbRemove.Checked;

            if (rbReplace.Checked == true)
            {
                dgvAttrs.Columns["Atribut"].DefaultCellStyle.BackColor = Color.White;
                // Only a warning; btnOK_Click is what keeps the dialog open in this case.
                if (dgvAttrs.RowCount > 1) MessageBox.Show("Pro aktualizuje záznamu lze v jedné operaci použít pouze jeden atribut.");
            }
        }

        private void FormAddRemoveColADObjUpdate_Load(object sender, EventArgs e)
        {
            // The designer checks no radio button, so the form opens with deletion off and the add
            // button shown.
            dgvAttrs.AllowUserToDeleteRows = rbRemove.Checked;
            btnAddColumn.Visible = !rbRemove.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no mode chosen, m_updatedColumns keeps its earlier value and the dialog still
            // closes with OK.
            if (rbReplace.Checked || rbAdd.Checked || rbRemove.Checked)
            {
                m_updatedColumns = new Dictionary<string, string>();
                foreach (DataGridViewRow row in dgvAttrs.Rows)
                {
                    if (row.IsNewRow || row.Cells["Atribut"].Value == null) continue;
                    m_updatedColumns[row.Cells["Atribut"].Value.ToString()] = Convert.ToString(row.Cells["Filter"].Value);
                }
            }

            if (rbReplace.Checked && dgvAttrs.RowCount > 1)
            {
                // Cancels the close that btnOK's DialogResult.OK would cause, though
                // UpdatedColumns has already been filled above.
                this.DialogResult = DialogResult.None;
                return;
            }
        }

        /// <summary>Offers the attributes of the directory's schema to pick the new column's attribute from.</summary>
        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            // The schema attributes are loaded on the first click only; later clicks reuse the
            // rows.
            if (dgvColSearch.Rows.Count == 0)
            {
                using (var properties = new GeneralLib.DesktopControls.ADProperties())
                {
                    foreach (var property in properties.Keys.OrderBy(p => p.PropertyName))
                        dgvColSearch.Rows.Add(property.PropertyName);
                }
            }
            dgvColSearch.Visible = true;
            dgvColSearch.BringToFront();
        }

        /// <summary>The picked attribute becomes a new row, whose report column is then typed in.</summary>
        private void dgvColSearch_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header gives row index -1.
            if (e.RowIndex < 0)
                return;
            string attribute = dgvColSearch.Rows[e.RowIndex].Cells["Attribute"].Value.ToString();
            m_newColumnsPars = new ADObjectUpdateAttributePars { LdapName = attribute, DisplayName = attribute };
            // The column name is left empty for the user to type, and the row is added even if the
            // attribute is already listed.
            dgvAttrs.Rows.Add(string.Empty, attribute);
            dgvColSearch.Visible = false;
        }

        private void pnlReplace_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
