namespace ADAccountTracker
{
    partial class FormReportColumns
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.ComboBox cmbCategory;
        private System.Windows.Forms.Label lblFilters;
        private System.Windows.Forms.ComboBox cmbFilters;
        private System.Windows.Forms.DataGridView dgvCols;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisplayName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colShown;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrder;
        private System.Windows.Forms.DataGridViewButtonColumn colRemove;
        private System.Windows.Forms.Button btnAddColumn;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnGlobal;
        private System.Windows.Forms.Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblCategory = new System.Windows.Forms.Label();
            this.cmbCategory = new System.Windows.Forms.ComboBox();
            this.lblFilters = new System.Windows.Forms.Label();
            this.cmbFilters = new System.Windows.Forms.ComboBox();
            this.dgvCols = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShown = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRemove = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnAddColumn = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnGlobal = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCols)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(560, 30);
            this.lblTitle.Text = "Report Columns";
            this.lblTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTitle_Paint);
            // 
            // lblCategory, cmbCategory: the object type; lblFilters, cmbFilters: its report
            // 
            this.lblCategory.Location = new System.Drawing.Point(12, 50);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(80, 21);
            this.lblCategory.Text = "Object type:";
            this.cmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCategory.Location = new System.Drawing.Point(95, 47);
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.Size = new System.Drawing.Size(120, 21);
            this.cmbCategory.SelectionChangeCommitted += new System.EventHandler(this.cmbCategory_SelectionChangeCommitted);
            this.lblFilters.Location = new System.Drawing.Point(230, 50);
            this.lblFilters.Name = "lblFilters";
            this.lblFilters.Size = new System.Drawing.Size(50, 21);
            this.lblFilters.Text = "Report:";
            this.cmbFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFilters.Location = new System.Drawing.Point(285, 47);
            this.cmbFilters.Name = "cmbFilters";
            this.cmbFilters.Size = new System.Drawing.Size(287, 21);
            this.cmbFilters.SelectedIndexChanged += new System.EventHandler(this.cmbFilters_SelectedIndexChanged);
            // 
            // dgvCols: name, display name, shown, order and, at index 4, remove
            // 
            this.dgvCols.AllowUserToAddRows = false;
            this.dgvCols.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgvCols.BackgroundColor = System.Drawing.Color.White;
            this.dgvCols.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colDisplayName, this.colShown, this.colOrder, this.colRemove });
            this.dgvCols.Location = new System.Drawing.Point(12, 80);
            this.dgvCols.Name = "dgvCols";
            this.dgvCols.RowHeadersVisible = false;
            this.dgvCols.Size = new System.Drawing.Size(560, 260);
            this.dgvCols.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCols_CellClick);
            this.dgvCols.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCols_CellEndEdit);
            this.dgvCols.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCols_CellEndEdit_1);
            this.colName.HeaderText = "Attribute";
            this.colName.Name = "colName";
            this.colName.Width = 150;
            this.colDisplayName.HeaderText = "Display Name";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.Width = 180;
            this.colShown.HeaderText = "Shown";
            this.colShown.Name = "colShown";
            this.colShown.Width = 60;
            this.colOrder.HeaderText = "Order";
            this.colOrder.Name = "colOrder";
            this.colOrder.ValueType = typeof(int);
            this.colOrder.Width = 60;
            this.colRemove.HeaderText = "";
            this.colRemove.Name = "colRemove";
            this.colRemove.Text = "Remove";
            this.colRemove.UseColumnTextForButtonValue = true;
            this.colRemove.Width = 80;
            // 
            // buttons
            // 
            this.btnAddColumn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAddColumn.Location = new System.Drawing.Point(12, 350);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(100, 30);
            this.btnAddColumn.Text = "Add Column";
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Location = new System.Drawing.Point(252, 350);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 30);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnGlobal.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnGlobal.Location = new System.Drawing.Point(362, 350);
            this.btnGlobal.Name = "btnGlobal";
            this.btnGlobal.Size = new System.Drawing.Size(100, 30);
            this.btnGlobal.Text = "Apply to All";
            this.btnGlobal.Click += new System.EventHandler(this.btnGlobal_Click);
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(472, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormReportColumns
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 392);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTitle, this.lblCategory, this.cmbCategory, this.lblFilters, this.cmbFilters, this.dgvCols, this.btnAddColumn, this.btnSave, this.btnGlobal, this.btnCancel });
            this.MinimizeBox = false;
            this.Name = "FormReportColumns";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Columns";
            this.Load += new System.EventHandler(this.FormReportColumns_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCols)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
