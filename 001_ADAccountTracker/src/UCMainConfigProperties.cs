using System.Windows.Forms;
using CommonLibrary;
using IADAccountTracker;

namespace ADAccountTracker
{
    /// <summary>The Configuration page: what a double-click on a report row opens, the row actions, and the home screen's charts.</summary>
    public class UCMainConfigProperties : UserControl
    {
        public const string LoadChartKey = "UCHome_LoadChart";

        private readonly ComboBox cmbDoubleClick = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox cbRightClick = new CheckBox { Text = "Offer the actions of a report row (right-click menu and action strip)" };
        private readonly CheckBox cbLoadChart = new CheckBox { Text = "Show the account charts on the home screen" };
        private readonly Label lblStatus = new Label { AutoSize = true };

        public UCMainConfigProperties()
        {
            var table = UCMainConfig.NewTable();
            UCMainConfig.AddRow(table, "Double-click on a row:", cmbDoubleClick);
            UCMainConfig.AddRow(table, "", cbRightClick);
            UCMainConfig.AddRow(table, "", cbLoadChart);
            var btnSave = UCMainConfig.AddRow(table, "", new Button { Text = "Save" });
            UCMainConfig.AddRow(table, "", lblStatus);
            cmbDoubleClick.Items.AddRange(new object[] { "Properties", "Account Control", "Reset Password" });
            btnSave.Click += (s, e) => Save();
            Controls.Add(table);
            Load += (s, e) =>
            {
                cmbDoubleClick.SelectedItem = PropertiesPage.GetDoubleClickPref();
                cbRightClick.Checked = new DisplaySettings().isRightClickActions;
                string loadChart = Settings.ReadString(LoadChartKey);
                cbLoadChart.Checked = loadChart == "" || GF.IsTrue(loadChart) != 0;
            };
        }

        private void Save()
        {
            Settings.WriteString(PropertiesPage.DoubleClickPrefKey, (string)cmbDoubleClick.SelectedItem);
            Settings.WriteString(DisplaySettings.RightClickActionsKey, cbRightClick.Checked.ToString());
            Settings.WriteString(LoadChartKey, cbLoadChart.Checked.ToString());
            // The home screen is built anew with the chart setting.
            GF.NeedRefresh = true;
            lblStatus.Text = "Saved.";
        }
    }
}
