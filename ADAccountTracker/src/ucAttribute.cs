using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ADAccountTracker
{
    /// <summary>The attribute editor of a property-sheet tab: the attributes chosen for the tab, one a line.</summary>
    public class ucAttribute : AttributeBase
    {
        private readonly ListBox lbAttributes = new ListBox { Dock = DockStyle.Fill };

        public ucAttribute()
        {
            Controls.Add(lbAttributes);
        }

        /// <summary>Adds the attribute that the pair's value names, once.</summary>
        public void LoadAttribute(KeyValuePair<string, object> attribute)
        {
            if (!lbAttributes.Items.Contains(attribute.Value))
                lbAttributes.Items.Add(attribute.Value);
        }

        /// <summary>The chosen attributes, as a comma-separated list.</summary>
        public override KeyValuePair<string, object> GetAttribute()
        {
            return new KeyValuePair<string, object>("Attribute_Parameter", string.Join(", ", lbAttributes.Items.Cast<object>()));
        }

        public override bool NeedUpdate()
        {
            return lbAttributes.Items.Count > 0;
        }
    }
}
