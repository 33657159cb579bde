using System.Collections.Generic;

namespace GeneralLib
{
    /// <summary>A template of an object's properties, by tab, whose values are filled from the directory.</summary>
    public class ADPropertiesTemplate
    {
        public string Name { get; set; }
        public List<ADPropertyTab> AdPropertyTabs { get; set; } = new List<ADPropertyTab>();
    }

    public class ADPropertyTab
    {
        public List<ADPropertyParam> AdPropertyParams { get; set; } = new List<ADPropertyParam>();
    }

    public class ADPropertyParam
    {
        public string LdapName { get; set; }
        public object Value { get; set; }
    }
}
