using System.ComponentModel;
using System.Windows.Forms;

namespace ADAccountTracker
{
    partial class FormAdvancedLogon
    {
        private Panel panelTop;
        private Label lblTitle;
        private Panel panelBottom;
        private Button btnOK;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label lblServer;
        private Label lblLogon;
        private Label lblDebugModeOption;
        private LinkLabel lnkRefresh;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel2;
        private Panel lstServers;
        private ComboBox cmbServer;
        private NumericUpDown num_THRESHOLD;
        private CheckBox cb_ShowAuth;
        private RadioButton radioButton2;
        private CheckBox cb_DebugMode;
        private RadioButton radioButton1;
        private Panel panel3;
        private Button btnCancel;
        private BackgroundWorker backgroundWorker1;
        private ErrorProvider errProvider;
    }
}
