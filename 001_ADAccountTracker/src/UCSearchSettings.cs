using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;

using BELLARIADesktopControlsLib;
using GeneralLib;
using System.Runtime.CompilerServices;

namespace ADAccountTracker
{
    /// <summary>
    /// Panel where the user sets search conditions, chooses whether all of them must match, and
    /// picks and orders the attributes to display.
    /// </summary>
    public class UCSearchSettings : UserControl
    {
        private IContainer components;

        private GroupBox groupBox1;
        private Button btnRemoveQuery;
        private Button btnEditQuery;
        private CheckBox cbSatisfyConditions;
        private DataGridView dgvQueryData;
        private DataGridViewTextBoxColumn colAttribute;
        private DataGridViewTextBoxColumn colCondition;
        private Button btnAddQueryAttr;
        private Button btnRemoveAttr;
        private Button btnEditAttr;
        private Button btnAddDisAttr;
        private Button btnMoveUp;
        private Button btnMoveDown;
        private GroupBox groupBox2;
        private ListBox lbDisplayAttrs;

        /// <summary>
        /// Raised when the user changes settings; it may be null if no handler is attached.
        /// </summary>
        public OKClicked ChangesOccured;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCSearchSettings()
        {
        }

        /// <summary>
        /// Builds the setting from the current state of the grid, check box and list, so it
        /// reflects edits made since the last load.
        /// </summary>
        public ObjTypeSearchSetting GetObjTypeSearchSetting { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Replaces the panel's contents with the given setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadSettings(ObjTypeSearchSetting settings)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddQueryAttr_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnEditQuery_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRemoveQuery_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddDisAttr_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnEditAttr_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRemoveAttr_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the selected display attribute one place earlier; display order follows the list
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveUp()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveDown()
        {
        }

        /// <summary>
        /// Decides whether every condition must match or any one is enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbSatisfyConditions_CheckedChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshAll()
        {
        }
    }
}
