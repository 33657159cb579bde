/*
 * A dialog that edits which Active Directory attributes appear on which tab for one account type.
 * The constructor reads tabs from an ADPropertiesConfiguration and shows each tab three ways at
 * once: a tab page built by FillTabPage, an entry in cmbTabs, and a dgvAttrs row holding the tab
 * name and its comma-joined attributes. lbTemplate lists every available attribute. Clicking a
 * grid row loads that tab's attributes into lbProperties, and Add tab writes lbProperties back to
 * the page, the combo and the grid. Save stores the grid rows through SetTabs and closes with OK,
 * while Restore default resets the stored configuration and rebuilds all three views from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib.DesktopControls;
using BELLARIADesktopControlsLib;
using System.Linq;

namespace ADAccountTracker
{
    /// <summary>
    /// The pMain panel that hosts every control is used in InitializeComponent but not declared
    /// here, so it is inherited from FormBase.
    /// </summary>
    public class FormAttrConfig : FormBase
    {
        /// <summary>
        /// Fixed at construction; every ADPropertiesConfiguration this form opens is built from it,
        /// so all loads and saves hit the same user or non-user configuration.
        /// </summary>
        private readonly ObjectType objType;

        #region CTor
        /// <summary>
        /// InitializeComponent has to run first, since every later line touches dgvAttrs, tcMain or
        /// cmbTabs.
        /// </summary>
        public FormAttrConfig(ObjectType objType)
        {
            InitializeComponent();

            this.objType = objType;

            // ADTab keeps its own AllCells mode, which takes precedence over the grid-wide
            // setting, so only the Properties column stretches to fill the remaining width.
            dgvAttrs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Copies the current header style instead of changing it in place, then assigns the
            // copy back so the bold font takes effect.
            var cStyle = new DataGridViewCellStyle(dgvAttrs.ColumnHeadersDefaultCellStyle);
            cStyle.Font = new Font(cStyle.Font, FontStyle.Bold);
            dgvAttrs.ColumnHeadersDefaultCellStyle = cStyle;

            // The "g" format yields the enum member name, e.g. ObjectType.User gives "Tabs
            // configuration for User account".
            Text = string.Format("Tabs configuration for {0} account", objType.ToString("g"));

            // The flag passed in is true only for user accounts; every other ObjectType loads the
            // non-user configuration.
            using (var conf = new ADPropertiesConfiguration(objType == ObjectType.User))
            {
                // Pages and combo entries come from GetTabs, while the grid rows below come from
                // GetAllProperties, so the two sources must agree for the three views to line up.
                foreach (var t in conf.GetTabs())
                {
                    TabPage page = new TabPage(t.Name)
                    {
                        Name = t.Name
                    };
                    tcMain.TabPages.Add(page);
                    FillTabPage(page, t.Properties);
                    cmbTabs.Items.Add(t.Name);
                }

                // Each key becomes column 0 of a row; btnAddTab_Click matches rows by that text,
                // and Save sends it back as the tab name.
                var prps = conf.GetAllProperties();
                foreach (var item in prps)
                {
                    List<String> lst = new List<string>(item.Value);
                    // Each property list is shown as one cell, e.g. ["cn", "mail"] becomes "cn,
                    // mail".
                    dgvAttrs.Rows.Add(item.Key, string.Join(", ", lst));
                }


                // Runs inside the using block but does not use conf; it reads its own
                // ADProperties.
                PopulateTemplate();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Clears lbTemplate before refilling it, so repeated calls never duplicate entries.
        /// Because lbTemplate is Sorted, items appear in sorted order whatever order the keys come
        /// in. Other handlers read these items back as ADPropertyParameters, so the keys are
        /// expected to be of that type.
        /// </summary>
        private void PopulateTemplate()
        {
            using (ADProperties prps = new ADProperties())
            {
                lbTemplate.Items.Clear();

                foreach (var item in prps.Keys)
                {
                    lbTemplate.Items.Add(item);
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Moves the template selection into lbProperties, the list that btnAddTab_Click turns into
        /// a tab's attributes. Because lbProperties is Sorted, the added items land in sorted
        /// position.
        /// </summary>
        private void btnAddAttr_Click(object sender, EventArgs e)
        {
            // Adds the selected template items as they are, without checking whether they are
            // already listed.
            lbProperties.Items.AddRange(lbTemplate.SelectedItems.Cast<object>().ToArray());
        }

        /// <summary>
        /// The combo text names the tab and lbProperties supplies its attributes. A name already in
        /// the combo takes the overwrite path, and any other name creates a new page, combo entry
        /// and grid row.
        /// </summary>
        private void btnAddTab_Click(object sender, EventArgs e)
        {
            // Compares the typed text with the tab names in the combo box, so the match is exact
            // and case-sensitive.
            if (cmbTabs.Items.Contains(cmbTabs.Text))
            {
                // Answering No returns before any page, combo entry or row is changed.
                if (MessageBox.Show("This tab name already exist, are you sure that wanted to overwrite it?"
                    , "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                // The existing page is found by key, which works because pages are created with
                // Name equal to the tab name.
                if (tcMain.TabPages.ContainsKey(cmbTabs.Text))
                {
                    var tab1 = tcMain.TabPages[cmbTabs.Text];
                    // Clearing first keeps the fresh ucAttribute at Controls[0], which
                    // btnGlobal_Click casts. Without the clear, old controls would stay ahead of
                    // the new ones.
                    tab1.Controls.Clear();
                    // The cast throws if lbProperties holds anything other than
                    // ADPropertyParameters.
                    FillTabPage(tab1, lbProperties.Items.Cast<ADPropertyParameters>().Select(x => x.PropertyName));
                }

                // Only the grid text is replaced here; Save writes the grid to the configuration.
                foreach (DataGridViewRow row in dgvAttrs.Rows)
                {
                    // Rows without a tab name are skipped so the Equals call below never runs on
                    // null.
                    if (row.Cells[0].Value == null)
                        continue;

                    // Column 0 holds the string added with the row, so this is an ordinal string
                    // comparison with the typed name.
                    if (row.Cells[0].Value.Equals(cmbTabs.Text))
                    {
                        // The new value joins with ", ", e.g. "cn, mail", as when the grid is loaded.
                        row.Cells[1].Value = String.Join(", ", lbProperties.Items.Cast<ADPropertyParameters>().Select(x => x.PropertyName));
                        // Only the first row whose tab name matches is updated.
                        break;
                    }
                }
            }
            else
            {
                // Name is set as well as Text so ContainsKey and SelectTab can later find the page
                // by its tab name.
                var tab1 = new TabPage
                {
                    Text = cmbTabs.Text,
                    Name = cmbTabs.Text,
                };
                tcMain.TabPages.Add(tab1);
                FillTabPage(tab1, lbProperties.Items.Cast<ADPropertyParameters>().Select(x => x.PropertyName));
                // Registering the name in the combo makes a later Add tab with the same text take
                // the overwrite branch.
                cmbTabs.Items.Add(cmbTabs.Text);
                // A new tab gets a page, a combo entry and a grid row together, which keeps these
                // three lists in step.
                dgvAttrs.Rows.Add(cmbTabs.Text, String.Join(", ", lbProperties.Items.Cast<ADPropertyParameters>().Select(x => x.PropertyName)));
            }
        }

        /// <summary>
        /// RowIndex is -1 for a header click, so header clicks are ignored along with rows that
        /// have no tab name.
        /// </summary>
        private void dgvAttrs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || dgvAttrs.Rows[e.RowIndex].Cells[0].Value == null) return;

            // Putting the name in the combo text means a following Add tab press overwrites this
            // tab.
            cmbTabs.Text = dgvAttrs.Rows[e.RowIndex].Cells[0].Value.ToString();

            // Cleared first so the list shows only the clicked tab's attributes.
            lbProperties.Items.Clear();

            // The using declaration disposes conf when the method ends, after PopulateTemplate has
            // run.
            using var conf = new ADPropertiesConfiguration(objType == ObjectType.User);
            // Tabs are looked up by name in a freshly loaded configuration, so this reflects the
            // stored layout rather than edits made in the grid during this session.
            var match = conf.GetTabs().Where(x => x.Name == dgvAttrs.Rows[e.RowIndex].Cells[0].Value.ToString()).ToList();
            // Only template items whose PropertyName appears in the matched tab's Properties are
            // copied, so attributes missing from lbTemplate never show up in lbProperties.
            foreach (ADPropertyParameters item in from ADPropertyParameters prop in lbTemplate.Items from tpIt in match where tpIt.Properties.Contains(prop.PropertyName) select prop)
            {
                // The query pairs every template item with every matched tab. For a tab with
                // Properties ["mail", "cn"] and template items cn, mail and sn, it adds cn and
                // mail; if two tabs shared the name, an item could be added twice.
                lbProperties.Items.Add(item);
            }

            // Reloads the template list from a new ADProperties instance after lbProperties has
            // been filled from the current one.
            PopulateTemplate();
        }

        /// <summary>
        /// Row order in the grid becomes the stored tab order. Convert.ToString turns a null
        /// Properties cell into an empty string.
        /// </summary>
        private void btnSaveTop_Click(object sender, EventArgs e)
        {
            // The grid's tabs, in order, become the stored configuration.
            using (var conf = new ADPropertiesConfiguration(objType == ObjectType.User))
                conf.SetTabs(dgvAttrs.Rows.Cast<DataGridViewRow>().Select(row => new KeyValuePair<string, string>(row.Cells[0].Value.ToString(), Convert.ToString(row.Cells[1].Value))));
            // OK is what NeedUpdate reports to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// This event fires only for a choice made in the list, not when code sets cmbTabs.Text as
        /// dgvAttrs_CellClick does, so that path does not switch pages.
        /// </summary>
        private void cmbTabs_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (sender is ComboBox cmb && cmb.SelectedItem != null)
            {
                // SelectTab uses the page Name, which is set to the tab name when pages are
                // created.
                if (tcMain.TabPages.ContainsKey(cmb.SelectedItem.ToString()))
                {
                    tcMain.SelectTab(cmb.SelectedItem.ToString());
                }
            }
        }
        #endregion

        /// <summary>Gives a tab page its attribute editor (Controls[0]) and the dgvSummary grid of its attributes.</summary>
        private static void FillTabPage(TabPage page, IEnumerable<string> properties)
        {
            // The control names "dgvSummary" and "cAttribute" are what btnGlobal_Click searches
            // for. The grid is read-only and allows whole-row multi-selection for that handler.
            var summary = new DataGridView { Name = "dgvSummary", Dock = DockStyle.Left, Width = 300, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            summary.Columns.Add("cAttribute", "Attribute");
            foreach (string property in properties)
                summary.Rows.Add(property);
            // Adding the Fill control before the Left-docked grid gives the grid a higher index,
            // so it docks first and ucAttribute takes the remaining space; it also keeps
            // ucAttribute at Controls[0].
            page.Controls.Add(new ucAttribute { Dock = DockStyle.Fill });
            page.Controls.Add(summary);
        }

        #region Public members
        /// <summary>
        /// Contains relies on the item's Equals, so two separate instances that compare equal count
        /// as duplicates.
        /// </summary>
        public void LoadAttribute(ADPropertyParameters attr)
        {
            // Keeps lbProperties free of duplicates, as judged by the item's own equality.
            if (!lbProperties.Items.Contains(attr))
            {
                lbProperties.Items.Add(attr);
            }
        }

        /// <summary>
        /// The "Attribute_Parameter" key matches the pairs btnGlobal_Click passes to
        /// ucAttribute.LoadAttribute. With several items selected, SelectedItem gives the first of
        /// them.
        /// </summary>
        public KeyValuePair<string, object> GetAttribute()
        {
            if (lbProperties.SelectedItem != null)
            {
                var el = (ADPropertyParameters)lbProperties.SelectedItem;
                return new KeyValuePair<string, object>("Attribute_Parameter", el.PropertyName);
            }
            // With nothing selected, the default pair is returned, with a null key and a null
            // value.
            return new KeyValuePair<string, object>();
        }

        /// <summary>
        /// True after either Save or Preview, since both close the form with OK.
        /// </summary>
        public bool NeedUpdate() => DialogResult == DialogResult.OK;
        #endregion

        #region Button handler
        /// <summary>
        /// Closes with OK like Save but writes nothing to the configuration.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure that wanted to re-store configuration to default?", "Restore", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Everything but the General page is cleared first so that reloading the defaults
                // does not add duplicate tabs, combo entries or rows.
                foreach (TabPage page in tcMain.TabPages.Cast<TabPage>().Where(p => p != tpGeneral).ToList())
                    tcMain.TabPages.Remove(page);

                dgvAttrs.Rows.Clear();
                cmbTabs.Items.Clear();
                // The combo text is cleared so a following Add tab press does not reuse the old
                // tab name.
                cmbTabs.Text = "";
                lbProperties.Items.Clear();

                using (var conf = new ADPropertiesConfiguration(objType == ObjectType.User))
                {
                    // ISStatic is true while the advanced defaults are applied and false for the
                    // regular defaults; the order of these four calls is kept as is.
                    conf.ISStatic = true;
                    conf.SetAdvancedOptionsDefault();
                    conf.ISStatic = false;
                    conf.SetDefaultOptions();

                    // Same rebuild as in the constructor; lbTemplate is left alone because it
                    // comes from ADProperties, not from this configuration.
                    foreach (var t in conf.GetTabs())
                    {
                        TabPage page = new TabPage(t.Name)
                        {
                            Name = t.Name
                        };
                        tcMain.TabPages.Add(page);
                        FillTabPage(page, t.Properties);
                        cmbTabs.Items.Add(t.Name);
                    }

                    var prps = conf.GetAllProperties();
                    foreach (var item in prps)
                    {
                        List<String> lst = new List<string>(item.Value);
                        dgvAttrs.Rows.Add(item.Key, string.Join(", ", lst));
                    }
                }
            }
        }

        private void btnGlobal_Click(object sender, EventArgs e)
        {
            // tpGeneral has no dgvSummary, so the inner loop body never runs for it and its
            // Controls[0] is never cast to ucAttribute.
            foreach (var tb in tcMain.TabPages)
            {
                // Only grids named "dgvSummary" inside each page are read, and only rows with a
                // value in "cAttribute".
                foreach (var item in from DataGridViewRow row in (from Control c in ((TabPage)tb).Controls where c.Name == "dgvSummary" select (DataGridView)c).SelectMany(v => v.SelectedRows.Cast<DataGridViewRow>()) where row.Cells["cAttribute"].Value != null select row.Cells["cAttribute"].Value.ToString())
                {
                    // Each selected summary row reaches its own page's editor as a separate pair,
                    // one call per row.
                    KeyValuePair<string, object> att = new KeyValuePair<string, object>("Attribute_Parameter", item);
                    ((ucAttribute)((TabPage)tb).Controls[0]).LoadAttribute(att);
                }
            }
        }

        /// <summary>
        /// Cancel makes NeedUpdate return false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Paint

        /// <summary>
        /// Draws a one-pixel separator along the bottom pixel row of the title label. Smoothing off
        /// and high-speed pixel offset keep the line crisp rather than anti-aliased.
        /// </summary>
        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;

            var point1 = new Point(0, lblTitle.Height - 1);
            var point2 = new Point(lblTitle.Width, lblTitle.Height - 1);
            var penGray = new Pen(Color.Gainsboro);

            e.Graphics.DrawLine(penGray, point1, point2);

            var pen = new Pen(Color.FromArgb(38, 59, 86));
            // The second line covers the first in the same pixel row and spans the form's Width
            // instead of the label's.
            e.Graphics.DrawLine(pen, 0, lblTitle.Height - 1, Width, lblTitle.Height - 1);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Only the components container is disposed here; the child controls are disposed by the
        /// base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgvAttrs;
        private System.Windows.Forms.DataGridViewTextBoxColumn ADTab;
        private System.Windows.Forms.DataGridViewTextBoxColumn AD_Property;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ListBox lbTemplate;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private BELLARIADesktopControlsLib.ButtonExt btnYesShowEAttr;
        private BELLARIADesktopControlsLib.ButtonExt btnYesShowAttr;
        private System.Windows.Forms.ComboBox cmbTabs;
        private BELLARIADesktopControlsLib.ButtonExt btnAddTab;
        private BELLARIADesktopControlsLib.ButtonExt btnAddAttr;
        private System.Windows.Forms.ListBox lbProperties;
        private System.Windows.Forms.Panel pTop;
        private BELLARIADesktopControlsLib.LabelExt lblTitle;
        private System.Windows.Forms.Panel pBottom;
        private BELLARIADesktopControlsLib.ButtonExt btnCancel;
        private BELLARIADesktopControlsLib.ButtonExt btnGlobal;
        private BELLARIADesktopControlsLib.ButtonExt btnRestoreDefault;
        private BELLARIADesktopControlsLib.ButtonExt btnSave;
        private System.Windows.Forms.Panel pMsg;
        private System.Windows.Forms.Label lblButtonMsg;

        /// <summary>
        /// pMain holds tcMain filling the middle, the 75-pixel title panel on top and the 35-pixel
        /// button panel at the bottom. tcMain is added before the top and bottom panels so they
        /// dock first and the tab control fills what is left. On the General page, the grid sits
        /// 134 pixels high above a split of lbTemplate (350 pixels wide) and the toolbar with
        /// lbProperties. Layout is suspended while controls are configured and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvAttrs = new System.Windows.Forms.DataGridView();
            this.ADTab = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AD_Property = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lbTemplate = new System.Windows.Forms.ListBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.btnYesShowEAttr = new BELLARIADesktopControlsLib.ButtonExt();
            this.btnYesShowAttr = new BELLARIADesktopControlsLib.ButtonExt();
            this.cmbTabs = new System.Windows.Forms.ComboBox();
            this.btnAddTab = new BELLARIADesktopControlsLib.ButtonExt();
            this.btnAddAttr = new BELLARIADesktopControlsLib.ButtonExt();
            this.lbProperties = new System.Windows.Forms.ListBox();
            this.pTop = new System.Windows.Forms.Panel();
            this.lblTitle = new BELLARIADesktopControlsLib.LabelExt();
            this.pBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new BELLARIADesktopControlsLib.ButtonExt();
            this.btnGlobal = new BELLARIADesktopControlsLib.ButtonExt();
            this.btnRestoreDefault = new BELLARIADesktopControlsLib.ButtonExt();
            this.btnSave = new BELLARIADesktopControlsLib.ButtonExt();
            this.pMsg = new System.Windows.Forms.Panel();
            this.lblButtonMsg = new System.Windows.Forms.Label();
            this.pMain.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttrs)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.pTop.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.pMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // pMain
            // 
            this.pMain.Controls.Add(this.tcMain);
            this.pMain.Controls.Add(this.pTop);
            this.pMain.Controls.Add(this.pBottom);
            this.pMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pMain.Location = new System.Drawing.Point(0, 0);
            this.pMain.Name = "pMain";
            this.pMain.Padding = new System.Windows.Forms.Padding(0, 0, 0, 35);
            this.pMain.Size = new System.Drawing.Size(854, 491);
            this.pMain.TabIndex = 0;

            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpGeneral);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.ItemSize = new System.Drawing.Size(120, 20);
            this.tcMain.Location = new System.Drawing.Point(0, 75);
            this.tcMain.Name = "tcMain";
            this.tcMain.Padding = new System.Drawing.Point(15, 3);
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(854, 387);
            this.tcMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tcMain.TabIndex = 2;
            // 
            // tpGeneral
            // 
            this.tpGeneral.BackColor = System.Drawing.Color.White;
            this.tpGeneral.Controls.Add(this.splitContainer1);
            this.tpGeneral.Location = new System.Drawing.Point(4, 24);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(846, 359);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvAttrs);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(840, 353);
            this.splitContainer1.SplitterDistance = 134;
            this.splitContainer1.TabIndex = 0;
            // 
            // dgvAttrs
            // 
            this.dgvAttrs.AllowUserToAddRows = false;
            this.dgvAttrs.AllowUserToDeleteRows = false;
            this.dgvAttrs.AllowUserToResizeRows = false;
            this.dgvAttrs.BackgroundColor = System.Drawing.Color.White;
            this.dgvAttrs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvAttrs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvAttrs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ADTab,
            this.AD_Property});
            this.dgvAttrs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAttrs.Location = new System.Drawing.Point(0, 0);
            this.dgvAttrs.MultiSelect = false;
            this.dgvAttrs.Name = "dgvAttrs";
            this.dgvAttrs.ReadOnly = true;
            this.dgvAttrs.RowHeadersVisible = false;
            this.dgvAttrs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAttrs.Size = new System.Drawing.Size(840, 134);
            this.dgvAttrs.TabIndex = 0;
            this.dgvAttrs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAttrs_CellClick);
            // 
            // ADTab
            // 
            this.ADTab.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ADTab.HeaderText = "Tab Name";
            this.ADTab.Name = "ADTab";
            this.ADTab.ReadOnly = true;
            this.ADTab.Width = 70;
            // 
            // AD_Property
            // 
            this.AD_Property.HeaderText = "Properties";
            this.AD_Property.Name = "AD_Property";
            this.AD_Property.ReadOnly = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lbTemplate);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(840, 215);
            this.splitContainer2.SplitterDistance = 350;
            this.splitContainer2.TabIndex = 0;
            // 
            // lbTemplate
            // 
            this.lbTemplate.BackColor = System.Drawing.Color.AliceBlue;
            this.lbTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbTemplate.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lbTemplate.FormattingEnabled = true;
            this.lbTemplate.HorizontalScrollbar = true;
            this.lbTemplate.ItemHeight = 17;
            this.lbTemplate.Location = new System.Drawing.Point(0, 0);
            this.lbTemplate.Name = "lbTemplate";
            this.lbTemplate.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbTemplate.Size = new System.Drawing.Size(350, 215);
            this.lbTemplate.Sorted = true;
            this.lbTemplate.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.btnYesShowEAttr);
            this.splitContainer3.Panel1.Controls.Add(this.btnYesShowAttr);
            this.splitContainer3.Panel1.Controls.Add(this.cmbTabs);
            this.splitContainer3.Panel1.Controls.Add(this.btnAddTab);
            this.splitContainer3.Panel1.Controls.Add(this.btnAddAttr);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.lbProperties);
            this.splitContainer3.Size = new System.Drawing.Size(486, 215);
            this.splitContainer3.SplitterDistance = 35;
            this.splitContainer3.TabIndex = 0;
            // 
            // btnYesShowEAttr
            // 
            this.btnYesShowEAttr.BackColor = System.Drawing.Color.White;
            this.btnYesShowEAttr.Location = new System.Drawing.Point(428, 7);
            this.btnYesShowEAttr.Name = "btnYesShowEAttr";
            this.btnYesShowEAttr.Size = new System.Drawing.Size(52, 23);
            this.btnYesShowEAttr.TabIndex = 4;
            this.btnYesShowEAttr.Text = "YES";
            this.btnYesShowEAttr.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvOrage;
            this.btnYesShowEAttr.UseVisualStyleBackColor = false;
            // 
            // btnYesShowAttr
            // 
            this.btnYesShowAttr.BackColor = System.Drawing.Color.White;
            this.btnYesShowAttr.Location = new System.Drawing.Point(177, 6);
            this.btnYesShowAttr.Name = "btnYesShowAttr";
            this.btnYesShowAttr.Size = new System.Drawing.Size(52, 23);
            this.btnYesShowAttr.TabIndex = 3;
            this.btnYesShowAttr.Text = "YES";
            this.btnYesShowAttr.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvOrage;
            this.btnYesShowAttr.UseVisualStyleBackColor = false;
            // 
            // cmbTabs
            // 
            this.cmbTabs.Location = new System.Drawing.Point(6, 6);
            this.cmbTabs.Name = "cmbTabs";
            this.cmbTabs.Size = new System.Drawing.Size(109, 25);
            this.cmbTabs.TabIndex = 2;
            this.cmbTabs.SelectionChangeCommitted += new System.EventHandler(this.cmbTabs_SelectionChangeCommitted);
            // 
            // btnAddTab
            // 
            this.btnAddTab.BackColor = System.Drawing.Color.White;
            this.btnAddTab.Location = new System.Drawing.Point(120, 6);
            this.btnAddTab.Name = "btnAddTab";
            this.btnAddTab.Size = new System.Drawing.Size(52, 23);
            this.btnAddTab.TabIndex = 1;
            this.btnAddTab.Text = "Add tab";
            this.btnAddTab.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvOrage;
            this.btnAddTab.UseVisualStyleBackColor = false;
            this.btnAddTab.Click += new System.EventHandler(this.btnAddTab_Click);
            // 
            // btnAddAttr
            // 
            this.btnAddAttr.BackColor = System.Drawing.Color.White;
            this.btnAddAttr.Location = new System.Drawing.Point(235, 7);
            this.btnAddAttr.Name = "btnAddAttr";
            this.btnAddAttr.Size = new System.Drawing.Size(192, 23);
            this.btnAddAttr.TabIndex = 0;
            this.btnAddAttr.Text = "Add attributes";
            this.btnAddAttr.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvOrage;
            this.btnAddAttr.UseVisualStyleBackColor = false;
            this.btnAddAttr.Click += new System.EventHandler(this.btnAddAttr_Click);
            // 
            // lbProperties
            // 
            this.lbProperties.BackColor = System.Drawing.Color.AliceBlue;
            this.lbProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbProperties.FormattingEnabled = true;
            this.lbProperties.ItemHeight = 17;
            this.lbProperties.Location = new System.Drawing.Point(0, 0);
            this.lbProperties.Name = "lbProperties";
            this.lbProperties.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbProperties.Size = new System.Drawing.Size(486, 176);
            this.lbProperties.Sorted = true;
            this.lbProperties.TabIndex = 0;
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.White;
            this.pTop.Controls.Add(this.lblTitle);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(854, 75);
            this.pTop.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.White;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(854, 75);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Object Properties";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.TextHorizontalMargin = 40;
            this.lblTitle.TextVerticalAlignment = BELLARIADesktopControlsLib.Alignment.Center;
            this.lblTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTitle_Paint);
            // 
            // pBottom
            // 
            this.pBottom.BackColor = System.Drawing.Color.White;
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Controls.Add(this.btnGlobal);
            this.pBottom.Controls.Add(this.btnRestoreDefault);
            this.pBottom.Controls.Add(this.btnSave);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 456);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(854, 35);
            this.pBottom.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(476, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvBlue;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnGlobal
            // 
            this.btnGlobal.Location = new System.Drawing.Point(185, 7);
            this.btnGlobal.Name = "btnGlobal";
            this.btnGlobal.Size = new System.Drawing.Size(153, 23);
            this.btnGlobal.TabIndex = 2;
            this.btnGlobal.Text = "Global selection";
            this.btnGlobal.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvBlue;
            this.btnGlobal.Click += new System.EventHandler(this.btnGlobal_Click);
            // 
            // btnRestoreDefault
            // 
            this.btnRestoreDefault.Location = new System.Drawing.Point(7, 7);
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.Size = new System.Drawing.Size(165, 23);
            this.btnRestoreDefault.TabIndex = 0;
            this.btnRestoreDefault.Text = "Restore default";
            this.btnRestoreDefault.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvBlue;
            this.btnRestoreDefault.Click += new System.EventHandler(this.btnRestoreDefault_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(584, 7);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(101, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.Theme = BELLARIADesktopControlsLib.ButtonThemes.ahvBlue;
            this.btnSave.Click += new System.EventHandler(this.btnSaveTop_Click);
            // 
            // pMsg
            // 
            this.pMsg.BackColor = System.Drawing.Color.MistyRose;
            this.pMsg.Controls.Add(this.lblButtonMsg);
            this.pMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.pMsg.Location = new System.Drawing.Point(0, 0);
            this.pMsg.Name = "pMsg";
            this.pMsg.Size = new System.Drawing.Size(854, 10);
            this.pMsg.TabIndex = 13;
            this.pMsg.Visible = false;
            // 
            // lblButtonMsg
            // 
            this.lblButtonMsg.BackColor = System.Drawing.Color.PaleVioletRed;
            this.lblButtonMsg.ForeColor = System.Drawing.Color.Snow;
            this.lblButtonMsg.Location = new System.Drawing.Point(383, 2);
            this.lblButtonMsg.Name = "lblButtonMsg";
            this.lblButtonMsg.Size = new System.Drawing.Size(98, 13);
            this.lblButtonMsg.TabIndex = 12;
            this.lblButtonMsg.Text = "BUTTON PRESSED";
            this.lblButtonMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblButtonMsg.Visible = false;
            // 
            // FormAttrConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(854, 491);
            this.Controls.Add(this.pMain);
            this.Name = "FormAttrConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pMain.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttrs)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.pTop.ResumeLayout(false);
            this.pBottom.ResumeLayout(false);
            this.pMsg.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
