using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.DirectoryServices;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.Cryptography;

using Microsoft.Win32;

using BELLARIADesktopControlsLib;

namespace ADAccountTracker
{
    /// <summary>
    /// Base for attribute editor controls; each editor reports its attribute as a name and value
    /// pair and says whether it needs writing back.
    /// </summary>
    public abstract class AttributeBase : UserControl
    {
        /// <summary>
        /// Set by the owner before use; the editor may behave differently depending on the window
        /// mode.
        /// </summary>
        public PropertyWindowMode propertyMode;

        public abstract KeyValuePair<string, object> GetAttribute();

        public abstract bool NeedUpdate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Protected so only derived editors are created; a parameterless constructor lets the
        /// Windows Forms designer build subclasses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AttributeBase()
        {
        }
    }
}
