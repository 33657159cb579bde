/*
 * Edits the managed scopes in a grid loaded from DomainSettings when the page loads. ScopeOf reads
 * each row's five cells back into a ScopeManagement. Add, Remove and Check change only the grid,
 * including the controller that Check fills in, until Save stores the rows. Priority saves first
 * and then hands the stored scopes to the priority dialog. The two Work buttons set the current
 * scope in CurrentSettings and raise GF.NeedRefresh, so FormStartup builds its home screen anew
 * the next time it shows it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using GeneralLib;
using Helper;

namespace ADAccountTracker
{
    /// <summary>
    /// The Domains page: the managed domains and scopes (domain, scope DN, controller, user name,
    /// password), added, removed, checked against their controller, put in priority order, and the
    /// one the screens work in.
    /// </summary>
    public class UCMainConfigDomain : UserControl
    {
        private readonly DataGridView dgvScopes = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.Color.White };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly Label lblStatus = new Label { Dock = DockStyle.Bottom, Height = 22 };

        public UCMainConfigDomain()
        {
            foreach (var name in new[] { "Domain", "Scope", "Controller", "User name", "Password" })
                dgvScopes.Columns.Add(name.Replace(" ", ""), name);
            dgvScopes.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvScopes.CellFormatting += (s, e) =>
            {
                // Only the display is masked, at the same length: "secret" shows as "******". The
                // cell keeps the real text, and ScopeOf reads that text.
                if (e.ColumnIndex == 4 && e.Value != null) e.Value = new string('*', e.Value.ToString().Length);
            };
            // A new row starts with the domain name that LoadScopes recorded, plus empty fields.
            AddButton("Add", (s, e) => dgvScopes.Rows.Add(CurrentSettings.LocalDomainName, "", "", "", ""));
            // The rows leave the grid only; the stored list is unchanged until Save.
            AddButton("Remove", (s, e) => { foreach (DataGridViewRow row in dgvScopes.SelectedRows) dgvScopes.Rows.Remove(row); });
            AddButton("Check", (s, e) => CheckSelected());
            AddButton("Save", (s, e) => Save());
            AddButton("Priority...", (s, e) => EditPriority());
            AddButton("Work in this scope", (s, e) => UseSelected());
            AddButton("Work in this domain", (s, e) => Use(null));
            Controls.Add(dgvScopes);
            Controls.Add(lblStatus);
            // Added last, the button strip docks first at the bottom, with the status line above
            // it.
            Controls.Add(pnlButtons);
            Load += (s, e) => LoadScopes();
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            pnlButtons.Controls.Add(button);
        }

        private void LoadScopes()
        {
            try
            {
                // This records the name for new rows and the status text. If the lookup throws,
                // its message is shown, the earlier name stays, and the scopes still load.
                CurrentSettings.LocalDomainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
            dgvScopes.Rows.Clear();
            foreach (var scope in DomainSettings.Load().Scopes)
                dgvScopes.Rows.Add(scope.DomainName, scope.Scope, scope.ConnectedDC, scope.Username, scope.Password);
        }

        private static ScopeManagement ScopeOf(DataGridViewRow row)
        {
            // Convert.ToString turns a null cell into "", so the checks below compare with "" and
            // never meet null.
            Func<int, string> cell = i => Convert.ToString(row.Cells[i].Value).Trim();
            return new ScopeManagement { DomainName = cell(0), Scope = cell(1), ConnectedDC = cell(2), Username = cell(3), Password = cell(4) };
        }

        /// <summary>The scope of the selected row, or null with the reason in the status line when a field is empty.</summary>
        private ScopeManagement SelectedScope()
        {
            if (dgvScopes.CurrentRow == null)
            {
                lblStatus.Text = "Choose a scope.";
                return null;
            }
            var scope = ScopeOf(dgvScopes.CurrentRow);
            // The controller and password may be empty; Check fills in the controller.
            if (scope.DomainName == "" || scope.Scope == "" || scope.Username == "")
            {
                lblStatus.Text = "Fill in the domain, the scope and the user name.";
                return null;
            }
            return scope;
        }

        /// <summary>Binds the scope: its connected controller is filled in when it answers.</summary>
        private void CheckSelected()
        {
            var scope = SelectedScope();
            if (scope == null)
                return;
            string message, connectedDC;
            bool ok = ServiceHelpUtil.CheckScopeStatus(scope, out message, out connectedDC);
            if (ok)
                dgvScopes.CurrentRow.Cells[2].Value = connectedDC;
            // On success the status shows the message alone; on failure it is prefixed.
            lblStatus.Text = (ok ? "" : "Not connected: ") + message;
        }

        private void Save()
        {
            var settings = new DomainSettings();
            // The list is built from the grid alone, and rows with an empty scope are left out. An
            // added row whose scope is blank is therefore not stored, and the count below leaves
            // it out.
            settings.Scopes.AddRange(dgvScopes.Rows.Cast<DataGridViewRow>().Select(ScopeOf).Where(s => s.Scope != ""));
            settings.Save();
            lblStatus.Text = settings.Scopes.Count + " scope(s) saved.";
        }

        /// <summary>Puts the saved scopes in their priority order with the scope management dialog, which saves them.</summary>
        private void EditPriority()
        {
            // Saving first stores the grid's unsaved edits, so the dialog orders what the grid
            // shows.
            Save();
            var current = new ScopeManagement();
            // Only each scope's domain and scope DN go to the dialog.
            current.Scopes.AddRange(DomainSettings.Load().Scopes.Select(s => new ScopeType { DomainName = s.DomainName, Scope = s.Scope }));
            using (var dialog = new FormNewScopeManagement("Scope Priority"))
            {
                dialog.SetToUI(current);
                // The grid reloads only on OK; after a cancel it keeps its rows as they are.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadScopes();
            }
        }

        private void UseSelected()
        {
            var scope = SelectedScope();
            if (scope != null)
                Use(scope);
        }

        /// <summary>Makes the scope (none: the machine's domain) the one the screens work in.</summary>
        private void Use(ScopeManagement scope)
        {
            // A null scope clears both settings, and FormStartup then reports the domain as
            // "local".
            CurrentSettings.currentScopeMgmt = scope;
            CurrentSettings._currentScope = scope == null ? null : scope.Scope;
            IADAccountTracker.GF.NeedRefresh = true;
            lblStatus.Text = "Working in " + (scope == null ? "the domain " + CurrentSettings.LocalDomainName : scope.Scope);
        }
    }
}
