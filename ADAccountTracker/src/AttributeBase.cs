/*
 * Abstract Windows Forms control whose subclasses each return one attribute as a string-keyed pair
 * and say whether it needs updating.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using BELLARIADesktopControlsLib;

namespace ADAccountTracker
{
    public abstract class AttributeBase : UserControl
    {
        public PropertyWindowMode propertyMode;

        public abstract KeyValuePair<string, object> GetAttribute();

        public abstract bool NeedUpdate();

        private void InitializeComponent()
        {
        }

        protected AttributeBase()
        {
        }
    }
}
