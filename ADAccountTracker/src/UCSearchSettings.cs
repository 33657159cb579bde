/*
 * Lets the user edit search conditions for one object type in a two-column grid (attribute and
 * SearchMode names) and display attributes as "attribute=Display Name" strings in a list box.
 * LoadSettings fills the controls from an ObjTypeSearchSetting, and GetObjTypeSearchSetting builds
 * a new one from whatever the controls hold now. Edits that change the contents go through
 * Changed, which updates button states with RefreshAll and then raises ChangesOccured.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;

using BELLARIADesktopControlsLib;
using GeneralLib;

namespace ADAccountTracker
{
    /// <summary>
    /// Panel where the user sets search conditions, chooses whether all of them must match, and
    /// picks and orders the attributes to display.
    /// </summary>
    public class UCSearchSettings : UserControl
    {
        private IContainer components;

        private GroupBox groupBox1;
        private Button btnRemoveQuery;
        private Button btnEditQuery;
        private CheckBox cbSatisfyConditions;
        private DataGridView dgvQueryData;
        private DataGridViewTextBoxColumn colAttribute;
        private DataGridViewTextBoxColumn colCondition;
        private Button btnAddQueryAttr;
        private Button btnRemoveAttr;
        private Button btnEditAttr;
        private Button btnAddDisAttr;
        private Button btnMoveUp;
        private Button btnMoveDown;
        private GroupBox groupBox2;
        private ListBox lbDisplayAttrs;
        private TextBox txtDisplayAttr;
        /// <summary>
        /// No control shows this value; it is copied from the loaded setting into each rebuilt one,
        /// so it keeps its default until LoadSettings runs.
        /// </summary>
        private GeneralLib.DesktopControls.ObjectType objType;

        /// <summary>
        /// Raised when the user changes settings; it may be null if no handler is attached.
        /// </summary>
        public OKClicked ChangesOccured;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// groupBox2 (Fill) is added before groupBox1 (Top) because docking lays out the
        /// later-added control first; the Fill box then takes the space that remains below the
        /// conditions.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox { Text = "Conditions", Dock = DockStyle.Top, Height = 210 };
            dgvQueryData = new DataGridView { Location = new System.Drawing.Point(8, 20), Size = new System.Drawing.Size(420, 150), AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = System.Drawing.Color.White };
            colAttribute = new DataGridViewTextBoxColumn { HeaderText = "Attribute", Name = "colAttribute", Width = 160 };
            colCondition = new DataGridViewTextBoxColumn { HeaderText = "Condition (" + string.Join(", ", Enum.GetNames(typeof(SearchMode))) + ")", Name = "colCondition", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            dgvQueryData.Columns.AddRange(colAttribute, colCondition);
            cbSatisfyConditions = new CheckBox { Text = "Satisfy all conditions", Location = new System.Drawing.Point(8, 176), AutoSize = true };
            btnAddQueryAttr = new Button { Text = "Add", Location = new System.Drawing.Point(436, 20), Size = new System.Drawing.Size(80, 28) };
            btnEditQuery = new Button { Text = "Edit", Location = new System.Drawing.Point(436, 54), Size = new System.Drawing.Size(80, 28) };
            btnRemoveQuery = new Button { Text = "Remove", Location = new System.Drawing.Point(436, 88), Size = new System.Drawing.Size(80, 28) };
            groupBox1.Controls.AddRange(new Control[] { dgvQueryData, cbSatisfyConditions, btnAddQueryAttr, btnEditQuery, btnRemoveQuery });
            groupBox2 = new GroupBox { Text = "Display attributes (attribute=Display Name)", Dock = DockStyle.Fill };
            lbDisplayAttrs = new ListBox { Location = new System.Drawing.Point(8, 20), Size = new System.Drawing.Size(420, 120) };
            txtDisplayAttr = new TextBox { Location = new System.Drawing.Point(8, 146), Size = new System.Drawing.Size(420, 20) };
            btnAddDisAttr = new Button { Text = "Add", Location = new System.Drawing.Point(436, 20), Size = new System.Drawing.Size(80, 28) };
            btnEditAttr = new Button { Text = "Edit", Location = new System.Drawing.Point(436, 54), Size = new System.Drawing.Size(80, 28) };
            btnRemoveAttr = new Button { Text = "Remove", Location = new System.Drawing.Point(436, 88), Size = new System.Drawing.Size(80, 28) };
            btnMoveUp = new Button { Text = "Up", Location = new System.Drawing.Point(436, 122), Size = new System.Drawing.Size(80, 28) };
            btnMoveDown = new Button { Text = "Down", Location = new System.Drawing.Point(436, 156), Size = new System.Drawing.Size(80, 28) };
            groupBox2.Controls.AddRange(new Control[] { lbDisplayAttrs, txtDisplayAttr, btnAddDisAttr, btnEditAttr, btnRemoveAttr, btnMoveUp, btnMoveDown });
            btnAddQueryAttr.Click += btnAddQueryAttr_Click;
            btnEditQuery.Click += btnEditQuery_Click;
            btnRemoveQuery.Click += btnRemoveQuery_Click;
            btnAddDisAttr.Click += btnAddDisAttr_Click;
            btnEditAttr.Click += btnEditAttr_Click;
            btnRemoveAttr.Click += btnRemoveAttr_Click;
            btnMoveUp.Click += btnMoveUp_Click;
            btnMoveDown.Click += btnMoveDown_Click;
            cbSatisfyConditions.CheckedChanged += cbSatisfyConditions_CheckedChanged;
            dgvQueryData.CellValidating += dgvQueryData_CellValidating;
            dgvQueryData.CellEndEdit += (s, e) => Changed();
            dgvQueryData.SelectionChanged += (s, e) => RefreshAll();
            lbDisplayAttrs.SelectedIndexChanged += (s, e) =>
            {
                txtDisplayAttr.Text = Convert.ToString(lbDisplayAttrs.SelectedItem);
                RefreshAll();
            };
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Size = new System.Drawing.Size(530, 420);
        }

        public UCSearchSettings()
        {
            InitializeComponent();
            // With no rows and no list selection yet, this leaves every Edit, Remove, Up and Down
            // button disabled.
            RefreshAll();
        }

        /// <summary>
        /// Builds the setting from the current state of the grid, check box and list, so it
        /// reflects edits made since the last load.
        /// </summary>
        public ObjTypeSearchSetting GetObjTypeSearchSetting
        {
            get
            {
                var setting = new ObjTypeSearchSetting { objType = objType, isNeedAnd = cbSatisfyConditions.Checked };
                foreach (DataGridViewRow row in dgvQueryData.Rows)
                {
                    // Convert.ToString turns a null cell into an empty string, so blank rows are
                    // skipped; a later row with the same attribute overwrites an earlier one.
                    string attribute = Convert.ToString(row.Cells[0].Value).Trim();
                    if (attribute != "")
                        setting.propertyWidSearchMode[attribute] = (int)(SearchMode)Enum.Parse(typeof(SearchMode), Convert.ToString(row.Cells[1].Value), true);
                }
                foreach (string item in lbDisplayAttrs.Items)
                {
                    // For "mail=E-mail" the key is "mail" and the display name is "E-mail"; plain
                    // "mail" uses "mail" for both, and "a=b=c" gives key "a" and display name
                    // "b=c".
                    int equals = item.IndexOf('=');
                    string attribute = equals < 0 ? item : item.Substring(0, equals);
                    // If the list holds duplicate keys, only the first entry counts.
                    if (!setting.propColList.ContainsKey(attribute))
                        setting.propColList[attribute] = equals < 0 ? item : item.Substring(equals + 1);
                }
                return setting;
            }
        }

        /// <summary>
        /// Replaces the panel's contents with the given setting.
        /// </summary>
        public void LoadSettings(ObjTypeSearchSetting settings)
        {
            objType = settings.objType;
            dgvQueryData.Rows.Clear();
            foreach (var condition in settings.propertyWidSearchMode)
                dgvQueryData.Rows.Add(condition.Key, ((SearchMode)condition.Value).ToString());
            // Setting Checked to a new value fires CheckedChanged, so loading can raise
            // ChangesOccured.
            cbSatisfyConditions.Checked = settings.isNeedAnd;
            lbDisplayAttrs.Items.Clear();
            foreach (var column in settings.propColList)
                lbDisplayAttrs.Items.Add(column.Key + "=" + column.Value);
            RefreshAll();
        }

        /// <summary>Raises ChangesOccured and brings the buttons up to date.</summary>
        private void Changed()
        {
            RefreshAll();
            if (ChangesOccured != null)
                ChangesOccured();
        }

        /// <summary>A condition must name modes of SearchMode, comma separated.</summary>
        private void dgvQueryData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            SearchMode mode;
            // Only the condition column is checked; any text is accepted as an attribute.
            e.Cancel = e.ColumnIndex == 1 && !Enum.TryParse(Convert.ToString(e.FormattedValue), true, out mode);
            // A valid value clears any earlier error mark on the row.
            dgvQueryData.Rows[e.RowIndex].ErrorText = e.Cancel ? "Use " + string.Join(", ", Enum.GetNames(typeof(SearchMode))) : "";
        }

        private void btnAddQueryAttr_Click(object sender, EventArgs e)
        {
            // The new row starts with a blank attribute, which the getter skips until a name is
            // typed.
            int row = dgvQueryData.Rows.Add("", SearchMode.Include.ToString());
            dgvQueryData.CurrentCell = dgvQueryData.Rows[row].Cells[0];
            dgvQueryData.BeginEdit(true);
            // The change is reported at once, before the user has typed anything.
            Changed();
        }

        private void btnEditQuery_Click(object sender, EventArgs e)
        {
            // This only starts editing; the change is reported when CellEndEdit fires.
            if (dgvQueryData.CurrentCell != null)
                dgvQueryData.BeginEdit(true);
        }

        private void btnRemoveQuery_Click(object sender, EventArgs e)
        {
            if (dgvQueryData.CurrentRow == null)
                return;
            dgvQueryData.Rows.Remove(dgvQueryData.CurrentRow);
            Changed();
        }

        private void btnAddDisAttr_Click(object sender, EventArgs e)
        {
            if (txtDisplayAttr.Text.Trim() == "")
                return;
            // Items.Add returns the new index, and selecting it fires SelectedIndexChanged, which
            // copies the item back into the text box.
            lbDisplayAttrs.SelectedIndex = lbDisplayAttrs.Items.Add(txtDisplayAttr.Text.Trim());
            Changed();
        }

        private void btnEditAttr_Click(object sender, EventArgs e)
        {
            if (lbDisplayAttrs.SelectedIndex < 0 || txtDisplayAttr.Text.Trim() == "")
                return;
            // Duplicates are not rejected here.
            lbDisplayAttrs.Items[lbDisplayAttrs.SelectedIndex] = txtDisplayAttr.Text.Trim();
            Changed();
        }

        private void btnRemoveAttr_Click(object sender, EventArgs e)
        {
            if (lbDisplayAttrs.SelectedIndex < 0)
                return;
            lbDisplayAttrs.Items.RemoveAt(lbDisplayAttrs.SelectedIndex);
            Changed();
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveUp();
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveDown();
        }

        /// <summary>
        /// Moves the selected display attribute one place earlier; display order follows the list
        /// order.
        /// </summary>
        public void MoveUp()
        {
            Move(-1);
        }

        public void MoveDown()
        {
            Move(1);
        }

        private void Move(int by)
        {
            int index = lbDisplayAttrs.SelectedIndex;
            // For the list [a,b,c], moving a up or c down fails this range check and does nothing.
            if (index < 0 || index + by < 0 || index + by >= lbDisplayAttrs.Items.Count)
                return;
            object item = lbDisplayAttrs.Items[index];
            // Moving b down removes it to give [a,c], then inserts it at 2 to give [a,c,b].
            lbDisplayAttrs.Items.RemoveAt(index);
            lbDisplayAttrs.Items.Insert(index + by, item);
            // Reselecting the item keeps it highlighted and fires SelectedIndexChanged, which
            // updates the text box and the buttons.
            lbDisplayAttrs.SelectedIndex = index + by;
            Changed();
        }

        /// <summary>
        /// Decides whether every condition must match or any one is enough.
        /// </summary>
        private void cbSatisfyConditions_CheckedChanged(object sender, EventArgs e)
        {
            Changed();
        }

        /// <summary>Enables the buttons that have something to act on.</summary>
        public void RefreshAll()
        {
            btnEditQuery.Enabled = btnRemoveQuery.Enabled = dgvQueryData.CurrentRow != null;
            int index = lbDisplayAttrs.SelectedIndex;
            btnEditAttr.Enabled = btnRemoveAttr.Enabled = index >= 0;
            // Up needs an item above the selection, and Down needs one below it; with 3 items,
            // index 2 disables Down.
            btnMoveUp.Enabled = index > 0;
            btnMoveDown.Enabled = index >= 0 && index < lbDisplayAttrs.Items.Count - 1;
        }
    }
}
