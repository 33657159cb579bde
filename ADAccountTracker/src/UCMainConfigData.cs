/*
 * Lists each report in UCMainManagement.Reports beside the names of the columns ReportEngines
 * gives it. The list is filled when the page loads and filled again after the report columns
 * dialog closes.
 */
using System.Linq;
using System.Windows.Forms;
using IADAccountTracker;

namespace ADAccountTracker
{
    /// <summary>The Columns page: the columns each report shows, chosen in the report columns dialog.</summary>
    public class UCMainConfigData : UserControl
    {
        private readonly ListView lvReports = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public UCMainConfigData()
        {
            lvReports.Columns.Add("Report", 220);
            lvReports.Columns.Add("Columns", 520);
            var btnColumns = new Button { Text = "Report Columns...", Dock = DockStyle.Bottom, Height = 30 };
            btnColumns.Click += (s, e) =>
            {
                using (var dialog = new FormReportColumns())
                    dialog.ShowDialog(this);
                // The list is refilled whatever the dialog returned, so columns it saved show at
                // once.
                ListColumns();
            };
            Controls.Add(lvReports);
            Controls.Add(btnColumns);
            Load += (s, e) => ListColumns();
        }

        private void ListColumns()
        {
            lvReports.Items.Clear();
            // The values of the report's column map are joined with commas, so columns A and B
            // show as "A, B".
            foreach (var report in UCMainManagement.Reports)
                lvReports.Items.Add(new ListViewItem(new[] { report.Name, string.Join(", ", ReportEngines.GetReportColumns(report.Obj, report.Feature).Values) }));
        }
    }
}
