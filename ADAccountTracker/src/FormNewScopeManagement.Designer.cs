namespace ADAccountTracker
{
    partial class FormNewScopeManagement
    {
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.ListBox lstScopePriority;
        private System.Windows.Forms.TextBox txtScope;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ProgressBar prbStatus;
        private System.Windows.Forms.Label lblStatusDetails;
        private System.ComponentModel.BackgroundWorker bgwScope;

        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lstScopePriority = new System.Windows.Forms.ListBox();
            this.txtScope = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.prbStatus = new System.Windows.Forms.ProgressBar();
            this.lblStatusDetails = new System.Windows.Forms.Label();
            this.bgwScope = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // pnlHeader, lblHeader
            // 
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(520, 44);
            this.pnlHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHeader_Paint);
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.lblHeader.Location = new System.Drawing.Point(10, 8);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(500, 28);
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeader_Paint);
            // 
            // lstScopePriority: the scope definitions in their priority order; txtScope: the DN Add adds
            // 
            this.lstScopePriority.DisplayMember = "Text";
            this.lstScopePriority.Location = new System.Drawing.Point(12, 56);
            this.lstScopePriority.Name = "lstScopePriority";
            this.lstScopePriority.Size = new System.Drawing.Size(390, 160);
            this.txtScope.Location = new System.Drawing.Point(12, 226);
            this.txtScope.Name = "txtScope";
            this.txtScope.Size = new System.Drawing.Size(390, 20);
            // 
            // panel1: the buttons
            // 
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnUp, this.btnDown, this.btnRemove, this.btnAdd, this.btnOk });
            this.panel1.Location = new System.Drawing.Point(410, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(100, 192);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            System.Windows.Forms.Button[] buttons = { this.btnUp, this.btnDown, this.btnRemove, this.btnAdd, this.btnOk };
            string[] texts = { "Up", "Down", "Remove", "Add", "OK" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new System.Drawing.Point(0, i == 4 ? 162 : i * 36 + (i == 3 ? 18 : 0));
                buttons[i].Name = "btn" + texts[i];
                buttons[i].Size = new System.Drawing.Size(100, 30);
                buttons[i].Text = texts[i];
            }
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // prbStatus, lblStatusDetails: shown while the scopes are saved
            // 
            this.prbStatus.Location = new System.Drawing.Point(12, 258);
            this.prbStatus.Name = "prbStatus";
            this.prbStatus.Size = new System.Drawing.Size(498, 16);
            this.prbStatus.Visible = false;
            this.lblStatusDetails.Location = new System.Drawing.Point(12, 278);
            this.lblStatusDetails.Name = "lblStatusDetails";
            this.lblStatusDetails.Size = new System.Drawing.Size(498, 20);
            // 
            // bgwScope
            // 
            this.bgwScope.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwScope_DoWork);
            this.bgwScope.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwScope_RunWorkerCompleted);
            // 
            // FormNewScopeManagement
            // 
            this.ClientSize = new System.Drawing.Size(520, 306);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.pnlHeader, this.lstScopePriority, this.txtScope, this.panel1, this.prbStatus, this.lblStatusDetails });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewScopeManagement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scope Management";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
