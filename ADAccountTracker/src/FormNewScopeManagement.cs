/*
 * Runs a dialog where the user builds an ordered list of scope definitions (a container DN and its
 * domain), reorders or removes them, and saves them through ADSearch.SetScopeDefitinition on a
 * background worker. Each list entry keeps its ScopeType in Tag and shows it through ToString;
 * SetToUI fills the list and GetFromUI reads the Tags back in list order. Saving copies the list
 * on the UI thread, runs the store on the worker, and posts progress text back with BeginInvoke.
 * The completion handler resets the status controls and sets DialogResult to OK only when the
 * store finished without error or cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BELLARIADesktopControlsLib;
using CommonLibrary;
using BELLARIAExportLib;
using GeneralLib;

namespace ADAccountTracker
{
    public partial class FormNewScopeManagement : FormBase
    {
        #region Constructor / Destructor

        public FormNewScopeManagement(string headertext)
        {
            InitializeComponent();

            // A null or empty header falls back to the default title.
            lblHeader.Text = string.IsNullOrEmpty(headertext) ? "New Scope Management Configuration" : headertext;
        }

        #endregion

        #region Control Event Handlers

        /// <summary>Saves the scopes in their order; the dialog closes once they are saved.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws while the worker is busy, so repeated clicks during a save are
            // ignored; the progress callback is invoked from the worker thread, hence BeginInvoke
            // to touch the label.
            if (!this.bgwScope.IsBusy)
                SaveScope(text => this.BeginInvoke((MethodInvoker)(() => SetProgressText(text))));
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddScopeDefinition(null);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            int selectedItemIndex = this.lstScopePriority.SelectedIndex;

            // Index 0 cannot move up and -1 means no selection; for example, the item at index 2
            // is removed and reinserted at index 1.
            if (selectedItemIndex > 0)
            {
                int indexToSwap = selectedItemIndex - 1;
                object selectedItem = this.lstScopePriority.SelectedItem;
                this.lstScopePriority.Items.Remove(selectedItem);
                this.lstScopePriority.Items.Insert(indexToSwap, selectedItem);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            int selectedItemIndex = this.lstScopePriority.SelectedIndex;

            // The last item cannot move down; with three items, index 1 is removed, leaving two,
            // and reinserted at index 2, so it becomes last.
            if (selectedItemIndex >= 0 && selectedItemIndex < this.lstScopePriority.Items.Count - 1)
            {
                int indexToSwap = selectedItemIndex + 1;
                object selectedItem = this.lstScopePriority.SelectedItem;
                this.lstScopePriority.Items.Remove(selectedItem);
                this.lstScopePriority.Items.Insert(indexToSwap, selectedItem);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.lstScopePriority.SelectedIndex >= 0)
                this.lstScopePriority.Items.RemoveAt(this.lstScopePriority.SelectedIndex);
        }
     
        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            // Alpha 0x80 of 255 makes the gray half transparent; the lines run along the label's
            // top edge and down its left edge.
            using (var pen = new Pen(Color.FromArgb(0x80, Color.Gray), 2))
            {
                int x1 = 0;
                int y1 = 0;
                int x2 = this.lblHeader.Right;
                int y2 = y1;

                int x3 = 0;
                int y3 = 0;
                int x4 = x3;
                int y4 = this.lblHeader.Bottom;

                e.Graphics.DrawLine(pen, x1, y1, x2, y2);
                e.Graphics.DrawLine(pen, x3, y3, x4, y4);
            }
        }

        private void pnlHeader_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(Color.FromArgb(0x80, Color.Gray), 2))
            {
                int x1 = 0;
                int y1 = this.pnlHeader.Bottom - 1;
                int x2 = this.lblHeader.Right;
                int y2 = y1;

                // Width - 1 is the last visible pixel column, so this line traces the panel's
                // right edge, and the first line traces its bottom.
                int x3 = this.pnlHeader.Width - 1;
                int y3 = 0;
                int x4 = x3;
                int y4 = this.pnlHeader.Bottom;

                e.Graphics.DrawLine(pen, x1, y1, x2, y2);
                e.Graphics.DrawLine(pen, x3, y3, x4, y4);
            }
        }
        #endregion

        #region Private Implementation
        #region Init UI


        public ScopeManagement GetFromUI()
        {
            // Only Scopes is filled; DomainName, Scope, ConnectedDC and the credentials stay
            // unset.
            ScopeManagement scope = new ScopeManagement();

		scope.Scopes.Clear();
            foreach (ListViewItem item in lstScopePriority.Items)
            {
                scope.Scopes.Add((ScopeType)item.Tag);
            }
            
            return scope;
        }

        public void SetToUI(ScopeManagement scopeManagement)
        {
            // Clearing first keeps repeated calls from duplicating entries.
            lstScopePriority.Items.Clear();
            foreach (ScopeType scopeType in scopeManagement.Scopes)
            {
                this.AddScopeDefinition(scopeType);
            }
        }
        #endregion

        /// <summary>Lists a scope definition; with none, the one whose DN is typed in the box below the list.</summary>
        private void AddScopeDefinition(ScopeType scopeType)
        {
            // A null argument means the Add button: the DN comes from the text box, and blank text
            // adds nothing. If ParseDomainDnFromDN returns "DC=corp,DC=example", the replacements
            // turn it into "corp.example".
            if (scopeType == null)
            {
                string dn = this.txtScope.Text.Trim();
                if (dn == "")
                    return;
                scopeType = new ScopeType { Scope = dn, DomainName = GeneralLib.ADUtil.LDAPUtil.ParseDomainDnFromDN(dn).Replace("DC=", "").Replace(",", ".") };
                this.txtScope.Clear();
            }
            // Items.Add returns the new index, so the new entry becomes selected and Up, Down and
            // Remove act on it.
            this.lstScopePriority.SelectedIndex = this.lstScopePriority.Items.Add(new ListViewItem(scopeType.ToString()) { Tag = scopeType });
        }

        #region Validation
        private bool UIValidation()
        {
            return true;
        }
        #endregion

        #region scope manipulation
        public void SaveScope(ProgressDelegate progress)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The worker receives a single argument object, so the data travels as a one-element
            // array that DoWork unpacks from index 0. The ScopeTypes are collected here because
            // the worker thread must not read the list control.
            SaveScopeWithProgress[] parameter = new SaveScopeWithProgress[1];

            SaveScopeWithProgress scopeWithProgress = new SaveScopeWithProgress();
            scopeWithProgress.ScopeDefinition = new List<ScopeType>();
            scopeWithProgress.Progress = progress;

            foreach (ListViewItem listItem in this.lstScopePriority.Items)
            {
                ScopeType scopeType = (ScopeType) listItem.Tag;
                scopeWithProgress.ScopeDefinition.Add(scopeType);
            }

            parameter[0] = scopeWithProgress;

            // A marquee bar shows work of unknown length until the completion handler resets it.
            this.prbStatus.Style = ProgressBarStyle.Marquee;
            this.prbStatus.MarqueeAnimationSpeed = 30;
            this.prbStatus.Visible = true;

            this.bgwScope.RunWorkerAsync(parameter);
        }

        private void SetProgressText(string progressText)
        {
            // Null clears the label; the completion handler passes null.
            if (progressText != null)
                this.lblStatusDetails.Text = progressText;
            else
                this.lblStatusDetails.Text = "";
        }
        #endregion
        #endregion

        #region background Worker

        private void bgwScope_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveScopeWithProgress[] parameter = (SaveScopeWithProgress[]) e.Argument;
            SaveScopeWithProgress scopeWithProgress = parameter[0];

            // This runs off the UI thread; any exception thrown here reaches the completion
            // handler as e.Error.
            ADSearch.SetScopeDefitinition(scopeWithProgress.ScopeDefinition, scopeWithProgress.Progress);
        }

        private void bgwScope_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetProgressText(null);
            this.prbStatus.ForeColor = Color.Blue;
            this.prbStatus.Style = ProgressBarStyle.Blocks;
            this.prbStatus.MarqueeAnimationSpeed = 0;
            this.prbStatus.Value = this.prbStatus.Maximum;
            this.prbStatus.Visible = false;
            Cursor.Current = Cursors.Default;

            // Pending messages, such as repainting the now hidden bar, are processed before any
            // message box blocks the thread.
            Application.DoEvents();

            // On an error the message box appears and the dialog stays open; a cancellation is
            // only traced.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.ToString());
            }
            else
            {
                if (e.Cancelled)
                {
                    Trace.WriteLine("Save Scope : UI thread says this thread has been cancelled");
                }
                else
                {
                    Trace.WriteLine("Save Scope : UI thread says this thread has been completed");
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }

        }
        #endregion

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
