using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ADAccountTracker.Business.ObjectHelpers;
using ADAccountTracker.DataAccessLayer;

namespace ADAccountTracker
{
    /// <summary>The controls and data of FormSchedules: the grid's columns, the add button, and the store the list is kept in.</summary>
    public partial class FormSchedules
    {
        private Panel pnlTop;
        private Label lblTitle;
        private DataGridView dgvAlerts;
        private Panel pnlBottom;
        private BELLARIADesktopControlsLib.ButtonExt btnClose;
        private ToolTip toolTip;
        private Button btnNewSchedule;

        private readonly DataAccess _dataAccess = new DataAccess();
        private Alerts _lBusiness;

        private XElement _xmlData
        {
            get { return _dataAccess.Data; }
        }

        private XElement _xmlDataTest
        {
            get { return _dataAccess.DataTest; }
        }

        private static readonly string[] Frequencies = { "", "Daily", "Weekly", "Monthly", "Quarterly", "Semi-annually", "Annually" };

        /// <summary>The grid's columns (select 0, edit 3), the add button, and the schedules of the store.</summary>
        private void AddScheduleControls()
        {
            // The headers' large font needs the row's height under Mono, which does not grow it.
            dgvAlerts.ColumnHeadersHeight = 34;
            dgvAlerts.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "", Width = 30 });
            dgvAlerts.Columns.Add("Name", "Name");
            dgvAlerts.Columns.Add("Email", "Email");
            dgvAlerts.Columns.Add(new DataGridViewButtonColumn { HeaderText = "", Text = "Edit", UseColumnTextForButtonValue = true, Width = 60 });
            foreach (string column in new[] { "Days", "Frequency", "Time", "Recipients", "OU" })
                dgvAlerts.Columns.Add(column, column);
            btnNewSchedule = new Button { Text = "&Add", Location = new System.Drawing.Point(670, 8), Size = new System.Drawing.Size(128, 64) };
            btnNewSchedule.Click += btnNewSchedule_Click;
            pnlBottom.Controls.Add(btnNewSchedule);
            _lBusiness = _dataAccess.FillXmlList_Schedules(FormStartup.SESSION_MODEL.TestMode);
        }

        private void LoadAlerts()
        {
            dgvAlerts.Rows.Clear();
            foreach (Alert alert in _lBusiness)
                dgvAlerts.Rows.Add(false, alert.Name, alert.Email, null, alert.DaysMax == null ? alert.DaysMin + "+" : alert.DaysMin + "-" + alert.DaysMax,
                    Frequencies[alert.Frequency < Frequencies.Length ? alert.Frequency : 0], string.Format("{0:00}:{1:00}", alert.Hour, alert.Minute), alert.Recipients, alert.OU);
        }

        /// <summary>Writes the values to the element's attributes; a null value removes its attribute.</summary>
        private void ApplyValues(XElement element, ELet values)
        {
            foreach (var value in values.Values)
                element.SetAttributeValue(value.Key, value.Value);
        }
    }
}
