/*
 * Lets the user edit an ordered list of named tabs, each paired with a string value, in a modal
 * dialog. The constructor fills a ListView from a dictionary, with names as item text and values
 * in each item's Tag. The Add, Remove, Up, Down and Edit handlers change that list in place.
 * In-place renames are checked in the AfterLabelEdit handler for invalid characters and for names
 * that clash when case is ignored. The Paint handler, which the selection-change handler also
 * calls, sets which buttons are enabled, and Tabs rebuilds a dictionary from the list in its
 * current order.
 */
namespace ADAccountTracker
{
    using ADAccountTracker.Properties;
    using BELLARIADesktopControlsLib;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public class FormAttrTab : FormBase
    {
        private IContainer components = null;
        /// <summary>
        /// Each item's Text is a tab name and its Tag the value paired with it; only one item can
        /// be selected, so handlers read SelectedItems[0].
        /// </summary>
        private ListView lvTabs;
        private ColumnHeader chName;
        private Button btnAdd;
        private Button btnDown;
        private Button btnEdit;
        private Button btnRemove;
        private Button btnUp;
        /// <summary>
        /// Pressing it sets the form's result to OK before btnOK_Click runs, and that handler may
        /// reset it.
        /// </summary>
        private Button ibcOK;
        private Button ibcCancel;

        /// <summary>
        /// InitializeComponent must run first because the list and buttons are null until it
        /// creates them. A null dictionary leaves the list empty, and OK is refused until a tab is
        /// added.
        /// </summary>
        public FormAttrTab(Dictionary<string, string> tabs)
        {
            this.InitializeComponent();
            if (tabs != null)
            {
                foreach (KeyValuePair<string, string> pair in tabs)
                {
                    ListViewItem item = new ListViewItem(pair.Key);
                    item.Tag = pair.Value;
                    this.lvTabs.Items.Add(item);
                }
            }
            this.ibcOK.DialogResult = DialogResult.OK;
            this.ibcCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.ibcOK;
            this.CancelButton = this.ibcCancel;
        }

        /// <summary>
        /// Passing -1 checks every item, since no item in the list has that index. For example,
        /// with "Users" at index 0, ContainsTab("users", 0) is false but ContainsTab("users", -1)
        /// is true.
        /// </summary>
        private bool ContainsTab(string name, int exceptIndex)
        {
            foreach (ListViewItem item in this.lvTabs.Items)
            {
                if (item.Index != exceptIndex && string.Equals(item.Text, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = "New Tab";
            int number = 1;
            // Tries "New Tab", then "New Tab 1", "New Tab 2" and so on until no name matches
            // ignoring case.
            while (this.ContainsTab(name, -1))
            {
                name = "New Tab " + number++;
            }
            ListViewItem item = new ListViewItem(name);
            item.Tag = string.Empty;
            this.lvTabs.Items.Add(item);
            // Selecting the new item raises SelectedIndexChanged, which refreshes which buttons
            // are enabled.
            this.lvTabs.SelectedItems.Clear();
            item.Selected = true;
            item.EnsureVisible();
            this.btnAdd.Select();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click only moves focus back to the button.
            if (this.lvTabs.SelectedItems.Count > 0)
            {
                int index = this.lvTabs.SelectedItems[0].Index;
                this.lvTabs.Items.RemoveAt(index);
                if (this.lvTabs.Items.Count > 0)
                {
                    // Selects the item that moved into the removed slot, or the new last item when
                    // the last one was removed; for example removing index 4 of 5 selects index 3.
                    this.lvTabs.Items[Math.Min(index, this.lvTabs.Items.Count - 1)].Selected = true;
                }
            }
            this.btnRemove.Select();
        }

        public Dictionary<string, string> Tabs
        {
            get
            {
                // Keys are case-sensitive here, but ContainsTab compares ignoring case; on a
                // case-only duplicate the first item in list order wins.
                Dictionary<string, string> tabs = new Dictionary<string, string>();
                foreach (ListViewItem item in this.lvTabs.Items)
                {
                    if (!tabs.ContainsKey(item.Text))
                    {
                        // Tabs added in this dialog carry an empty string as value, and a missing
                        // or non-string Tag also maps to empty.
                        tabs.Add(item.Text, (item.Tag as string) ?? string.Empty);
                    }
                }
                return tabs;
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (this.lvTabs.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvTabs.SelectedItems[0];
                int index = item.Index;
                if (index > 0)
                {
                    // Removing and reinserting the same item moves it without copying its Tag;
                    // selection is restored because the move drops it.
                    this.lvTabs.Items.RemoveAt(index);
                    this.lvTabs.Items.Insert(index - 1, item);
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
            this.btnUp.Select();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (this.lvTabs.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvTabs.SelectedItems[0];
                int index = item.Index;
                if (index < this.lvTabs.Items.Count - 1)
                {
                    // The bound check leaves the last item in place; in a list of three, only
                    // indices 0 and 1 can move down.
                    this.lvTabs.Items.RemoveAt(index);
                    this.lvTabs.Items.Insert(index + 1, item);
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
            this.btnDown.Select();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Case-only duplicates collapse, but the first copy stays, so the count is zero only
            // when the list itself is empty.
            Dictionary<string, string> tabs = this.Tabs;
            if (tabs.Count == 0)
            {
                MessageBox.Show("Add at least one tab.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Resetting DialogResult keeps the dialog open after the OK button had set it to
                // OK.
                this.DialogResult = DialogResult.None;
            }
            this.ibcOK.Select();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.lvTabs.SelectedItems.Count > 0)
            {
                // BeginEdit only works once the list has focus and LabelEdit is true.
                this.lvTabs.Focus();
                // The new text is checked in lvTabs_AfterLabelEdit when the edit ends.
                this.lvTabs.SelectedItems[0].BeginEdit();
            }
        }

        private void lvTabs_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A null label means the edit was cancelled or the text left unchanged, so nothing is
            // validated.
            if (e.Label == null)
            {
                // Cancelling here keeps the item's current text.
                e.CancelEdit = true;
                return;
            }
            // Rejects control and format characters and \ / : ; * ? " < > |, and the + also
            // rejects an empty label.
            Regex regex = new Regex(@"^[^\p{C}\\/:;*\?""<>|]+$");
            // For example, "Sales/EU" fails because of the slash, while "Sales EU" passes.
            if (!regex.IsMatch(e.Label))
            {
                MessageBox.Show("The tab name is empty or contains invalid characters.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling puts back the previous name, and the user has to start editing again
                // to retry.
                e.CancelEdit = true;
            }
            else
            {
                // Passing the edited item's index keeps the name from clashing with itself, so
                // re-entering the current name in another case is accepted.
                bool flag = this.ContainsTab(e.Label, e.Item);
                if (flag)
                {
                    MessageBox.Show("A tab with this name already exists.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                }
            }
        }

        private void lvTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The paint handler does not read its PaintEventArgs, so passing null works; making it
            // read e would throw on every selection change.
            this.FormAttrTab_Paint(sender, null);
        }

        private void FormAttrTab_Paint(object sender, PaintEventArgs e)
        {
            // Button states are recomputed on every paint and on every selection change.
            int index = this.lvTabs.SelectedIndices.Count > 0 ? this.lvTabs.SelectedIndices[0] : -1;
            this.btnRemove.Enabled = index >= 0;
            this.btnEdit.Enabled = index >= 0;
            // Up needs an item above, Down an item below; with nothing selected both stay
            // disabled.
            this.btnUp.Enabled = index > 0;
            // With three items and index 2 selected, Remove, Edit and Up are enabled, while Down
            // is off because 2 < 2 fails.
            this.btnDown.Enabled = index >= 0 && index < this.lvTabs.Items.Count - 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LabelEdit must stay true for btnEdit_Click and in-place renames, and MultiSelect false
        /// keeps at most one item selected. HideSelection false keeps the selection visible while a
        /// button has focus. The list is anchored on all sides so it grows with the window, while
        /// the buttons stay at the right. Cancel has no Click handler and closes the dialog only
        /// through the DialogResult the constructor gives it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvTabs = new ListView();
            this.chName = new ColumnHeader();
            this.btnAdd = new Button();
            this.btnEdit = new Button();
            this.btnRemove = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.ibcOK = new Button();
            this.ibcCancel = new Button();
            this.SuspendLayout();
            this.lvTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvTabs.BorderStyle = BorderStyle.FixedSingle;
            this.lvTabs.Columns.AddRange(new ColumnHeader[] { this.chName });
            this.lvTabs.FullRowSelect = true;
            this.lvTabs.HideSelection = false;
            this.lvTabs.LabelEdit = true;
            this.lvTabs.Location = new Point(12, 12);
            this.lvTabs.MultiSelect = false;
            this.lvTabs.Name = "lvTabs";
            this.lvTabs.Size = new Size(240, 237);
            this.lvTabs.TabIndex = 0;
            this.lvTabs.UseCompatibleStateImageBehavior = false;
            this.lvTabs.View = View.Details;
            this.lvTabs.AfterLabelEdit += new LabelEditEventHandler(this.lvTabs_AfterLabelEdit);
            this.lvTabs.SelectedIndexChanged += new EventHandler(this.lvTabs_SelectedIndexChanged);
            this.chName.Text = "Tab Name";
            this.chName.Width = 215;
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Location = new Point(258, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(100, 29);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEdit.Location = new Point(258, 47);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(100, 29);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemove.Location = new Point(258, 82);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(100, 29);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnUp.Location = new Point(258, 117);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(100, 29);
            this.btnUp.TabIndex = 4;
            this.btnUp.Text = "&Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            this.btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDown.Location = new Point(258, 152);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(100, 29);
            this.btnDown.TabIndex = 5;
            this.btnDown.Text = "&Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            this.ibcOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ibcOK.Location = new Point(152, 259);
            this.ibcOK.Name = "ibcOK";
            this.ibcOK.Size = new Size(100, 29);
            this.ibcOK.TabIndex = 10;
            this.ibcOK.Text = @"&OK";
            this.ibcOK.UseVisualStyleBackColor = true;
            this.ibcOK.Click += new EventHandler(this.btnOK_Click);
            this.ibcCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ibcCancel.Location = new Point(258, 259);
            this.ibcCancel.Name = "ibcCancel";
            this.ibcCancel.Size = new Size(100, 29);
            this.ibcCancel.TabIndex = 11;
            this.ibcCancel.Text = @"&Cancel";
            this.ibcCancel.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AcceptButton = this.ibcOK;
            this.CancelButton = this.ibcCancel;
            this.ClientSize = new Size(370, 300);
            this.Controls.Add(this.lvTabs);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.ibcCancel);
            this.Controls.Add(this.ibcOK);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Icon = Resources.ASNTool;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(0x17c, 0x12c);
            this.Name = "FormAttrTab";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Tabs";
            this.Paint += new PaintEventHandler(this.FormAttrTab_Paint);
            this.ResumeLayout(false);
        }
    }
}
