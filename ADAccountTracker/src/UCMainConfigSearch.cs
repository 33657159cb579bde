/*
 * Builds one tab per object type from the stored search setting when the control loads, each tab
 * with its own editor; a change in any editor enables Save. Save copies every tab's editor result
 * back into that same setting object, keyed by the type kept in the tab's Tag. It then stores the
 * setting for the current scope and disables Save again.
 */
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using GeneralLib;
using GeneralLib.DesktopControls;

namespace ADAccountTracker
{
    /// <summary>The Search page: the object picker's search settings, one page per object type.</summary>
    public class UCMainConfigSearch : UserControl
    {
        private readonly TabControl tabTypes = new TabControl { Dock = DockStyle.Fill };
        private readonly Button btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom, Height = 30, Enabled = false };
        private readonly Label lblStatus = new Label { Dock = DockStyle.Bottom, Height = 22 };
        /// <summary>
        /// Loaded on Load and reused by Save, which updates its entries in place.
        /// </summary>
        private SearchSetting setting;

        public UCMainConfigSearch()
        {
            btnSave.Click += (s, e) => Save();
            Controls.Add(tabTypes);
            Controls.Add(lblStatus);
            Controls.Add(btnSave);
            Load += (s, e) =>
            {
                setting = SearchSetting.Load(CurrentSettings._currentScope);
                foreach (var pair in setting.searchPars)
                {
                    var editor = new UCSearchSettings { Dock = DockStyle.Fill };
                    editor.LoadSettings(pair.Value);
                    editor.ChangesOccured = () => btnSave.Enabled = true;
                    var page = new TabPage(pair.Key.ToString()) { Tag = pair.Key };
                    page.Controls.Add(editor);
                    tabTypes.TabPages.Add(page);
                }
            };
        }

        private void Save()
        {
            foreach (TabPage page in tabTypes.TabPages)
                setting.searchPars[(ObjectType)page.Tag] = page.Controls.OfType<UCSearchSettings>().First().GetObjTypeSearchSetting;
            setting.Save(CurrentSettings._currentScope);
            btnSave.Enabled = false;
            lblStatus.Text = "Saved.";
        }
    }
}
