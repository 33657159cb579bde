using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonLibrary;

namespace GeneralLib.DesktopControls
{
    /// <summary>A tab of an object's property sheet: its name and the attributes it shows, in order.</summary>
    public class PropertyTab
    {
        public string Name { get; set; }
        public List<string> Properties { get; set; } = new List<string>();
    }

    /// <summary>
    /// The property-sheet tabs of user accounts, or of the other object types, kept in a settings file of the
    /// data folder. The defaults are the advanced tab and the regular tabs; they are written when the file is absent.
    /// </summary>
    public class ADPropertiesConfiguration : IDisposable
    {
        private static readonly PropertyTab[] AdvancedDefaults = { Tab("Advanced", "distinguishedName", "objectGUID", "whenCreated", "whenChanged") };
        private static readonly PropertyTab[] UserDefaults =
        {
            Tab("Personal", "givenName", "sn", "displayName", "description", "mail", "telephoneNumber"),
            Tab("Account", "sAMAccountName", "userPrincipalName", "userAccountControl", "accountExpires"),
            Tab("Organization", "title", "department", "company", "manager"),
        };
        private static readonly PropertyTab[] OtherDefaults =
        {
            Tab("Computer", "name", "description", "dNSHostName"),
            Tab("Operating System", "operatingSystem", "operatingSystemVersion"),
        };

        private readonly bool isUser;
        private readonly string path;
        private List<PropertyTab> tabs = new List<PropertyTab>();

        /// <summary>While true, the defaults written replace the stored tabs; while false, they are added to them.</summary>
        public bool ISStatic { get; set; }

        public ADPropertiesConfiguration(bool isUser)
        {
            this.isUser = isUser;
            path = Path.Combine(CommonVariables.DataFolder, "PropertyTabs", (isUser ? "User" : "Other") + ".xml");
            if (File.Exists(path))
            {
                tabs = XElement.Load(path).Elements("Tab").Select(t => new PropertyTab { Name = (string)t.Attribute("Name"), Properties = t.Elements("Property").Select(p => p.Value).ToList() }).ToList();
                return;
            }
            ISStatic = true;
            SetAdvancedOptionsDefault();
            ISStatic = false;
            SetDefaultOptions();
        }

        private static PropertyTab Tab(string name, params string[] properties)
        {
            return new PropertyTab { Name = name, Properties = properties.ToList() };
        }

        public IEnumerable<PropertyTab> GetTabs()
        {
            return tabs;
        }

        /// <summary>Each tab's name with its attributes.</summary>
        public IEnumerable<KeyValuePair<string, IEnumerable<string>>> GetAllProperties()
        {
            return tabs.Select(t => new KeyValuePair<string, IEnumerable<string>>(t.Name, t.Properties));
        }

        public void SetAdvancedOptionsDefault()
        {
            WriteDefaults(AdvancedDefaults);
        }

        public void SetDefaultOptions()
        {
            WriteDefaults(isUser ? UserDefaults : OtherDefaults);
        }

        /// <summary>Writes the tabs in the order given, each with its attributes as a comma-separated list.</summary>
        public void SetTabs(IEnumerable<KeyValuePair<string, string>> namedTabs)
        {
            tabs = namedTabs.Select(t => Tab(t.Key, (t.Value ?? string.Empty).Split(',').Select(p => p.Trim()).Where(p => p != string.Empty).ToArray())).ToList();
            Save();
        }

        private void WriteDefaults(IEnumerable<PropertyTab> defaults)
        {
            if (ISStatic)
                tabs.Clear();
            tabs.RemoveAll(t => defaults.Any(d => d.Name == t.Name));
            tabs.AddRange(defaults.Select(d => Tab(d.Name, d.Properties.ToArray())));
            Save();
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XElement("Tabs", tabs.Select(t => new XElement("Tab", new XAttribute("Name", t.Name), t.Properties.Select(p => new XElement("Property", p))))).Save(path);
        }

        public void Dispose()
        {
        }
    }
}
