/*
 * Lays out the page as label-and-control rows. It fills the three preference controls from storage
 * when the control loads, and writes them back only when Save is pressed. The tab buttons work
 * apart from Save: each opens a modal dialog, and the tab-list dialog's result is stored as soon
 * as it closes with OK. Save also sets the refresh flag and reports on the status label.
 */
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using GeneralLib.DesktopControls;
using IADAccountTracker;

namespace ADAccountTracker
{
    /// <summary>The Configuration page: what a double-click on a report row opens, the row actions, and the home screen's charts.</summary>
    public class UCMainConfigProperties : UserControl
    {
        /// <summary>
        /// Settings key of the chart preference, read on Load and written by Save.
        /// </summary>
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
            UCMainConfig.AddRow(table, "Property tabs:", new Button { Text = "User accounts...", AutoSize = true }).Click += (s, e) => EditTabs(ObjectType.User);
            UCMainConfig.AddRow(table, "", new Button { Text = "Computer accounts...", AutoSize = true }).Click += (s, e) => EditTabs(ObjectType.Computer);
            UCMainConfig.AddRow(table, "", new Button { Text = "Tab list of user accounts...", AutoSize = true }).Click += (s, e) => EditTabList();
            // On Load the stored double-click preference is matched against these exact strings; a
            // value not among them leaves nothing selected.
            cmbDoubleClick.Items.AddRange(new object[] { "Properties", "Account Control", "Reset Password" });
            btnSave.Click += (s, e) => Save();
            Controls.Add(table);
            Load += (s, e) =>
            {
                cmbDoubleClick.SelectedItem = PropertiesPage.GetDoubleClickPref();
                cbRightClick.Checked = new DisplaySettings().isRightClickActions;
                string loadChart = Settings.ReadString(LoadChartKey);
                // An empty stored value leaves the box checked; any other value checks it only
                // when GF.IsTrue returns non-zero.
                cbLoadChart.Checked = loadChart == "" || GF.IsTrue(loadChart) != 0;
            };
        }

        private void EditTabs(ObjectType objType)
        {
            using (var dialog = new FormAttrConfig(objType))
                dialog.ShowDialog(this);
        }

        /// <summary>The order and names of the user accounts' tabs, each keeping its attributes.</summary>
        private void EditTabList()
        {
            // Each tab becomes a name-to-attribute-list entry, with its properties joined by ", ";
            // two tabs with the same name would make ToDictionary throw.
            using (var conf = new ADPropertiesConfiguration(true))
            using (var dialog = new FormAttrTab(conf.GetTabs().ToDictionary(t => t.Name, t => string.Join(", ", t.Properties))))
            {
                // Only OK stores the edited tabs; Cancel leaves them as they were.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    conf.SetTabs(dialog.Tabs);
            }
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
