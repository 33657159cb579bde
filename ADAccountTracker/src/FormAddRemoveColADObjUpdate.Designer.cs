using System.Windows.Forms;

namespace ADAccountTracker
{
    partial class FormAddRemoveColADObjUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dgvAttrs = new System.Windows.Forms.DataGridView();
            this.Filter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Atribut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlTop = new BELLARIADesktopControlsLib.MetroPanel();
            this.btnAddColumn = new System.Windows.Forms.Button();
            this.flpOperationType = new System.Windows.Forms.FlowLayoutPanel();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.rbReplace = new System.Windows.Forms.RadioButton();
            this.rbRemove = new System.Windows.Forms.RadioButton();
            this.pnlReplace = new BELLARIADesktopControlsLib.MetroPanel();
            this.dicErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.dgvColSearch = new System.Windows.Forms.DataGridView();
            this.Attribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttrs)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.flpOperationType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dicErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnOK.Location = new System.Drawing.Point(0, 424);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(464, 29);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Uložit";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(0, 453);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(464, 29);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = " Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // dgvAttrs
            // 
            this.dgvAttrs.AllowUserToAddRows = false;
            this.dgvAttrs.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Snow;
            this.dgvAttrs.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAttrs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAttrs.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvAttrs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvAttrs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvAttrs.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvAttrs.ColumnHeadersHeight = 23;
            this.dgvAttrs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvAttrs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Filter,
            this.Atribut});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAttrs.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAttrs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvAttrs.Location = new System.Drawing.Point(0, 69);
            this.dgvAttrs.Name = "dgvAttrs";
            this.dgvAttrs.RowHeadersVisible = false;
            this.dgvAttrs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvAttrs.Size = new System.Drawing.Size(464, 184);
            this.dgvAttrs.TabIndex = 10;
            this.dgvAttrs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvAttrs_UserDeletingRow);
            // 
            // Filter
            // 
            this.Filter.HeaderText = "Název sloupce";
            this.Filter.Name = "Filter";
            this.Filter.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // Atribut
            // 
            this.Atribut.HeaderText = "Atribut";
            this.Atribut.Name = "Atribut";
            this.Atribut.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnAddColumn);
            this.pnlTop.Controls.Add(this.flpOperationType);
            this.pnlTop.Controls.Add(this.dgvAttrs);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(464, 253);
            this.pnlTop.TabIndex = 12;
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Location = new System.Drawing.Point(5, 29);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(75, 34);
            this.btnAddColumn.TabIndex = 13;
            this.btnAddColumn.Text = "Přidat sloupec";
            this.btnAddColumn.UseVisualStyleBackColor = true;
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            // 
            // flpOperationType
            // 
            this.flpOperationType.Controls.Add(this.rbAdd);
            this.flpOperationType.Controls.Add(this.rbReplace);
            this.flpOperationType.Controls.Add(this.rbRemove);
            this.flpOperationType.Controls.Add(this.pnlReplace);
            this.flpOperationType.Location = new System.Drawing.Point(83, 3);
            this.flpOperationType.Name = "flpOperationType";
            this.flpOperationType.Size = new System.Drawing.Size(387, 60);
            this.flpOperationType.TabIndex = 12;
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Location = new System.Drawing.Point(3, 3);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(88, 20);
            this.rbAdd.TabIndex = 9;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "Přidat nové";
            this.rbAdd.UseVisualStyleBackColor = true;
            this.rbAdd.CheckedChanged += new System.EventHandler(this.rbAdd_CheckedChanged);
            // 
            // rbReplace
            // 
            this.rbReplace.AutoSize = true;
            this.rbReplace.Location = new System.Drawing.Point(97, 3);
            this.rbReplace.Name = "rbReplace";
            this.rbReplace.Size = new System.Drawing.Size(85, 20);
            this.rbReplace.TabIndex = 10;
            this.rbReplace.TabStop = true;
            this.rbReplace.Text = "Přepsat vše";
            this.rbReplace.UseVisualStyleBackColor = true;
            this.rbReplace.CheckedChanged += new System.EventHandler(this.rbReplace_CheckedChanged);
            // 
            // rbRemove
            // 
            this.rbRemove.AutoSize = true;
            this.rbRemove.Location = new System.Drawing.Point(188, 3);
            this.rbRemove.Name = "rbRemove";
            this.rbRemove.Size = new System.Drawing.Size(78, 20);
            this.rbRemove.TabIndex = 11;
            this.rbRemove.TabStop = true;
            this.rbRemove.Text = "Odebrat";
            this.rbRemove.UseVisualStyleBackColor = true;
            this.rbRemove.CheckedChanged += new System.EventHandler(this.rbRemove_CheckedChanged);
            // 
            // pnlReplace
            // 
            this.pnlReplace.Location = new System.Drawing.Point(3, 29);
            this.pnlReplace.Name = "pnlReplace";
            this.pnlReplace.Size = new System.Drawing.Size(250, 25);
            this.pnlReplace.TabIndex = 12;
            this.pnlReplace.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlReplace_Paint);
            // 
            // dicErrorProvider
            // 
            this.dicErrorProvider.ContainerControl = this;
            // 
            // dgvColSearch
            // 
            this.dgvColSearch.AllowUserToAddRows = false;
            this.dgvColSearch.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvColSearch.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvColSearch.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvColSearch.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvColSearch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvColSearch.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Attribute});
            this.dgvColSearch.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvColSearch.Location = new System.Drawing.Point(28, 12);
            this.dgvColSearch.MultiSelect = false;
            this.dgvColSearch.Name = "dgvColSearch";
            this.dgvColSearch.RowHeadersVisible = false;
            this.dgvColSearch.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvColSearch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvColSearch.Size = new System.Drawing.Size(200, 150);
            this.dgvColSearch.TabIndex = 13;
            this.dgvColSearch.Visible = false;
            this.dgvColSearch.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColSearch_CellDoubleClick);
            // 
            // Attribute
            // 
            this.Attribute.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Attribute.HeaderText = "Atribut";
            this.Attribute.Name = "Attribute";
            this.Attribute.ReadOnly = true;
            // 
            // FormAddRemoveColADObjUpdate
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 482);
            this.Controls.Add(this.dgvColSearch);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddRemoveColADObjUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Atributy pro zápis";
            this.Load += new System.EventHandler(this.FormAddRemoveColADObjUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttrs)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.flpOperationType.ResumeLayout(false);
            this.flpOperationType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dicErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColSearch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridView dgvAttrs;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Atribut;
        private BELLARIADesktopControlsLib.MetroPanel pnlTop;
        private RadioButton rbReplace;
        private RadioButton rbRemove;
        private RadioButton rbAdd;
        private FlowLayoutPanel flpOperationType;
        private BELLARIADesktopControlsLib.MetroPanel pnlReplace;
        private Button btnAddColumn;
        private ErrorProvider dicErrorProvider;
        private DataGridView dgvColSearch;
        private DataGridViewTextBoxColumn Attribute;
    }
}
